using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one shared world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as the host does, on a fresh data folder, and reads the results back.
/// </summary>
public static class Game
{
    /// <summary>A fresh save: the opening already seen and, unless asked, the tutorial done.</summary>
    public static void Start(bool tutorialDone = true, Action save = null, int seed = 1)
    {
        string folder = Path.Combine(Path.GetTempPath(), "dungeon-tests", Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = folder;
        PlayerPrefs.DeleteAll();
        ClearMemory();
        UserData.FirstOpenApp = 1;
        UserData.Tutorial = tutorialDone ? 1 : 0;
        save?.Invoke();
        UnityEngine.Random.InitState(seed);
        Host.Start(folder);
    }

    /// <summary>Forgets what a run of the program holds in memory only (UserData's copies of the
    /// save, the sign-in and its scores), as a new start of the program would.</summary>
    public static void ClearMemory()
    {
        foreach (FieldInfo f in typeof(UserData).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            if (!f.IsLiteral && f.FieldType == typeof(int)) f.SetValue(null, 0);
        UserData.KilledEnemy = new int[35];
        UserData.ReceipeData = new System.Collections.Generic.List<RecipeData>();
        Social.Reset();
        IAP.AnswerPaidForTests = false;
        TwitterCombo.FailPostsForTests = false;
        TwitterCombo.UserName = null;
    }

    /// <summary>Starts and enters the dungeon from the title.</summary>
    public static void Enter(bool tutorialDone = true, Action save = null, int seed = 1)
    {
        Start(tutorialDone, save, seed);
        Assert.True(Host.Tap("Title", "GoToGamePlay"));
        Host.Wait(3);
        Assert.Equal("GamePlay", Engine.SceneName);
    }

    public static T One<T>() where T : Component
    {
        return Engine.FindAll<T>().First(c => c.gameObject.activeInHierarchy);
    }

    /// <summary>No script threw (the engine logs throws as Unity does; a test must not have any).</summary>
    public static void NoErrors()
    {
        Assert.Empty(Engine.Errors.Select(e => e.ToString()));
    }
}
