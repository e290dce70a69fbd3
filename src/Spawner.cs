/*
 * When an object tagged Player enters its trigger, it records its own position as the respawn
 * point and clears the death flag.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D other) 
    {
        if(other.gameObject.tag == "Player")
        {
            StateController.Instance.SetSpawnPoint(this.gameObject);
            Debug.Log("Spawnner Set");
        }
    }
}
