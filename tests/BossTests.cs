/*
 * Builds a boss scene by hand and drives it through its stages by calling animator state callbacks
 * directly and by sending trigger messages. It then checks the results in animator bools,
 * destroyed parts, the player's velocity, the flash's alpha, the restart panel and scene loads.
 * The constructor sets the boss's fields, private ones included, by reflection before Load is
 * called. Each scene load gives a new handle, which is what lets the tests tell reloads apart.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The boss scene: the boss with its animator and hit box, its parts, the floor push and the player.
/// </summary>
public class BossTests : SceneTest
{
    private readonly BossController boss;
    private readonly Animator animator;
    private readonly BoxCollider2D hitBox;
    private readonly FloorPush floorPush;
    private readonly Rigidbody2D playerBody;
    private readonly Image whiteFlash;
    private readonly Dictionary<string, GameObject> parts = new Dictionary<string, GameObject>();

    public BossTests()
    {
        GameObject bossObject = Make("Boss");
        animator = bossObject.AddComponent<Animator>();
        hitBox = bossObject.AddComponent<BoxCollider2D>();
        boss = bossObject.AddComponent<BossController>();
        foreach (string part in new[] { "redTriangle", "blueTriangle", "blueTriangleLaser", "greenTriangle", "greenObject", "spikes" })
        {
            parts[part] = Make();
            // Each name must match a field of BossController exactly: GetField returns null for an
            // unknown name, and SetValue on that null then throws.
            EnginePart.Set(boss, part, parts[part]);
        }
        // The green part starts inactive; the first test turns it on late in the third stage and
        // then expects IsBossDefeated.
        parts["greenObject"].SetActive(false);
        floorPush = Make().AddComponent<FloorPush>();
        // One object serves as start point, end point and platform at once.
        floorPush.startPoint = floorPush.endPoint = floorPush.platform = Make();
        EnginePart.Set(boss, "floorPusher", floorPush);
        playerBody = Make("Player").AddComponent<Rigidbody2D>();
        playerBody.gameObject.AddComponent<BoxCollider2D>();
        EnginePart.Set(boss, "playerbody", playerBody);
        whiteFlash = Make().AddComponent<Image>();
        whiteFlash.color = new Color(1, 1, 1, 0);
        EnginePart.Set(boss, "whiteFlash", whiteFlash);
        boss.restartPanel = Make();
        Load();
    }

    private void PlayerTouchesTheBoss()
    {
        boss.gameObject.SendMessage("OnTriggerEnter2D", playerBody.GetComponent<Collider2D>());
    }

    [Fact]
    public void BossFightRunsThroughItsThreeStagesToARestart()
    {
        Frames();
        Assert.True(animator.GetBool("IsFirstStage"));
        Assert.False(boss.restartPanel.activeSelf);

        new ChainsawAnimState { isDiving = false }.OnStateExit(animator, default, 0);
        Frames();
        // These hold once the parts are destroyed, because the stub's == treats a destroyed object
        // as null.
        Assert.True(parts["redTriangle"] == null && parts["spikes"] == null);
        Assert.True(floorPush.push && animator.GetBool("IsSecondStage"));
        Frames(55);
        // After 55 more frames the push is expected to have set exactly this velocity, and once
        // cleared, not to set it again on the next frame.
        Assert.Equal(new Vector2(-60, 0), playerBody.velocity);
        playerBody.velocity = Vector2.zero;
        Frames();
        Assert.Equal(Vector2.zero, playerBody.velocity);

        new HurtState { canHurt = true }.OnStateEnter(animator, default, 0);
        PlayerTouchesTheBoss();
        Assert.True(parts["blueTriangle"] == null && parts["blueTriangleLaser"] == null);
        Assert.True(animator.GetBool("IsThirdStage"));
        Frames();
        Assert.False(hitBox.enabled);
        // Euler(280, 0, 0) reads back through the stub's eulerAngles as x 280: asin gives −80
        // degrees, which is wrapped into 0 to 360.
        boss.transform.rotation = Quaternion.Euler(280, 0, 0);
        Frames();
        Assert.True(hitBox.enabled);
        Assert.Equal(new Vector2(9, 9), hitBox.size);
        parts["greenObject"].SetActive(true);
        Frames();
        Assert.True(animator.GetBool("IsBossDefeated"));
        Assert.True(parts["greenTriangle"] == null);

        new BossState().OnStateEnter(animator, default, 0);
        Frames(100);
        // The flash's alpha is expected to stay 0 through the first 100 frames and to pass 1 by
        // 200.
        Assert.Equal(0f, whiteFlash.color.a);
        Frames(100);
        Assert.True(whiteFlash.color.a > 1);
        Assert.False(boss.restartPanel.activeSelf);
        Frames(110);
        Assert.True(boss.restartPanel.activeSelf);
        // Loading index 2 first means the later check for index 0 shows that holding Reset loaded
        // a scene.
        SceneManager.LoadScene(2);
        Input.held.Add("Reset");
        Frames();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void DivingStateKeepsStageOneAndOtherTouchesReloadTheScene()
    {
        ChainsawAnimState diving = new ChainsawAnimState { isDiving = true };
        diving.OnStateEnter(animator, default, 0);
        diving.OnStateExit(animator, default, 0);
        Frames();
        Assert.True(animator.GetBool("IsDiving"));
        Assert.False(floorPush.push);
        Assert.True(parts["redTriangle"] != null);

        // Each load gives a new handle, so comparing handles detects a reload even when the build
        // index stays 2.
        SceneManager.LoadScene(2);
        int handle = SceneManager.GetActiveScene().handle;
        PlayerTouchesTheBoss();
        Assert.NotEqual(handle, SceneManager.GetActiveScene().handle);

        new ChainsawAnimState().OnStateExit(animator, default, 0);
        Frames();
        handle = SceneManager.GetActiveScene().handle;
        PlayerTouchesTheBoss();
        Assert.NotEqual(handle, SceneManager.GetActiveScene().handle);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.True(parts["blueTriangle"] != null);
    }

    [Fact]
    public void HazardEnteringTheBossLogsWin()
    {
        StringWriter log = new StringWriter();
        TextWriter console = System.Console.Out;
        System.Console.SetOut(log);
        // The stub's Debug.Log writes to Console.Out, so the redirected writer catches the
        // message; the console is restored before the assertion.
        boss.gameObject.SendMessage("OnTriggerEnter2D", Make("Hazard").AddComponent<BoxCollider2D>());
        System.Console.SetOut(console);

        Assert.Contains("WIN", log.ToString());
    }
}
