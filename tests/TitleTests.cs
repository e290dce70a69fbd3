/*
 * Tests for the title scene: the menu and the clickable start object that begin the intro, the
 * quit button, and the intro's run through its phases into the level. Each test gets a new
 * TitleScene whose objects join the tracked list, so Frames drives them and Dispose removes them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleTests : SceneTest
{
    private readonly TitleScene scene = new TitleScene();

    public TitleTests()
    {
        objects.AddRange(scene.objects);
    }

    [Fact]
    public void StartButtonSetsTheIntroGoingAndRemovesTheMenu()
    {
        Frames(10);
        // Ten frames without a start leave the intro at phase 0.
        Assert.Equal(0, scene.intro.currentPhase);

        // The private menu fields are read before OnStart destroys them.
        Image logo = Get<Image>(scene.menu, "Logo");
        Button quit = Get<Button>(scene.menu, "quitButton");
        Button start = Get<Button>(scene.menu, "startButton");
        scene.menu.OnStart();

        Assert.Equal(1, scene.intro.currentPhase);
        Assert.True(start.gameObject == null && quit.gameObject == null);
        Assert.True(logo == null);
        // Only the logo's Image component is removed, and its object stays active.
        Assert.True(logo.gameObject.activeSelf);
    }

    [Fact]
    public void ClickableStartObjectSetsTheIntroGoingAndRemovesItself()
    {
        GameObject start = Make();
        StartButtonScript script = start.AddComponent<StartButtonScript>();
        script.introScript = scene.intro;
        script.quitButton = Make();
        script.Logo = Make();

        start.SendMessage("OnMouseDown");

        Assert.Equal(1, scene.intro.currentPhase);
        Assert.True(start == null && script.quitButton == null && script.Logo == null);
    }

    [Fact]
    public void QuitButtonQuitsTheApplication()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is removed straight away because the quitting event is static and would
        // otherwise carry over to later tests.
        Application.quitting += onQuit;
        scene.menu.OnQuit();
        Application.quitting -= onQuit;

        Assert.True(quit);
    }

    [Fact]
    public void IntroPlaysItsPhasesThenLoadsTheLevel()
    {
        List<int> phases = new List<int>();
        scene.menu.OnStart();
        // Run reports each phase as it starts, and after phase 9 the intro loads build index 1,
        // leaving the end state checked below.
        scene.Run(phases.Add);

        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, phases);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        IntroCutscene intro = scene.intro;
        Assert.True(intro.player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base Layer.PlayerStart"));
        Assert.True(intro.bossObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base Layer.InLight"));
        Assert.True(Get<bool>(intro, "phase6GreenThrown") && Get<bool>(intro, "phase6BlueThrown"));
        Assert.True(intro.skyMaterial.color.r < 0.5f && intro.background.color.r < 1);
        GameObject redLight = Get<GameObject>(intro, "redLight");
        Assert.Same(intro.red, redLight.GetComponent<MeshRenderer>().material);
        Assert.True(Vector3.Distance(intro.destination.transform.position, redLight.transform.position) < 0.001f);
        Assert.True(Vector2.Distance(intro.player.transform.position, intro.transform.position) < 0.001f);
    }
}
