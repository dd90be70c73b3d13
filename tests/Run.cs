using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the game: the game's static fields as a fresh process has them, and a
/// PlayerPrefs file of its own.
/// </summary>
public abstract class Run : IDisposable
{
    private static readonly List<(FieldInfo field, object value)> initial = typeof(SaveData).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t =>
        {
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly);
        })
        .Select(f => (f, f.GetValue(null))).ToList();

    protected readonly string prefs = Path.GetTempFileName();

    protected Run()
    {
        NextRun();
    }

    /// <summary>Starts the game's statics anew and reads the PlayerPrefs file afresh.</summary>
    protected void NextRun()
    {
        initial.ForEach(f => f.field.SetValue(null, f.value));
        Host.PrefsFile = prefs;
    }

    public void Dispose() => File.Delete(prefs);

    /// <summary>Boots a scene the way the example does.</summary>
    protected static void Start(string scene) => Example.Start(scene);

    /// <summary>From the title screen, File 1 (with these keys saved in it first) into its area.</summary>
    protected static void InGame(params (string key, int value)[] saved)
    {
        Start("TitleScreen");
        Type("");
        foreach ((string key, int value) in saved)
        {
            PlayerPrefs.SetInt("0" + key, value);
        }
        Type("Jump", "", "Jump", "", "");
    }

    /// <summary>Fire2 at the guide, then Fire2 again to close what it said.</summary>
    protected static int TalkToGuide()
    {
        Teleport(0, 10);
        Type("Fire2", "");
        int said = MesgBox.getInstance().currentMessageID;
        Type("Fire2", "");
        return said;
    }

    protected static void Teleport(float x, float z) => Find("Player").transform.position = new Vector3(x, 0, z);

    /// <summary>Typed lines, as the example reads them.</summary>
    protected static void Type(params string[] lines) => lines.ToList().ForEach(Example.Type);

    protected static GameObject Find(string name) => Example.Find(name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    /// <summary>Highlighted as the menus draw it: full alpha, scale 2.</summary>
    protected static bool Lit(string name) => Get<UnityEngine.UI.Image>(name).color.a == 1 && Find(name).transform.localScale.x == 2;

    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
