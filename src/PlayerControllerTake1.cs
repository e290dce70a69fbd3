/*
 * Moves a 3D Rigidbody sideways with a speed cap and a buffered jump. It can also lock the body
 * onto a circle around a point, so horizontal motion wraps along it. setCenter turns that mode on
 * and freezes rotation, and FixedUpdate then reprojects the position each step.
 */
using UnityEngine;

public class PlayerControllerTake1 : MonoBehaviour
{
    bool facingRight = true;

    bool jump;
    private float moveForce = 300f;
    private float maxSpeed = 6f;
    private float jumpForce = 1000f;
    private bool grounded;
    private bool inSpiral;
    private Vector3 centerPos;
    private int radius;

    void Awake()
    {
    }

    void Update()
    {

        grounded = true;
        // Latches a press from Update until FixedUpdate consumes it; grounded is set true every
        // frame, so any press counts.
        jump |= Input.GetButtonDown("Jump") && grounded;
    }

    void FixedUpdate()
    {

        float h = Input.GetAxis("Horizontal");
        if (inSpiral)
        {
            Quaternion rot = Quaternion.LookRotation(centerPos - transform.position);
            rot.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, rot.eulerAngles.y, transform.rotation.eulerAngles.z);
            transform.rotation = rot;
            float dist = Vector2.Distance(new Vector2(centerPos.x, centerPos.z), new Vector2(transform.position.x, transform.position.z));
            // Rescales the xz offset from the centre to length radius while keeping height: a
            // centre at (0,0), a player at (0,10) and radius 5 give t = 0.5 and (0,5).
            Vector2 relPlayerPos = Vector2.LerpUnclamped(new Vector2(centerPos.x, centerPos.z), new Vector2(transform.position.x, transform.position.z), radius / dist);
            transform.position = new Vector3(relPlayerPos.x, transform.position.y, relPlayerPos.y);
        }

        // Force is added unless the body already moves in the input direction at maxSpeed; for
        // example, h = 1 with velocity.x = 6 adds none.
        if (h * GetComponent<Rigidbody>().velocity.x < maxSpeed)
            GetComponent<Rigidbody>().AddForce(transform.right * h * moveForce);

        // Clamps X to maxSpeed, keeping Y and Z.
        if (Mathf.Abs(GetComponent<Rigidbody>().velocity.x) > maxSpeed)
            GetComponent<Rigidbody>().velocity = new Vector3(Mathf.Sign(GetComponent<Rigidbody>().velocity.x) * maxSpeed, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);

        if (h > 0 && !facingRight)
            Flip();

        else if (h < 0 && facingRight)
            Flip();

        if (jump)
        {
            GetComponent<Rigidbody>().AddForce(new Vector2(0f, jumpForce));
            jump = false;

        }
    }

    void Flip()
    {
        // Only toggles the flag.
        facingRight = !facingRight;
    }

    public void setCenter(Vector3 centerPos, int radius)
    {
        this.inSpiral = true;
        this.centerPos = centerPos;
        this.radius = radius;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
    }
}
