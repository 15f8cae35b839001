using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game afresh for a test: a new player, PlayerPrefs in a new folder, a seeded Random, captured output.
public static class Game
{
    public static StringWriter Out;

    public static void NewPlayer(int seed = 1)
    {
        Player.Reset();
        Environment.SetEnvironmentVariable("DH_DATA_DIR", Path.Combine(Path.GetTempPath(), "dh-tests", Guid.NewGuid().ToString("N")));
        PlayerPrefs.Reload();
        foreach (Type t in new Type[] { typeof(GameManager), typeof(DataController), typeof(AudioController) })
            if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
        UnityEngine.Random.InitState(seed);
        Out = new StringWriter();
        Player.output = Out;
        Program.Setup();
    }

    // A restart of the program on the same saved data.
    public static void Restart()
    {
        Player.Reset();
        PlayerPrefs.Reload();
        foreach (Type t in new Type[] { typeof(GameManager), typeof(DataController) })
            if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
        Program.Setup();
    }

    public static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        Player.Frame();
        Player.Frame();
    }

    public static void Click(string name, int n = 1)
    {
        Assert.True(Player.Click(name, n), "no button " + name);
        Player.Frame();
    }

    public static void Wait(float seconds) { Player.Wait(seconds); }

    public static string Screen()
    {
        Out.GetStringBuilder().Clear();
        Player.Show();
        return Out.ToString();
    }

    public static T Find<T>() where T : Component
    {
        foreach (GameObject go in Player.Objects()) { T c = go.GetComponent<T>(); if (c != null) return c; }
        return null;
    }

    public static void NoErrors() { Assert.Equal("", string.Join("\n", Player.errors)); }
}
