using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the application afresh: no scene, no saved data, time at 0.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
    }

    /// <summary>Loads InGame2 with the saved mode and suit and plays its first half second.</summary>
    protected static InGame2Scene StartRun(int mode = 0, int suit = 0)
    {
        PlayerPrefs.SetInt("GameMode", mode);
        PlayerPrefs.SetInt("suit", suit);
        InGame2Scene scene = InGame2Scene.Build();
        Engine.Run(0.5f);
        return scene;
    }

    /// <summary>A new scene object with the given components, woken at the next frame.</summary>
    protected static GameObject Make(string name, string tag = "Untagged", params Type[] components)
    {
        GameObject go = new GameObject(name) { tag = tag };
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    protected static void NoErrors()
    {
        Assert.Empty(Engine.errors);
    }
}
