using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene on the engine stand-in (the host's part); the game's static state is
/// reset here by plain field access, and what the game prints is kept in log.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter log = new StringWriter();
    protected MainCtrl main;

    protected GameTest()
    {
        Console.SetOut(log);
        Host.Clear();
        LvInfo.lvTitle.Clear();
        PlayerPrefs.UseFile(null);
        PlayerPrefs.DeleteAll();
        MainCtrl.nowFood = null;
        MainCtrl.failADCount = 0;
        MainCtrl.ifGaming = false;
    }

    /// <summary>The main scene after its first frame.</summary>
    protected MainCtrl Play()
    {
        main ??= MainScene.Build();
        Host.Frame();
        return main;
    }

    /// <summary>Taps once the title has faded in and waits for play: a food is held up.</summary>
    protected void Begin()
    {
        Play();
        Host.Wait(2.3f);
        StartPage._self.OnScreenClick();
        Host.Wait(1.1f);
    }

    /// <summary>Presses, drags dx pixels and releases.</summary>
    protected static void Drop(float dx)
    {
        Input.mousePosition = new Vector3(540, 900, 0);
        Press(true);
        Input.mousePosition.x += dx;
        Host.Frame();
        Press(false);
    }

    protected static void Press(bool held)
    {
        Input.mouseHeld = held;
        Host.Frame();
    }

    /// <summary>A trigger box with a script, in the scene or, before Play, in the first level's prefab.</summary>
    protected T Trigger<T>(Vector3 position, Vector3 size, bool inLevel = false) where T : Component, new()
    {
        var level = inLevel ? (GameObject)Resources.Load("Prefabs/Lv/Lv51") : null;
        var g = new GameObject(typeof(T).Name, level?.transform);
        g.transform.localPosition = position;
        var box = g.AddComponent<Collider>();
        box.size = size;
        box.isTrigger = true;
        if (inLevel) Resources.Add("Prefabs/Lv/Lv51", level);
        return g.AddComponent<T>();
    }

    /// <summary>A unit box body, without gravity unless asked.</summary>
    protected static Rigidbody Body(Vector3 position, int layer = 9, bool gravity = false)
    {
        var g = new GameObject("body") { layer = layer };
        g.transform.position = position;
        g.AddComponent<Collider>();
        var body = g.AddComponent<Rigidbody>();
        body.useGravity = gravity;
        return body;
    }

    protected int Count(string text) => Regex.Matches(log.ToString(), Regex.Escape(text)).Count;
}
