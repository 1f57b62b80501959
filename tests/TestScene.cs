using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the main scene as the player does, on a fresh copy of every static.</summary>
static class TestScene
{
    static string prefsFile;
    static Dictionary<FieldInfo, object> firstValues;

    /// <summary>The first value of each static field of the game (a type initializer runs only
    /// once); collections and arrays are made anew from it at each start.</summary>
    static Dictionary<FieldInfo, object> FirstValues
    {
        get
        {
            return firstValues = firstValues ?? typeof(MainScene).Assembly.GetTypes()
                .Where(t => !t.IsGenericTypeDefinition && !t.Name.Contains('<'))
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly && !(f.GetValue(null) is System.Random))
                .ToDictionary(f => f, f => f.GetValue(null));
        }
    }

    /// <summary>fresh: a new PlayerPrefs file; else the last test's file is read again (a restart).</summary>
    public static void Start(string culture = "en-US", bool fresh = true, string store = null)
    {
        foreach (KeyValuePair<FieldInfo, object> field in FirstValues)
        {
            object value = field.Value;
            if (value is Array array)
            {
                value = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
            }
            else if (value is IEnumerable && !(value is string))
            {
                value = Activator.CreateInstance(value.GetType());
            }
            field.Key.SetValue(null, value);
        }
        if (fresh)
        {
            prefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        }
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Environment.SetEnvironmentVariable("PARSE_STORE_FILE", store);
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        MainScene.Build();
        Host.RunFrame(0.02);
    }

    public static string PrefsText()
    {
        return File.ReadAllText(prefsFile);
    }

    public static void Wait(double seconds)
    {
        for (double waited = 0; waited < seconds - 0.01; waited += 0.02)
        {
            Host.RunFrame(0.02);
        }
    }

    public static T Get<T>(string name) where T : class
    {
        return Host.Find(name).GetComponentInChildren<T>();
    }

    public static void Open(string name)
    {
        Host.Find(name).SetActive(true);
    }

    public static bool IsOpen(string name)
    {
        return Host.Find(name).activeSelf;
    }

    public static EM_GameManager GameManager
    {
        get { return Get<EM_GameManager>("EM_GameManager"); }
    }

    /// <summary>The system text popup's text while it is shown, else null.</summary>
    public static string PopUp
    {
        get { return IsOpen("SystemTextPopUp") ? Get<EM_SystemTextPopUp>("SystemTextPopUp").systemPopText.text : null; }
    }

    /// <summary>A store file for the game server with the given rows, e.g. {"GameBoard": [...]}.</summary>
    public static string Store(string json)
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        File.WriteAllText(file, json);
        return file;
    }
}
