using UnityEngine;

public class SetToShildPlatform : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Whatever enters becomes a child, so it moves with the platform.
        collision.transform.parent = transform;
        // Scale is forced to one on entry and exit to cancel the parent's scale.
        collision.transform.localScale = Vector3.one;

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        collision.transform.parent = null;
        collision.transform.localScale = Vector3.one;
    }
}
