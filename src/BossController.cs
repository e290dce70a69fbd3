/*
 * Runs a three-stage boss fight by polling animator booleans that state-machine behaviours set
 * (IsStageOneComplete, CanHurt, IsBossExploding). Update advances currentBossPhase, destroys the
 * finished stage's objects and resizes or toggles the trigger collider. OnTriggerEnter2D turns
 * player contact into either a stage advance or a scene reload. Start subscribes to floorPusher's
 * OnDelayFinished before stage two sets floorPusher.push, so the player gets one leftward shove
 * when the platform starts. After the explosion it waits, fades whiteFlash in, then offers a reset
 * to scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BossController : MonoBehaviour
{
    [SerializeField] private GameObject redTriangle;
    [SerializeField] private GameObject blueTriangle;
    [SerializeField] private GameObject blueTriangleLaser;
    [SerializeField] private GameObject greenTriangle;
    [SerializeField] private GameObject greenObject;
    [SerializeField] private GameObject spikes; 
    [SerializeField] private Image whiteFlash; 
    [SerializeField] private FloorPush floorPusher;
    
    [SerializeField] private Rigidbody2D playerbody; 

    private Animator animator;
    private BoxCollider2D boxCollider;
    private BossPhase currentBossPhase;
    public GameObject restartPanel;
    public float timeToStartFading = 2f;
    public float timeForRestartEnable = 4f;
    public float fadeSpeed = 1f;
    private enum BossPhase
    {
        STAGE_ONE,
        STAGE_TWO,
        STAGE_THREE
    }

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        boxCollider = GetComponent<BoxCollider2D>();
        currentBossPhase = BossPhase.STAGE_ONE;
        animator.SetBool("IsFirstStage", true);
        floorPusher.OnDelayFinished += OnDelayFinished;
        restartPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (currentBossPhase == BossPhase.STAGE_THREE)
        {
            // In stage three the collider exists only while the x Euler angle is strictly between
            // 271 and 290; outside that window the player cannot touch the boss.
            if (transform.rotation.eulerAngles.x > 271 && transform.rotation.eulerAngles.x < 290)
            {
                // If greenObject is shown during the window, the boss is defeated instead of
                // getting a collider.
                if (greenObject.activeSelf)
                {
                    Destroy(greenTriangle);
                    animator.SetBool("IsThirdStage", false);
                    animator.SetBool("IsBossDefeated", true);
                }
                else
                {
                    boxCollider.enabled = true;
                    boxCollider.size = new Vector2(9f, 9f);
                }
            }
            else
            {
                boxCollider.enabled = false;
            }
        }
        else if (currentBossPhase != BossPhase.STAGE_THREE)
        {
            boxCollider.size = new Vector2(2f, 2f);
            boxCollider.enabled = true; 
        }

        // ChainsawAnimState sets IsStageOneComplete when a non-diving state exits. The
        // currentBossPhase check makes this transition run once.
        if (currentBossPhase == BossPhase.STAGE_ONE && animator.GetBool("IsStageOneComplete"))
        {
            Destroy(redTriangle);
            animator.SetBool("IsFirstStage", false);
            animator.SetBool("IsSecondStage", true);
            currentBossPhase = BossPhase.STAGE_TWO;
            floorPusher.push = true;
            Destroy(spikes.gameObject);
        }

        if (animator.GetBool("IsBossExploding"))
        {
            // The early return freezes the fade and the restart countdown for the first
            // timeToStartFading seconds. With the defaults the panel appears about 2 + 4 = 6
            // seconds after IsBossExploding is set.
            if (timeToStartFading > 0)
            {
                timeToStartFading -= Time.deltaTime;
                return;
            }
            whiteFlash.color = new Color(whiteFlash.color.r, whiteFlash.color.g, whiteFlash.color.b, whiteFlash.color.a + fadeSpeed * Time.deltaTime);
            timeForRestartEnable -= Time.deltaTime; 
            if(timeForRestartEnable <= 0)
            {
                restartPanel.SetActive(true); 
                if (Input.GetButton("Reset"))
                {
                    UnityEngine.SceneManagement.SceneManager.LoadScene(0);
                }
            }
        }
    }

    private void OnDelayFinished()
    {
        // FloorPush invokes this every frame after its delay, so unsubscribing here keeps the
        // shove to a single frame.
        playerbody.velocity = new Vector2(-60, 0);
        floorPusher.OnDelayFinished -= OnDelayFinished;
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            // Any player contact except stage two while CanHurt reloads the active scene,
            // including contact with the stage-three 9x9 collider.
            if (currentBossPhase == BossPhase.STAGE_TWO && animator.GetBool("CanHurt"))
            {
                Destroy(blueTriangle);
                Destroy(blueTriangleLaser);
                animator.SetBool("IsSecondStage", false);
                animator.SetBool("IsThirdStage", true);
                currentBossPhase = BossPhase.STAGE_THREE;
            }
            else
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
        }

        if (collider.gameObject.tag == "Hazard")
        {
            Debug.Log("WIN");
        }
    }
}
