/*
 * When the Show button is pressed and StateController.Instance.hasGreen is true, shows every
 * object in greenProps for activeTime seconds. It then hides them and restores the timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class GreenPropManager : MonoBehaviour
{
    [SerializeField] private List<GameObject> greenProps;

    [SerializeField] private float activeTime = 3;
    private bool areActive; 
    private float showTime;

    void Awake()
    {
        // showTime keeps the Inspector value because activeTime is counted down in place while the
        // props are shown.
        showTime = activeTime;
    }

    // Update is called once per frame
    void Update()
    {

        if (areActive)
        {
            activeTime -= Time.deltaTime;
            if (activeTime < 0)
            {
                DeactivateProps();
            }
        }

        if(Input.GetButtonDown("Show") && StateController.Instance.hasGreen)
        {
            // A press while the props are already shown is ignored, so it never extends the
            // current showing.
            if (!areActive)
            {
                ActivateProps();
            }
        }
    }
    public void ActivateProps()
    {
        areActive = true; 
        foreach(GameObject greenProp in greenProps)
        {
            greenProp.SetActive(true);
        }
    }
    public void DeactivateProps()
    {
        areActive = false;
        foreach (GameObject greenProp in greenProps)
        {
            greenProp.SetActive(false);
        }

        // Resets to the Inspector value for the next showing.
        activeTime = showTime; 
    }
}
