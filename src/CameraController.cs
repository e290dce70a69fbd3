/*
 * Makes this object follow the player each frame at z -10, either on both axes or with y pinned to
 * 5, until scroll locking stops it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField] private MovementController movementController;
    [SerializeField] private bool lockY;
    [SerializeField] private bool lockScroll;
    [SerializeField] private List<GameObject> walls; 

    private bool scrollLocked;

    // Update is called once per frame
    void Update()
    {
        // Once this object passes x 16.3 with lockScroll set, scrollLocked latches true and every
        // wall in walls is activated, so following stops for good.
        if(lockScroll && transform.position.x > 16.3f)
        {
            scrollLocked = true;
            for(int i = 0; i < walls.Count; i++)
            {
                walls[i].SetActive(true); 
            }
        }


        if (!scrollLocked) { 
            if (!lockY)
            {
                transform.position = new Vector3(movementController.gameObject.transform.position.x, movementController.gameObject.transform.position.y, -10);
            }
            else
            {
                transform.position = new Vector3(movementController.gameObject.transform.position.x, 5, -10);
            }
        }
        
    }
}
