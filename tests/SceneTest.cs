using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene on fresh PlayerPrefs and plays input on it as the example does.
/// </summary>
public abstract class SceneTest
{
    protected Scene scene;
    protected StringWriter output;

    protected void Launch(int solvedLevels = 0, int tipCount = 0)
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "tile-puzzle-tests-" + Environment.ProcessId, "PlayerPrefs.json");
        PlayerPrefs.DeleteAll();
        for (int i = 1; i <= solvedLevels; i++)
        {
            PlayerPrefs.SetInt("level_" + i, 1);
        }
        PlayerPrefs.SetInt(ConstKey.TIP_COUNT, tipCount);
        output = new StringWriter();
        Console.SetOut(output);
        Relaunch();
    }

    /// <summary>Starts the game again on the PlayerPrefs that are kept.</summary>
    protected void Relaunch()
    {
        PlayerLoop.Clear();
        scene = Scene.Build();
        PlayerLoop.Run(1f);
    }

    protected void Click(string name)
    {
        Assert.True(scene.Click(name), name + " is not on the screen");
        PlayerLoop.Run(1f);
    }

    protected void Key(KeyCode key)
    {
        PlayerLoop.Press(key);
        PlayerLoop.Run(1f);
    }

    protected void StartLevel(int id)
    {
        Click("PlayBtn");
        Click("Level" + id);
    }

    /// <summary>Drags each top tile to the free bottom slot that wants it.</summary>
    protected void Solve()
    {
        ItemData level = scene.gamePlay.curLevelData;
        foreach (ItemTopData top in level.topData)
        {
            ItemBottomData bottom = level.bottomData.First(b => b.imageId == top.imageId && !b.hint);
            Assert.True(scene.Drag(top.backName, bottom.backName));
            PlayerLoop.RunFrame();
        }
        PlayerLoop.Run(2f);
    }

    protected bool Shows(string line)
    {
        return scene.Show().Split(Environment.NewLine).Contains(line);
    }

    protected int Pref(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }
}
