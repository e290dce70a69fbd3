/*
 * Tests for level pieces and a 3D player controller, each built on SceneTest. Tests make objects
 * with Make, write private fields through EnginePart.Set or read them with Get, and call engine
 * callbacks by name with SendMessage. Those callbacks run only when a test sends them, and in that
 * order. The checks cover camera follow and locking, background fitting, a swinging and a carrying
 * platform, rock breaking, the level exit and the laser.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>
    /// Builds a camera that follows the player's MovementController, with lockScroll on and one
    /// wall to switch. Its private fields are written by name, so renaming a field in
    /// CameraController is not caught at compile time.
    /// </summary>
    private CameraController FollowingCamera(GameObject player, bool lockY, GameObject wall)
    {
        CameraController camera = Make().AddComponent<CameraController>();
        EnginePart.Set(camera, "movementController", player.AddComponent<MovementController>());
        EnginePart.Set(camera, "lockY", lockY);
        EnginePart.Set(camera, "lockScroll", true);
        EnginePart.Set(camera, "walls", new List<GameObject> { wall });
        return camera;
    }

    [Fact]
    public void CameraFollowsThePlayerUntilItLocksPastTheScrollPoint()
    {
        GameObject player = Make("Player", 3, 2);
        GameObject wall = Make();
        wall.SetActive(false);
        CameraController camera = FollowingCamera(player, false, wall);
        // On the first frame the camera takes the player's x and y with z at -10, and the wall
        // stays off.
        camera.gameObject.SendMessage("Update");
        Assert.Equal(new Vector3(3, 2, -10), camera.transform.position);
        Assert.False(wall.activeSelf);

        player.transform.position = new Vector3(20, 2, 0);
        camera.gameObject.SendMessage("Update");
        player.transform.position = new Vector3(30, 2, 0);
        // Having followed to x 20, the camera stays there while the player moves on to 30, and
        // locking switches the wall on.
        camera.gameObject.SendMessage("Update");
        Assert.Equal(new Vector3(20, 2, -10), camera.transform.position);
        Assert.True(wall.activeSelf);
    }

    [Fact]
    public void LockedYCameraStaysAtHeightFive()
    {
        CameraController camera = FollowingCamera(Make("Player", 3, 2), true, Make());
        // With lockY the camera takes the player's x of 3 but holds y at 5 instead of the player's
        // 2.
        camera.gameObject.SendMessage("Update");

        Assert.Equal(new Vector3(3, 5, -10), camera.transform.position);
    }

    [Theory]
    [InlineData(2f, 5f)]
    [InlineData(0.5f, 2.5f)]
    public void FullScreenSpriteCoversTheViewByItsWiderSide(float aspect, float scale)
    {
        Camera camera = Make("MainCamera").AddComponent<Camera>();
        // Orthographic size 5 gives a view 10 high and 10 × aspect wide, and the 4-unit sprite is
        // scaled to cover the larger side. Aspect 2 gives 20 / 4 = 5, and aspect 0.5 gives 10 / 4
        // = 2.5.
        camera.orthographicSize = 5;
        camera.aspect = aspect;
        GameObject background = Make("Untagged", 3, 3);
        background.AddComponent<SpriteRenderer>().sprite = new Sprite { bounds = new Bounds { size = new Vector3(4, 4, 0) } };
        background.AddComponent<FullScreenSprite>();
        // Only Awake is sent, so the fitting and the move from (3, 3) to the origin both happen
        // there.
        background.SendMessage("Awake");

        Assert.Equal(new Vector2(scale, scale), (Vector2)background.transform.localScale);
        Assert.Equal(Vector3.zero, background.transform.position);
    }

    [Fact]
    public void FloorPushWaitsASecondThenSwingsThePlatformEveryFrame()
    {
        FloorPush push = Make().AddComponent<FloorPush>();
        push.startPoint = Make();
        push.endPoint = Make("Untagged", 10, 0);
        push.platform = Make("Untagged", 5, 5);
        int raised = 0;
        push.OnDelayFinished += () => raised++;
        // Load runs before any frame. With push off, 60 frames leave the platform at the start
        // point (0, 0) rather than at (5, 5).
        Load();
        Frames(60);
        Assert.Equal(Vector3.zero, push.platform.transform.position);

        push.push = true;
        // At 0.02 s a frame, 45 frames is 0.9 s, short of the one-second delay, and 55 frames is
        // 1.1 s, past it.
        Frames(45);
        Assert.Equal(0, raised);
        Frames(10);
        Assert.True(raised > 0);
        // After the delay the event fires every frame, so five more frames take the count past
        // five.
        Frames(5);
        Assert.True(raised > 5);
        // The platform's x swings between the start point's 0 and the end point's 10 as 10 × (sin
        // t + 1) / 2.
        Assert.Equal(10 * (Mathf.Sin(Time.time) + 1) / 2, push.platform.transform.position.x, 3);
    }

    [Fact]
    public void PlatformCarriesWhatStandsOnItAndLetsItGo()
    {
        GameObject platform = Make();
        platform.transform.localScale = new Vector3(3, 1, 1);
        platform.AddComponent<SetToShildPlatform>();
        GameObject rider = Make("Player", 1, 1);
        rider.transform.localScale = new Vector3(2, 2, 2);
        BoxCollider2D riderCollider = rider.AddComponent<BoxCollider2D>();

        // Entering the trigger parents the rider to the platform and sets its local scale to one,
        // even though the platform is scaled 3 × 1 × 1.
        platform.SendMessage("OnTriggerEnter2D", riderCollider);
        Assert.Same(platform.transform, rider.transform.parent);
        Assert.Equal(Vector3.one, rider.transform.localScale);
        // The rider keeps its (1, 1) offset, so moving the platform to x 5 carries it to (6, 1,
        // 0).
        platform.transform.position = new Vector3(5, 0, 0);
        Assert.Equal(new Vector3(6, 1, 0), rider.transform.position);

        // Exiting unparents the rider, so moving the platform back leaves the rider where it was
        // carried.
        platform.SendMessage("OnTriggerExit2D", riderCollider);
        platform.transform.position = Vector3.zero;
        Assert.Null(rider.transform.parent);
        Assert.Equal(new Vector3(6, 1, 0), rider.transform.position);
    }

    [Theory]
    [InlineData("BigRock", true)]
    [InlineData("Player", false)]
    public void BreakRockRemovesOnlyABigRocksPolygonCollider(string tag, bool removed)
    {
        GameObject breaker = Make();
        breaker.AddComponent<BreakRock>();
        GameObject rock = Make(tag);
        // Only a BigRock tag loses its PolygonCollider2D, and the rock object stays active in both
        // cases.
        breaker.SendMessage("OnTriggerEnter2D", rock.AddComponent<PolygonCollider2D>());

        Assert.Equal(removed, rock.GetComponent<PolygonCollider2D>() == null);
        Assert.True(rock.activeSelf);
    }

    [Theory]
    [InlineData("Player", 2)]
    [InlineData("Boss", 1)]
    public void LevelExitLoadsTheBossSceneForThePlayer(string tag, int scene)
    {
        // Starting from build index 1, only a Player-tagged collider makes the exit load scene 2.
        SceneManager.LoadScene(1);
        GameObject exit = Make();
        exit.AddComponent<NewBehaviourScript>();
        exit.SendMessage("OnTriggerEnter2D", Make(tag).AddComponent<BoxCollider2D>());

        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
    }

    [Theory]
    [InlineData("Player", true)]
    [InlineData("Boss", false)]
    public void LaserParticleHittingThePlayerReloadsTheScene(string tag, bool reloads)
    {
        GameObject laser = Make();
        laser.AddComponent<ParticleSystem>();
        laser.AddComponent<LaserController>();
        laser.SendMessage("Start");
        // Scene 2 is loaded after Start so there is a handle to compare. A new handle after the
        // hit shows the scene was loaded again, with the build index still 2.
        SceneManager.LoadScene(2);
        int handle = SceneManager.GetActiveScene().handle;
        laser.SendMessage("OnParticleCollision", Make(tag));

        Assert.Equal(reloads, SceneManager.GetActiveScene().handle != handle);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }
}

public class Player3DTests : SceneTest
{
    /// <summary>
    /// The body and controller share one Player-tagged object, made fresh for each test by the
    /// constructor.
    /// </summary>
    private readonly PlayerControllerTake1 controller;
    private readonly Rigidbody body;

    public Player3DTests()
    {
        GameObject player = Make("Player");
        body = player.AddComponent<Rigidbody>();
        controller = player.AddComponent<PlayerControllerTake1>();
    }

    // An Update, then a physics step.
    private void Step()
    {
        controller.gameObject.SendMessage("Update");
        controller.gameObject.SendMessage("FixedUpdate");
        // Presses last for one Step only, while axes stay set until the test clears them.
        Input.pressed.Clear();
    }

    [Fact]
    public void HorizontalPushesUpToMaxSpeedJumpJumpsAndFacingFlips()
    {
        Input.axes["Horizontal"] = 1;
        Step();
        Step();
        // Two pushes of Horizontal 1 reach the cap of 6 on x.
        Assert.Equal(new Vector3(6, 0, 0), body.velocity);
        Assert.True(Get<bool>(controller, "facingRight"));

        Input.axes["Horizontal"] = -1;
        Input.pressed.Add("Jump");
        Step();
        // A jump press with Horizontal -1 leaves x at 0, sets y to 20 and turns the player to face
        // left.
        Assert.Equal(new Vector3(0, 20, 0), body.velocity);
        Assert.False(Get<bool>(controller, "facingRight"));

        // A press survives a second frame that comes before the physics step.
        Input.axes.Clear();
        Input.pressed.Add("Jump");
        controller.gameObject.SendMessage("Update");
        Input.pressed.Clear();
        Step();
        // y goes from 20 to 40, so the jump pressed in the lone Update is applied once and added
        // to the existing y velocity.
        Assert.Equal(new Vector3(0, 40, 0), body.velocity);
    }

    [Fact]
    public void MaxSpeedClampKeepsTheOtherVelocities()
    {
        body.velocity = new Vector3(-10, 1, 0);
        Step();

        // Only x is clamped to the cap of 6, keeping its sign, and y stays at 1.
        Assert.Equal(new Vector3(-6, 1, 0), body.velocity);
    }

    [Fact]
    public void SetCenterKeepsThePlayerOnTheCircleFacingTheCentre()
    {
        controller.transform.position = new Vector3(10, 2, 0);
        controller.setCenter(Vector3.zero, 5);
        // With radius 5, setCenter pulls the player from x 10 to x 5, keeping y at 2. It turns the
        // player's forward axis toward the centre, so forward x is -1.
        Step();

        Assert.Equal(new Vector3(5, 2, 0), controller.transform.position);
        Assert.Equal(-1f, (controller.transform.rotation * new Vector3(0, 0, 1)).x, 3);
        Assert.Equal(RigidbodyConstraints.FreezeRotation, body.constraints);
    }
}
