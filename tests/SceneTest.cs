using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's time, input and scene are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine's part for a test: makes the scene's objects, sends the engine's messages and
/// removes the objects afterwards.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly List<GameObject> objects = new List<GameObject>();

    protected SceneTest()
    {
        Time.time = 0;
        Time.deltaTime = 0.02f;
        Input.held.Clear();
        Input.pressed.Clear();
        Input.released.Clear();
        Input.axes.Clear();
        StateController.Instance = null;
    }

    protected GameObject Make(string tag = "Untagged", float x = 0, float y = 0)
    {
        GameObject gameObject = new GameObject(tag) { tag = tag };
        gameObject.transform.position = new Vector3(x, y, 0);
        objects.Add(gameObject);
        return gameObject;
    }

    protected void Load()
    {
        EnginePart.Load(objects);
    }

    protected void Frames(int count = 1)
    {
        for (int i = 0; i < count; i++)
        {
            EnginePart.Frame(objects);
        }
    }

    protected static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    public void Dispose()
    {
        objects.ForEach(UnityEngine.Object.Destroy);
    }
}
