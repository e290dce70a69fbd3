// The start: does the engine's part for the title scene (build index 0), presses Start and plays
// the intro until it loads the next scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

TitleScene scene = new TitleScene();
// The Start button's click.
scene.menu.OnStart();
scene.Run(phase => Console.WriteLine($"phase {phase} begins at {Time.time:F2} s"));
Console.WriteLine($"loaded scene {SceneManager.GetActiveScene().buildIndex}");

/// <summary>
/// The title scene's objects as the scene holds them, with placeholder values where its art would be.
/// </summary>
public class TitleScene
{
    public readonly List<GameObject> objects = new List<GameObject>();
    public readonly IntroCutscene intro;
    public readonly StartController menu;

    public TitleScene()
    {
        intro = Make("Main Camera", new Vector3(0, 0, -10)).AddComponent<IntroCutscene>();
        // The scene holds the intro at phase 0 until Start is pressed.
        intro.currentPhase = 0;
        menu = Make("Menu", Vector3.zero).AddComponent<StartController>();
        EnginePart.Set(menu, "introScript", intro);
        EnginePart.Set(menu, "startButton", Make("Start", Vector3.zero).AddComponent<Button>());
        EnginePart.Set(menu, "quitButton", Make("Quit", Vector3.zero).AddComponent<Button>());
        EnginePart.Set(menu, "Logo", Make("Logo", Vector3.zero).AddComponent<Image>());

        intro.bossContainer = Make("Boss Container", Vector3.zero);
        intro.bossObject = Make("Boss", Vector3.zero, intro.bossContainer.transform);
        intro.bossObject.AddComponent<Animator>();
        intro.bigLight = Make("Big Light", new Vector3(60, 20, 0));
        intro.bigLightSource = Make("Light Source", new Vector3(60, 20, 0), intro.bigLight.transform);
        intro.smallLightPrefab = new GameObject("Small Light");
        intro.smallLightPrefab.AddComponent<Animator>();
        intro.smallLightPrefab.AddComponent<MeshRenderer>();
        intro.lightTossContainer = Make("Light Toss Container", new Vector3(60, 20, 0));
        intro.destination = Make("Destination", new Vector3(30, 0, 0));
        intro.player = Make("Player", Vector3.zero);
        intro.player.AddComponent<Animator>();
        intro.skyMaterial = new Material();
        intro.skyMaterialCopy = new Material { color = new Color(0.5f, 0.7f, 1f) };
        intro.background = Make("Background", Vector3.zero).AddComponent<Image>();
        intro.red = new Material { color = new Color(1, 0, 0) };
        intro.green = new Material { color = new Color(0, 1, 0) };
        intro.blue = new Material { color = new Color(0, 0, 1) };

        EnginePart.Load(objects);
    }

    private GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = position;
        gameObject.transform.parent = parent;
        objects.Add(gameObject);
        return gameObject;
    }

    // Runs frames until a scene is loaded, telling each phase as it begins.
    public void Run(Action<int> phaseBegins)
    {
        int scene = SceneManager.GetActiveScene().handle;
        int phase = 0;
        for (int frame = 0; frame < 5000 && SceneManager.GetActiveScene().handle == scene; frame++)
        {
            if (intro.currentPhase != phase)
            {
                phase = intro.currentPhase;
                phaseBegins(phase);
            }
            EnginePart.Frame(objects);
        }
    }
}

/// <summary>
/// What the engine itself does: sets serialized fields from the scene and runs frames.
/// </summary>
public static class EnginePart
{
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    // Awake on every object, then Start, as a scene loads.
    public static void Load(List<GameObject> objects)
    {
        objects.ForEach(gameObject => gameObject.SendMessage("Awake"));
        objects.ForEach(gameObject => gameObject.SendMessage("Start"));
    }

    // One frame: Update on every script of each live object, then the frame's presses and releases end.
    public static void Frame(IEnumerable<GameObject> objects, float deltaTime = 0.02f)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        foreach (GameObject gameObject in objects.ToArray())
        {
            if (gameObject.activeSelf)
            {
                gameObject.SendMessage("Update");
            }
        }
        Input.pressed.Clear();
        Input.released.Clear();
    }
}
