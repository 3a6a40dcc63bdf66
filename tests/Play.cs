using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes through its command method, as a player would.</summary>
public abstract class Play
{
    /// <summary>Clears the saved settings, sets the given ones and loads the scene with time running.</summary>
    protected static void Load(string scene, params (string key, int value)[] prefs)
    {
        Host.Setup();
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Advertisement.ready = true;
        Time.timeScale = 1;
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    /// <summary>What the commands write, as the screen and the ad service show it.</summary>
    protected static string Output(params string[] lines)
    {
        TextWriter console = System.Console.Out;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        try { Run(lines); }
        finally { System.Console.SetOut(console); }
        return output.ToString();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static string Label(string name) => Get<Text>(name).text;
    protected static string Paint(string car) => Find(car).GetComponentInChildren<Renderer>().material.name;
}
