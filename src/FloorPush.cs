/*
 * Snaps platform to startPoint. Once push is set, it waits delay seconds, then calls
 * OnDelayFinished every frame and swings platform back and forth between startPoint and endPoint.
 */
using System;
using UnityEngine;

public class FloorPush : MonoBehaviour
{
    public GameObject startPoint;
    public GameObject endPoint;
    public GameObject platform;
    public float speed = 1f;
    private float delay = 1f;
    public bool push;
    public Action OnDelayFinished;
        
    // Start is called before the first frame update
    void Start()
    {
        platform.transform.position = startPoint.transform.position;

    }

    // Update is called once per frame
    void Update()
    {
        if (push)
        {
            if (delay < 0)
            {
                if(OnDelayFinished != null)
                {
                    OnDelayFinished();
                }
                // (sin(speed·t)+1)/2 stays within 0..1. With speed 1, a full swing takes about
                // 6.28 s, and using Time.time makes the starting point depend on when the delay
                // ends.
                platform.transform.position = Vector3.Lerp(startPoint.transform.position, endPoint.transform.position, (Mathf.Sin(speed * Time.time) + 1) / 2);
            }
            else
            {
                delay -= Time.deltaTime;
            }
        }
    }
}
