/*
 * Drives a 2D player body from input each frame: a ground test, running with a stronger push when
 * reversing, jumping, a timed mid-air hover, and a charged dash that can smash rocks. Abilities
 * are gated by flags on the StateController singleton. This class sets those flags indirectly by
 * raising OnRedTaken, OnGreenTaken and OnBlueTaken when colour pickups are touched. Update
 * computes isGrounded first, so every check in a frame sees the same value. FixedUpdate saves the
 * velocity before each physics step so that a collision callback can restore it after a rock is
 * destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MovementController : MonoBehaviour
{
    /// <summary>
    /// Used per frame, scaled by Time.deltaTime, for running, and unscaled, times the charge
    /// multiplier, for the dash push.
    /// </summary>
    [SerializeField]
    private int moveSpeed = 500;
    [SerializeField]
    private int jumpForce = 10;
    public float lightRadius = 7;

    /// <summary>
    /// Upper clamp for currentCharge, which starts at 1 and grows by one per second held; with the
    /// default of 5 the charge peaks after about 4 seconds.
    /// </summary>
    [SerializeField]
    private float maxChargeMultiplier = 5f;

    private Rigidbody2D playerbody;

    [SerializeField]
    protected Material redMaterial;

    [SerializeField]
    protected Material greenMaterial;

    [SerializeField]
    protected Material blueMaterial;

    public bool isGrounded;
    /// <summary>
    /// Multiplier on the grounded run force when input opposes the horizontal velocity or starts
    /// from zero.
    /// </summary>
    public float brakeForce = 2.5f;
    public bool hasHoverStarted;

    protected float currentCharge = 1f;
    /// <summary>
    /// Counts down while Charge is held; once it drops below zero the dash fires even without a
    /// release.
    /// </summary>
    protected float chargeTimer = 5f;
    protected bool isCharging;
    protected float chargingDuration = 5f;
    /// <summary>
    /// Set after a dash; while true, rock collisions in CheckCharged may destroy the rock.
    /// </summary>
    protected bool isInCharging;
    protected float hoverTimer = 3f;
    protected bool hasHovered;
    protected float launchSpeed = 10f;
    protected int previousLight;
    protected float chargeDurationTimer = 3f;
    /// <summary>
    /// Captured in FixedUpdate, which Unity runs before the physics step and its collision
    /// callbacks, so it holds the speed before any impact.
    /// </summary>
    private Vector3 velocityBeforePhysicsUpdate;

    public Action OnRedTaken;
    public Action OnGreenTaken;
    public Action OnBlueTaken;

    public GameObject playerModel;

    private Transform lightBall;

    public LayerMask groundLayer;


    private void Start()
    {
        playerbody = GetComponent<Rigidbody2D>();
        // Expects the light ball to be the second child; GetChild(1) throws if there are fewer
        // than two children.
        lightBall = gameObject.transform.GetChild(1);

    }

    private void Update()
    {
        isGrounded = IsGrounded();
        CheckMovementControls();
        CheckJumpControls();
        CheckHoverControls();
        CheckChargeControls();

        // Landing restores the hover: both flags clear and the budget returns to 3 seconds.
        if(isGrounded == true)
        {
            hasHoverStarted = false;
            hasHovered = false;
            hoverTimer = 3;
        }

        if(Input.GetButton("UNBUG"))
        {
            // Clears every constraint, including the Y and rotation freeze that hovering sets.
            playerbody.constraints = RigidbodyConstraints2D.None;
        }

        CheckDeath();
    }


    private void FixedUpdate()
    {
        velocityBeforePhysicsUpdate = playerbody.velocity;

    }

    private bool IsGrounded()
    {
        // Casts 1 unit straight down from the object's pivot and hits only colliders on
        // groundLayer.
        RaycastHit2D raycastHit2D = Physics2D.Raycast(transform.position, Vector3.down, 1f, groundLayer);

        if (raycastHit2D.collider != null)
        {
            return true;
        }
        else 
        {
            return false;
        }
    }

    private void CheckMovementControls()
    {
        // Grounded running is blocked while charging, and input counts only beyond ±0.5 on the raw
        // axis.
        if(Input.GetAxisRaw("Horizontal") > 0.5f && isGrounded == true && isCharging == false)
        {
            // Pushing along the current direction uses the base force. Opposing it, or starting
            // from rest where velocity.x is 0, multiplies by brakeForce: at moveSpeed 500 and 0.02
            // s frames, that is 10 versus 25.
            if(playerbody.velocity.x > 0)
            {
                playerbody.AddForce(new Vector2(moveSpeed * Time.deltaTime, 0));
            }
            else
            {
                playerbody.AddForce(new Vector2(moveSpeed * Time.deltaTime * brakeForce, 0));

            }
        }

        if(Input.GetAxisRaw("Horizontal") < -0.5f && isGrounded == true && isCharging == false)
        {
            if(playerbody.velocity.x < 0)
            {
                playerbody.AddForce(new Vector2(-moveSpeed * Time.deltaTime, 0));
            }
            else
            {
                playerbody.AddForce(new Vector2(-moveSpeed * Time.deltaTime * brakeForce, 0));

            }

        }

        // In the air only blue grants steering, at base force, with no brake multiplier and
        // regardless of charging.
        if(Input.GetAxisRaw("Horizontal") > 0.5f && isGrounded == false && StateController.Instance.hasBlue == true)
        {
            playerbody.AddForce(new Vector2(moveSpeed * Time.deltaTime, 0));
        }

        if(Input.GetAxisRaw("Horizontal") < -0.5f && isGrounded == false && StateController.Instance.hasBlue == true)
        {
            playerbody.AddForce(new Vector2(-moveSpeed * Time.deltaTime, 0));
        }

    }

    private void CheckJumpControls()
    {
        if(Input.GetButtonDown("Jump") && isGrounded == true)
        {
            playerbody.AddForce(new Vector2(0, jumpForce), ForceMode2D.Impulse);
        }
    }

    private void CheckHoverControls()
    {
        // A Jump press off the ground arms the hover; on the ground the same press jumps instead,
        // so a second, mid-air press is needed.
        if(Input.GetButtonDown("Jump") && isGrounded == false && hasHovered == false)
        {
            hasHoverStarted = true;
        }

         if(Input.GetButton("Jump") && isGrounded == false && hasHoverStarted == true && hasHovered == false && StateController.Instance.hasBlue == true)
        {
            // Freezes vertical position while held and spends hoverTimer; after 3 seconds the
            // constraints clear and hasHovered blocks reuse until landing.
            playerbody.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
            hoverTimer -= Time.deltaTime;
            if(hoverTimer < 0)
            {
                playerbody.constraints = RigidbodyConstraints2D.None;
                hasHovered = true;
            }
            
        }

        // Releasing Jump ends the hover early but keeps the remaining hoverTimer, so a later hold
        // in the same airtime resumes it.
        if(Input.GetButtonUp("Jump") && isGrounded == false && hasHoverStarted == true && StateController.Instance.hasBlue == true)
        {
            playerbody.constraints = RigidbodyConstraints2D.None;
        }

    }

    private void CheckChargeControls()
    {
        // Holding Charge on the ground with red builds currentCharge by one per second, capped at
        // maxChargeMultiplier, while chargeTimer counts down.
        if(Input.GetButton("Charge") && isGrounded == true && StateController.Instance.hasRed == true)
        {
            isCharging = true;
            currentCharge += Time.deltaTime;
            chargeTimer -= Time.deltaTime;
            currentCharge = Mathf.Clamp(currentCharge, 1f, maxChargeMultiplier);

        }

         // && binds tighter than ||, so chargeTimer dropping below 0 fires the dash on its own.
         // The push is moveSpeed times the charge along +x, for example 500 * 5 = 2500 at full
         // charge. After the push the state resets and the rock-breaking window opens.
         if(Input.GetButtonUp("Charge") && isGrounded == true && StateController.Instance.hasRed == true|| chargeTimer < 0)
        {
            isCharging = false;
            playerbody.AddForce(new Vector2(moveSpeed * currentCharge, 0));
            currentCharge = 1f;
            chargeTimer = chargingDuration;
            chargeDurationTimer = 5;
            isInCharging = true;
        }
        // Letting go in the air drops the charge without a push.
        else if(Input.GetButtonUp("Charge"))
        {
            isCharging = false;
            currentCharge = 1f;
            chargeTimer = chargingDuration;
        }

    }

    private void CheckCharged(Collision2D collision)
    {
        // chargeDurationTimer is spent only here, by one frame's deltaTime per rock collision, and
        // the window closes on the first call after it goes negative.
        if(chargeDurationTimer < 0 && isInCharging == true)
        {
            isInCharging = false;
            chargeDurationTimer = 5;
        }
        if(isInCharging == true)
        {
            chargeDurationTimer -= Time.deltaTime;
        }
         
        if(isInCharging == true)
        {
            // A speed of 16.5 or more in either direction, measured before the impact, destroys
            // the rock; restoring the saved velocity lets the player carry on without losing
            // speed.
            if(velocityBeforePhysicsUpdate.x >= 16.5f)
            {
                Destroy(collision.transform.gameObject);
                playerbody.velocity = velocityBeforePhysicsUpdate;
            }
            else if(velocityBeforePhysicsUpdate.x <= -16.5f)
            {
                Destroy(collision.transform.gameObject);
                playerbody.velocity = velocityBeforePhysicsUpdate;
            }
        }

    }

    private void CheckColor()
    {
        RaycastHit2D hitFront = Physics2D.Raycast(transform.position, Vector3.right, 1f);
        RaycastHit2D hitBack = Physics2D.Raycast(transform.position, -Vector3.right, 1f);
        if(hitFront.collider != null)
        {
            if(hitFront.collider.gameObject.tag == "Red")
            {
                OnRedTaken?.Invoke();
                SetColor(redMaterial);
            }
            else if(hitFront.collider.gameObject.tag == "Green")
            {
                OnGreenTaken?.Invoke();
                SetColor(greenMaterial);
            }
            else if(hitFront.collider.gameObject.tag == "Blue")
            {
                OnBlueTaken?.Invoke();
                SetColor(blueMaterial);
            }
        }

        if(hitBack.collider != null)
        {
            if(hitBack.collider.gameObject.tag == "Red")
            {
                OnRedTaken?.Invoke();
                SetColor(redMaterial);
            }
            else if(hitBack.collider.gameObject.tag == "Green")
            {
                OnGreenTaken?.Invoke();
                SetColor(greenMaterial);
            }
            else if(hitBack.collider.gameObject.tag == "Blue")
            {
                OnBlueTaken?.Invoke();
                SetColor(blueMaterial);
            }
        }
    }

    /// <summary>
    /// Replaces the material on playerModel's MeshRenderer; being virtual, subclasses can override
    /// how colour is shown.
    /// </summary>
    public virtual void SetColor(Material material)
    {
        playerModel.GetComponent<MeshRenderer>().material = material;
    }
    
    private void CheckDeath()
    {
        // Teleports the player to the last spawn point and zeroes all motion every frame while the
        // flag is set; SetSpawnPoint clears the flag. Setting hasHovered blocks hovering until the
        // next landing.
        if(StateController.Instance.isPlayerDead == true)
        {
            playerbody.transform.position = StateController.Instance.respawnPoint;
            playerbody.velocity = Vector2.zero;
            playerbody.angularVelocity = 0f;
            hasHovered = true;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only BigRock collisions reach the charge check.
        if(collision.collider.gameObject.tag == "BigRock")
        {
            CheckCharged(collision);

        }
    }

    /// <summary>
    /// Light pickups grow the light ball.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.gameObject.tag == "LightCollect")
        {
            // Lerp clamps its factor to 0..1, so each pickup grows the ball by at most 15%: at
            // 0.02 s, t is 0.2 and the scale grows 1 + 0.15 * 0.2 = 1.03 times.
            lightBall.localScale = Vector3.Lerp(lightBall.localScale, lightBall.localScale * 1.15f, Time.deltaTime * 10);
            StateController.Instance.lightCollected++;
            
            Destroy(collider.transform.gameObject);
        }

        // A colour orb raises its event, which StateController turns into an ability flag; the orb
        // also recolours the model and is consumed.
        if(collider.gameObject.tag == "Blue" || collider.gameObject.tag == "Red"
     || collider.gameObject.tag == "Green")
        {
            switch(collider.gameObject.tag)
            {
                case "Blue":
                    OnBlueTaken?.Invoke();
                    SetColor(blueMaterial);
                    break;
                case "Red":
                    OnRedTaken?.Invoke();
                    SetColor(redMaterial);
                    break;

                case "Green":
                    OnGreenTaken?.Invoke();
                    SetColor(greenMaterial);
                    break;

                default:
                    Debug.Log("fejn iz zobb habt?");
                    break;
            }
            
            Destroy(collider.transform.gameObject);
        }
    }
}
