using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene on the engine stand-in; the game's static state is reset here by
/// plain field access, and what the game prints is kept in log.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(log);
        LvInfo.lvTitle.Clear();
        PlayerPrefs.UseFile(null);
        PlayerPrefs.DeleteAll();
        MainCtrl.nowFood = null;
        MainCtrl.failADCount = 0;
    }

    /// <summary>The main scene after its first frame.</summary>
    protected static MainCtrl Play()
    {
        MainCtrl main = MainScene.Build();
        Host.Frame();
        return main;
    }
}
