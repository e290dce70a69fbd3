/*
 * Handlers for the start screen's UI buttons: starting moves the intro to phase 1 and removes the
 * menu, and quitting closes the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartController : MonoBehaviour
{
    [SerializeField]
    private IntroCutscene introScript;
    [SerializeField]
    private Button startButton;
    [SerializeField]
    private Button quitButton;
    [SerializeField]
    private Image Logo;
    public void OnStart()
    {
        introScript.currentPhase = 1;
        Destroy(startButton.gameObject);
        Destroy(quitButton.gameObject);
        // Destroying an Image removes only that component and leaves its GameObject, unlike the
        // two buttons.
        Destroy(Logo); 

    }

    public void OnQuit()
    {
        Application.Quit();
    }
}
