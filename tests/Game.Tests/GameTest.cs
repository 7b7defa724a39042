using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the host as a player does, with a new device store for each test; Restart starts the
/// program again on the same store.
/// </summary>
public abstract class GameTest : IDisposable
{
    static string store = Path.Combine(Path.GetTempPath(), "game-tests", "PlayerPrefs.json");
    static Assembly[] assemblies = { typeof(UserData).Assembly, typeof(GameObject).Assembly, typeof(Host).Assembly };
    static Dictionary<FieldInfo, object> initial;
    protected StringWriter log;

    protected GameTest()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(store));
        File.Delete(store);
        Restart();
    }

    /// <summary>
    /// Starts the program again: every static of the game, the stand-ins and the host goes back to
    /// its first value (collections and own objects new, arrays copied).
    /// </summary>
    protected void Restart()
    {
        if (initial == null)
            initial = assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.IsGenericTypeDefinition && !t.Name.Contains('<'))
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        foreach (var pair in initial)
        {
            object value = pair.Value;
            if (value is Array)
                value = ((Array)value).Clone();
            else if (value is IEnumerable && !(value is string) || value != null && assemblies.Contains(value.GetType().Assembly) && value.GetType().GetConstructor(Type.EmptyTypes) != null)
                value = Activator.CreateInstance(value.GetType());
            pair.Key.SetValue(null, value);
        }
        PlayerPrefs.path = store;
        Console.SetOut(log = new StringWriter());
        Host.Start();
    }

    /// <summary>Runs the commands and answers what the game printed meanwhile.</summary>
    protected string Do(params string[] commands)
    {
        int from = log.ToString().Length;
        foreach (var command in commands) Host.Do(command);
        return log.ToString().Substring(from);
    }

    protected static string Text(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Text>().Last(t => t.name == name).text;
    }

    protected static bool Shown(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Any(t => t.name == name || t.name == name + "(Clone)");
    }

    protected static UserData Data { get { return UserData.Instance; } }

    public void Dispose()
    {
        Assert.DoesNotContain("error: ", log.ToString());
    }
}
