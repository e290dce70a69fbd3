using UnityEngine;

public class BreakRock : MonoBehaviour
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
        if(other.gameObject.tag == "BigRock")
        {
            Debug.Log("breakThisShit");
            // Only the PolygonCollider2D is removed; the rock object stays.
            Destroy(other.gameObject.GetComponent<PolygonCollider2D>());
        }
    }
}
