/*
 * On a click on its collider, advances the intro cutscene to phase 1 and removes itself, the quit
 * button and the logo.
 */
using UnityEngine;

public class StartButtonScript : MonoBehaviour
{
    public IntroCutscene introScript;

    public GameObject quitButton;

    public GameObject Logo;

    private void OnMouseDown()
    {
        introScript.currentPhase = 1;
        Destroy(gameObject);
        Destroy(quitButton);
        Destroy(Logo);

    }
}
