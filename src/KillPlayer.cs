using UnityEngine;

public class KillPlayer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            // The player dies when either the player or the boss enters this trigger.
            StateController.Instance.isPlayerDead = true; 
            Debug.Log("hahah die");
        } 
        
        if (other.gameObject.tag == "Boss")
        {
            StateController.Instance.isPlayerDead = true;
            Debug.Log("hahah die");
        }
    }
}
