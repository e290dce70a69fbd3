/*
 * Plays a scripted intro as a phase counter that Update dispatches each frame. This object rises
 * to the big light, the boss container flies right, and this object catches up and travels with
 * it. The boss then absorbs small lights while the sky and background darken. A red light is
 * carried to destination, this object returns to the player, and scene 1 loads. Each phase moves
 * things by Time.deltaTime and sets currentPhase to the next number once its own distance or timer
 * condition holds, so phases only go forward.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroCutscene : MonoBehaviour
{
    /// <summary>
    /// Public, so the Inspector value decides the starting phase; any value outside 1 to 9 makes
    /// Update do nothing.
    /// </summary>
    public int currentPhase = 1;

    public GameObject bossContainer;
    public GameObject bossObject;
    public GameObject bigLight;
    public GameObject smallLightPrefab;
    public GameObject lightTossContainer;
    public GameObject destination; 
    public GameObject player;
    public GameObject bigLightSource;
    public Material skyMaterial;
    public Material skyMaterialCopy;
    public Image background;
    public Material red;
    public Material green;
    public Material blue;

    private int phase1HangTime = 3;
    private int phase1End = 6;
    private float phase1IntervalTimer;
    private bool phase1AnimationPlayed = false;
    private int phase2Speed = 10;
    private int phase3Speed = 30;
    private int nextPhasePoint = 30;
    private int phase4CameraSpeed = 80;
    private float phase5BigLightOffset = 2.5f;
    private bool phase6LightDirSwitch = true;
    private float phase6IntervalTimer;
    private int phase6LightAbsorbCounter;
    private int phase6LightAbsorbTotal = 30;
    private int phase6GreenThrow = 10;
    private int phase6BlueThrow = 20;
    private int phase6RotateSpeed = 200;
    private bool phase6GreenThrown;
    private bool phase6BlueThrown;
    private GameObject redLight;
    private int redLightSpeed = 30;
    private int phase8HangTime = 3;
    private float phase8IntervalTimer;
    private int phase8Speed = 20;

    // Start is called before the first frame update
    void Start()
    {
        bossObject.GetComponent<Animator>().Play("Base Layer.FastSpin");
        // Restores skyMaterial's colour from skyMaterialCopy before Phase6 darkens it, so each run
        // starts from the same sky colour.
        skyMaterial.SetColor("_Color", skyMaterialCopy.color);
        // Places the boss container 2 units above bigLight and on its z, keeping the container's
        // own x.
        bossContainer.transform.SetPositionAndRotation(new Vector3(bossContainer.transform.position.x, bigLight.transform.position.y + 2, bigLight.transform.position.z), bossContainer.transform.rotation);
    }

    // Update is called once per frame
    void Update()
    {
        switch (currentPhase)
        {
            case 1:
                Phase1();
                break;
            case 2:
                Phase2();
                break;
            case 3:
                Phase3();
                break;
            case 4:
                Phase4();
                break;
            case 5:
                Phase5();
                break;
            case 6:
                Phase6();
                break;
            case 7:
                Phase7();
                break;
            case 8:
                Phase8();
                break; 
            case 9:
                LoadGame();
                break;
        }
    }

    private void Phase1()
    {
        phase1IntervalTimer += Time.deltaTime;

        // The flag makes the PlayerStart animation play once, after 3 seconds; the phase itself
        // ends after 6 seconds.
        if(phase1IntervalTimer > phase1HangTime && !phase1AnimationPlayed)
        {
            phase1AnimationPlayed = true;
            player.GetComponent<Animator>().Play("Base Layer.PlayerStart");
        }

        if (phase1IntervalTimer > phase1End)
        {
            currentPhase = 2;
        }
    }

    private void Phase2()
    {
        transform.Translate(Vector3.up * Time.deltaTime * phase2Speed);

        if (transform.position.y >= bigLight.transform.position.y)
        {
            // Snaps y to bigLight's height so the last frame's overshoot does not carry into later
            // phases.
            transform.SetPositionAndRotation(new Vector3(transform.position.x, bigLight.transform.position.y, transform.position.z), transform.rotation);
            currentPhase = 3;
        }
    }

    private void Phase3()
    {
        bossContainer.transform.Translate(Vector3.right * Time.deltaTime * phase3Speed);

        // The container must get nextPhasePoint (30) units right of this object; at 30 units per
        // second that takes about a second from an equal x.
        if (bossContainer.transform.position.x >= transform.position.x + nextPhasePoint)
        {
            currentPhase = 4;
        }
    }

    private void Phase4()
    {
        bossContainer.transform.Translate(Vector3.right * Time.deltaTime * phase3Speed);
        // This object moves at 80 while the container keeps 30. That closes a 30-unit gap at 50
        // per second, in about 0.6 seconds, and then this object snaps to the container's x.
        transform.Translate(Vector3.right * Time.deltaTime * phase4CameraSpeed);

        if (transform.position.x >= bossContainer.transform.position.x)
        {
            transform.SetPositionAndRotation(new Vector3(bossContainer.transform.position.x, transform.position.y, transform.position.z), transform.rotation);
            currentPhase = 5;
        }
    }

    private void Phase5()
    {
        bossContainer.transform.Translate(Vector3.right * Time.deltaTime * phase3Speed);
        // Both move at the same speed, so this object stays level with the container.
        transform.Translate(Vector3.right * Time.deltaTime * phase3Speed);

        // Ends when the container comes within 2.5 units left of bigLight. bigLightSource is
        // widened to 6 on x and z so Phase6 can shrink it.
        if (bossContainer.transform.position.x > bigLight.transform.position.x - phase5BigLightOffset)
        {
            bossObject.GetComponent<Animator>().Play("Base Layer.InLight"); 
            bigLightSource.transform.localScale = new Vector3(6, bigLightSource.transform.localScale.y, 6);
            currentPhase = 6;
        }
    }

    private void Phase6()
    {
        phase6IntervalTimer += Time.deltaTime;
        lightTossContainer.transform.Rotate(Vector3.back * phase6RotateSpeed * Time.deltaTime);

        if (bigLightSource.transform.localScale.x > 2)
        {
            // x and z shrink by 1 per second and clamp at 2, so from 6 the light settles after 4
            // seconds.
            bigLightSource.transform.localScale = new Vector3(bigLightSource.transform.localScale.x - Time.deltaTime, bigLightSource.transform.localScale.y, bigLightSource.transform.localScale.z - Time.deltaTime);
        }
        else
        {
            bigLightSource.transform.localScale = new Vector3(2, bigLightSource.transform.localScale.y, 2);
        }

        // Each channel fades by 0.1 per second until it reaches 0.18 or below. Each SetColor reads
        // the colour the previous one wrote, so all three changes combine within one frame.
        if (skyMaterial.color.r > 0.18f)
        {
            skyMaterial.SetColor("_Color", new Color(skyMaterial.color.r - (Time.deltaTime / 10), skyMaterial.color.g, skyMaterial.color.b));
        }
        if (skyMaterial.color.g > 0.18f)
        {
            skyMaterial.SetColor("_Color", new Color(skyMaterial.color.r, skyMaterial.color.g - (Time.deltaTime / 10), skyMaterial.color.b));
        }
        if (skyMaterial.color.b > 0.18f)
        {
            skyMaterial.SetColor("_Color", new Color(skyMaterial.color.r, skyMaterial.color.g, skyMaterial.color.b - (Time.deltaTime / 10)));
        }

        // Dims each background channel by 0.1 per second, keeping alpha, for as long as Phase6
        // runs (about 7.5 seconds).
        background.color = new Color(background.color.r - (Time.deltaTime / 10), background.color.g - (Time.deltaTime / 10), background.color.b - (Time.deltaTime / 10), background.color.a);

        // Every interval just over 0.25 seconds adds one to the counter and spawns two lights,
        // both destroyed after 0.5 seconds. One is unparented and alternates the up and down
        // absorb animations. The other is parented to the rotating lightTossContainer, so it
        // orbits with it.
        if (phase6IntervalTimer > 0.25f)
        {
            phase6IntervalTimer = 0;
            phase6LightAbsorbCounter++;
            GameObject newSmallLight = Instantiate(smallLightPrefab, bigLight.transform.position, bigLight.transform.rotation);
            if (phase6LightDirSwitch)
            {
                newSmallLight.GetComponent<Animator>().Play("Base Layer.LightAbsorbUp");
            }
            else
            {
                newSmallLight.GetComponent<Animator>().Play("Base Layer.LightAbsorbDown");
            }
            phase6LightDirSwitch = !phase6LightDirSwitch;
            Destroy(newSmallLight, 0.5f);
            GameObject newSmallLight2 = Instantiate(smallLightPrefab, bigLight.transform.position, bigLight.transform.rotation, lightTossContainer.transform);
            newSmallLight2.GetComponent<Animator>().Play("Base Layer.LightShootOut");
            Destroy(newSmallLight2, 0.5f);
        }

        // After 10 intervals one green light is thrown, and after 20 one blue light; the flags
        // limit each to a single throw.
        if (phase6LightAbsorbCounter >= phase6GreenThrow && !phase6GreenThrown)
        {
            GameObject newSmallLight2 = Instantiate(smallLightPrefab, bigLight.transform.position, bigLight.transform.rotation, lightTossContainer.transform);
            newSmallLight2.transform.localScale = Vector3.one;
            newSmallLight2.GetComponent<MeshRenderer>().material = green;
            newSmallLight2.GetComponent<Animator>().Play("Base Layer.LightShootOut");
            Destroy(newSmallLight2, 0.5f);
            phase6GreenThrown = true;
        }

        if (phase6LightAbsorbCounter >= phase6BlueThrow && !phase6BlueThrown)
        {
            GameObject newSmallLight2 = Instantiate(smallLightPrefab, bigLight.transform.position, bigLight.transform.rotation, lightTossContainer.transform);
            newSmallLight2.transform.localScale = Vector3.one;
            newSmallLight2.GetComponent<MeshRenderer>().material = blue;
            newSmallLight2.GetComponent<Animator>().Play("Base Layer.LightShootOut");
            Destroy(newSmallLight2, 0.5f);
            phase6BlueThrown = true;
        }

        // At 30 intervals (about 7.5 seconds) a red light is created and kept as a child of
        // lightTossContainer, so Phase7 carries it.
        if (phase6LightAbsorbCounter >= phase6LightAbsorbTotal)
        {
            redLight = Instantiate(smallLightPrefab, bigLight.transform.position, bigLight.transform.rotation, lightTossContainer.transform);
            redLight.transform.localScale = Vector3.one;
            redLight.GetComponent<MeshRenderer>().material = red;
            currentPhase = 7;
        }
    }

    private void Phase7()
    {
        var step = redLightSpeed * Time.deltaTime;
        // The container, with redLight inside, and this object both move at 30 units per second
        // toward destination; this object keeps its own z.
        lightTossContainer.transform.position = Vector3.MoveTowards(lightTossContainer.transform.position, destination.transform.position, step);
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(destination.transform.position.x, destination.transform.position.y, transform.position.z), step);
        // The end test measures redLight's own world position, so its offset inside the container
        // counts.
        if (Vector3.Distance(redLight.transform.position, destination.transform.position) < 0.001f)
        {
            currentPhase = 8;
        }
    }

    private void Phase8()
    {
        phase8IntervalTimer += Time.deltaTime; 

        // After a 3-second hold, this object moves at 20 units per second to the player's x and y,
        // keeping its z. Phase 9 starts once it is within 0.001.
        if(phase8IntervalTimer > phase8HangTime)
        {
            var step = phase8Speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(player.transform.position.x, player.transform.position.y, transform.position.z), step);
            if (Vector3.Distance(transform.position, new Vector3(player.transform.position.x, player.transform.position.y, transform.position.z)) < 0.001f)
            {
                currentPhase = 9;
            }
        }
    }

    private void LoadGame()
    {
        // Loads build index 1; Update calls this every frame while currentPhase stays 9.
        SceneManager.LoadScene(1);
    }
}
