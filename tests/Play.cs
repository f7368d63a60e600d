using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is shared, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test launches the start anew on first-run saved data and keeps what the stand-in prints
public abstract class Play
{
    protected readonly StringWriter seen = new StringWriter();

    protected Play()
    {
        Console.SetOut(seen);
        PlayerPrefs.DeleteAll();
        GameConstants.floorNo = 0;
        Program.Start();
    }

    protected static void Type(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Type(line);
        }
    }

    protected static T Find<T>() where T : MonoBehaviour
    {
        return Host.Behaviours.OfType<T>().First();
    }

    //The gameplay scene with that level, started from the main menu's Continue
    protected static void StartLevel(int level)
    {
        PlayerPrefs.SetInt(GameConstants.completedLevels, level - 1);
        Type("MainMenuManager.Continue");
    }

    protected static bool LevelShown(int level)
    {
        return Find<ObjectivesManager>().transform.GetChild(level).gameObject.activeSelf;
    }
}
