/*
 * Tests for the 2D player's running and jumping, and for the orb abilities that StateController
 * switches on, over a shared setup of a player on a ground strip. Each test sets Input before the
 * frame that reads it, drives the engine through Frames or sends single callbacks, and checks
 * velocity and constraints. At 0.02 s a frame, 50 frames is one second, so tests bracket each time
 * limit with frame counts just below and above it.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// A player standing on ground, with its model and light ball as children and the StateController
/// that turns its orb events into abilities.
/// </summary>
public class PlayerTests : SceneTest
{
    private readonly MovementController player;
    private readonly Rigidbody2D body;
    private readonly StateController state;
    private readonly GameObject ground;

    public PlayerTests()
    {
        // The player starts at y 0.5 above the ground collider at the origin, which is 10 wide and
        // 0.2 high.
        GameObject playerObject = Make("Player", 0, 0.5f);
        body = playerObject.AddComponent<Rigidbody2D>();
        playerObject.AddComponent<BoxCollider2D>();
        player = playerObject.AddComponent<MovementController>();
        player.playerModel = Make();
        player.playerModel.AddComponent<MeshRenderer>();
        player.playerModel.transform.parent = playerObject.transform;
        // This unnamed child is the light ball at child index 1, after the model, and the light
        // pickup test reads it by that index.
        Make().transform.parent = playerObject.transform;
        // The mask bit 1 << 8 matches ground layer 8 set below, so moving the ground to layer 0
        // leaves the player airborne.
        player.groundLayer = 1 << 8;
        foreach (string colour in new[] { "Red", "Green", "Blue" })
        {
            // Fills the private redMaterial, greenMaterial and blueMaterial fields, each with a
            // name the orb test uses to identify the applied material.
            EnginePart.Set(player, colour.ToLower() + "Material", new Material { name = colour });
        }
        ground = Make();
        ground.layer = 8;
        ground.AddComponent<BoxCollider2D>().size = new Vector2(10, 0.2f);
        state = Make().AddComponent<StateController>();
        EnginePart.Set(state, "movementController", player);
        // Load comes last, so every object made above, including the StateController wired to this
        // player, is loaded together.
        Load();
    }

    private void Touch(GameObject other)
    {
        // Adds a collider to the other object and hands it to the player's trigger callback, the
        // way a pickup arrives.
        player.gameObject.SendMessage("OnTriggerEnter2D", other.AddComponent<BoxCollider2D>());
    }

    [Fact]
    public void GroundedPlayerRunsWithBrakingForceAndJumps()
    {
        Input.axes["Horizontal"] = 1;
        Frames();
        Assert.True(player.isGrounded);
        // From rest the push is braking force: 500 * 0.02 * 2.5 over a 0.02 s step.
        Assert.Equal(0.5f, body.velocity.x, 3);
        Frames();
        // The second frame adds only 0.2, so the larger braking push happens from rest.
        Assert.Equal(0.7f, body.velocity.x, 3);

        Input.pressed.Add("Jump");
        Frames();
        // A grounded jump sets y velocity to 10.
        Assert.Equal(10f, body.velocity.y, 3);
    }

    [Fact]
    public void OffTheGroundLayerThePlayerNeitherRunsNorJumps()
    {
        ground.layer = 0;
        Input.axes["Horizontal"] = -1;
        Input.pressed.Add("Jump");
        Frames();

        Assert.False(player.isGrounded);
        // Neither the run input nor the jump press moves a body that is not grounded.
        Assert.Equal(Vector2.zero, body.velocity);
    }

    [Theory]
    [InlineData("Red")]
    [InlineData("Green")]
    [InlineData("Blue")]
    public void TakingAnOrbGivesItsAbilityAndMaterial(string colour)
    {
        GameObject orb = Make(colour);
        // Only the touched colour's flag turns on, the model takes the material with that colour's
        // name, and the orb is destroyed.
        Touch(orb);

        Assert.Equal(colour == "Red", state.hasRed);
        Assert.Equal(colour == "Green", state.hasGreen);
        Assert.Equal(colour == "Blue", state.hasBlue);
        Assert.Equal(colour, player.playerModel.GetComponent<MeshRenderer>().material.name);
        Assert.True(orb == null);
    }

    [Fact]
    public void BlueSteersInTheAirAndHoversForThreeSecondsUntilLanding()
    {
        state.hasBlue = true;
        ground.SetActive(false);
        Input.axes["Horizontal"] = 1;
        Frames();
        // With Blue and no ground, Horizontal 1 still steers, adding 0.2 in the air.
        Assert.Equal(0.2f, body.velocity.x, 3);

        Input.axes.Clear();
        Input.pressed.Add("Jump");
        Input.held.Add("Jump");
        // After 140 frames, 2.8 s of hover, y is still frozen. Twenty more frames reach 3.2 s,
        // past the three-second limit, and the freeze is lifted.
        Frames(140);
        Assert.Equal(RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation, body.constraints);
        Frames(20);
        Assert.Equal(RigidbodyConstraints2D.None, body.constraints);

        // One grounded frame resets the hover, so the next airborne jump press freezes y again.
        ground.SetActive(true);
        Frames();
        ground.SetActive(false);
        Input.pressed.Add("Jump");
        Frames();
        Assert.Equal(RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation, body.constraints);
    }

    [Fact]
    public void HoverNeedsBlueAndEndsWhenJumpIsReleased()
    {
        ground.SetActive(false);
        Input.pressed.Add("Jump");
        Input.held.Add("Jump");
        Frames();
        // Without Blue the airborne jump leaves the constraints at None.
        Assert.Equal(RigidbodyConstraints2D.None, body.constraints);

        state.hasBlue = true;
        Frames();
        Assert.NotEqual(RigidbodyConstraints2D.None, body.constraints);
        Input.held.Clear();
        Input.released.Add("Jump");
        Frames();
        // Releasing Jump ends the hover before its time limit.
        Assert.Equal(RigidbodyConstraints2D.None, body.constraints);
    }

    [Fact]
    public void RedChargePushesThePlayerThroughABigRockKeepingItsSpeed()
    {
        state.hasRed = true;
        Input.held.Add("Charge");
        Frames(100);
        Input.held.Clear();
        Input.released.Add("Charge");
        Frames();
        // Two seconds of holding charge 1 up to 3: 500 * 3 over a 0.02 s step.
        Assert.Equal(30f, body.velocity.x, 0.1f);

        GameObject rock = Make("BigRock", 1, 0.5f);
        // The physics step runs before velocity is zeroed, so the collision restores the speed the
        // player had going in after it breaks the rock.
        player.gameObject.SendMessage("FixedUpdate");
        body.velocity = Vector2.zero;
        player.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(rock.AddComponent<PolygonCollider2D>()));

        Assert.True(rock == null);
        Assert.Equal(30f, body.velocity.x, 0.1f);
    }

    [Fact]
    public void ChargeReleasesItselfAfterFiveSecondsAtMostMultiplier()
    {
        state.hasRed = true;
        Input.held.Add("Charge");
        // At 245 frames (4.9 s) the charge is still held and gives no push. By 255 frames (5.1 s)
        // it has released itself at multiplier 5, giving 500 × 5 × 0.02 = 50.
        Frames(245);
        Assert.Equal(0f, body.velocity.x);
        Frames(10);
        Assert.Equal(50f, body.velocity.x, 0.1f);
    }

    [Fact]
    public void ChargeLetGoInTheAirIsDroppedAndRunningWorksAfterLanding()
    {
        state.hasRed = true;
        Input.held.Add("Charge");
        Frames(25);
        ground.SetActive(false);
        Input.held.Clear();
        Input.released.Add("Charge");
        Frames();
        // A charge let go while airborne gives no push.
        Assert.Equal(0f, body.velocity.x);

        ground.SetActive(true);
        Input.axes["Horizontal"] = 1;
        Frames();
        // After landing, running from rest gives the usual 0.5, so the dropped charge does not
        // block movement.
        Assert.Equal(0.5f, body.velocity.x, 3);
    }

    [Fact]
    public void SlowHitLeavesTheRockAndWithoutRedThereIsNoCharge()
    {
        Input.held.Add("Charge");
        Frames(50);
        Input.held.Clear();
        Input.released.Add("Charge");
        Frames();
        // Without Red, holding and releasing Charge gives no push.
        Assert.Equal(0f, body.velocity.x);

        state.hasRed = true;
        Input.held.Add("Charge");
        Frames();
        Input.held.Clear();
        Input.released.Add("Charge");
        Frames();
        GameObject rock = Make("BigRock", 1, 0.5f);
        player.gameObject.SendMessage("FixedUpdate");
        // A one-frame charge is too slow, so the collision leaves the rock in place.
        player.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(rock.AddComponent<PolygonCollider2D>()));
        Assert.True(rock != null);
    }

    [Fact]
    public void GreenShowsThePropsForActiveTimeThenHidesThem()
    {
        GreenPropManager manager = Make().AddComponent<GreenPropManager>();
        GameObject prop = Make();
        prop.SetActive(false);
        EnginePart.Set(manager, "greenProps", new System.Collections.Generic.List<GameObject> { prop });
        Input.pressed.Add("Show");
        Frames();
        // Without Green the Show press leaves the prop hidden.
        Assert.False(prop.activeSelf);

        state.hasGreen = true;
        Input.pressed.Add("Show");
        Frames(140);
        // The prop is shown at 2.8 s and hidden by 3.2 s, so the active time lies between the two.
        Assert.True(prop.activeSelf);
        Frames(20);
        Assert.False(prop.activeSelf);
    }

    [Fact]
    public void LightPickupCountsGrowsTheLightBallAndIsRemoved()
    {
        GameObject lightCollect = Make("LightCollect");
        Touch(lightCollect);

        Assert.Equal(1, state.lightCollected);
        Transform lightBall = player.transform.GetChild(1);
        // Each pickup adds one to lightCollected and grows the light ball from 1 to 1.03 on x and
        // y.
        Assert.Equal(1.03f, lightBall.localScale.x, 3);
        Assert.Equal(1.03f, lightBall.localScale.y, 3);
        Assert.True(lightCollect == null);
    }

    [Theory]
    [InlineData("Player", true)]
    [InlineData("Boss", true)]
    [InlineData("BigRock", false)]
    public void KillPlayerMarksThePlayerDead(string tag, bool dies)
    {
        GameObject kill = Make();
        kill.AddComponent<KillPlayer>();
        kill.SendMessage("OnTriggerEnter2D", Make(tag).AddComponent<BoxCollider2D>());

        // Player and Boss tags both mark the player dead, while a BigRock does not.
        Assert.Equal(dies, state.isPlayerDead);
    }

    [Fact]
    public void DeadPlayerIsHeldAtTheRespawnPointUntilASpawnerIsTouched()
    {
        state.isPlayerDead = true;
        state.respawnPoint = new Vector3(3, 4, 0);
        body.velocity = new Vector2(5, 5);
        body.angularVelocity = 2;
        Frames();
        // While dead, each frame puts the player at the respawn point and zeroes its linear and
        // angular velocity.
        Assert.Equal(new Vector3(3, 4, 0), player.transform.position);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(0f, body.angularVelocity);

        GameObject spawner = Make("Untagged", 7, 1);
        spawner.AddComponent<Spawner>();
        // The spawner receives the player's own collider. It revives the player and moves the
        // respawn point to the spawner's (7, 1, 0).
        spawner.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        Assert.False(state.isPlayerDead);
        Assert.Equal(new Vector3(7, 1, 0), state.respawnPoint);
    }

    [Fact]
    public void FirstStateControllerStaysTheInstance()
    {
        GameObject second = Make();
        StateController secondState = second.AddComponent<StateController>();
        second.SendMessage("Awake");

        // Awake on the second controller removes only that component, leaving its object active,
        // and the constructor's controller stays the instance.
        Assert.Same(state, StateController.Instance);
        Assert.True(secondState == null);
        Assert.True(second.activeSelf);
    }
}
