using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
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
        // Each player gets a new folder, set before PlayerPrefs.Reload, so nothing saved by an
        // earlier test is read back.
        Environment.SetEnvironmentVariable("DH_DATA_DIR", Path.Combine(Path.GetTempPath(), "dh-tests", Guid.NewGuid().ToString("N")));
        PlayerPrefs.Reload();
        ResetStatics();
        UnityEngine.Random.InitState(seed);
        Out = new StringWriter();
        Player.output = Out;
        Program.Setup();
    }

    // A restart of the program on the same saved data.
    public static void Restart()
    {
        // The folder, Random state and output writer are kept; only the saved data carries over.
        Player.Reset();
        PlayerPrefs.Reload();
        ResetStatics();
        Program.Setup();
    }

    // The game keeps its state in static fields: they go back to what a new program starts with.
    static Dictionary<FieldInfo, object> initial;

    static void ResetStatics()
    {
        // The snapshot is taken on the first call, before Program.Setup has run, so it holds the
        // values a new program starts with.
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            foreach (Type t in new Type[] { typeof(GameManager), typeof(DataController), typeof(UIGamePlayController) })
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) initial[f] = Copy(f.GetValue(null));
        }
        // The snapshot is copied again on every restore so a test that changes an array or list
        // never changes the snapshot.
        foreach (KeyValuePair<FieldInfo, object> pair in initial) pair.Key.SetValue(null, Copy(pair.Value));
    }

    static object Copy(object value)
    {
        Array array = value as Array;
        if (array != null)
        {
            Array copy = (Array)array.Clone();
            // Nested arrays are copied at every depth, so jagged tables such as InfoTalent get
            // fresh inner arrays.
            for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i)), i);
            return copy;
        }
        // Generic lists are copied one level deep through the constructor that takes a collection.
        // Their elements, and every other reference value, stay shared.
        if (value is IList && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
        return value;
    }

    public static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        // SceneManager.LoadScene finishes on the next frame; the second frame lets the loaded
        // scene run once.
        Player.Frame();
        Player.Frame();
    }

    public static void Click(string name, int n = 1)
    {
        // A missing button fails the test. Player.Click is called directly where a refusal is
        // expected.
        Assert.True(Player.Click(name, n), "no button " + name);
        Player.Frame();
    }

    public static void Wait(float seconds) { Player.Wait(seconds); }

    public static string Screen()
    {
        // Clearing drops everything written to Out so far, so tests that look for log lines read
        // Out before calling Screen.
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
