// The host's part of the game on the stand-in for the Unity engine: builds the scenes (Scenes.cs),
// launches the game and runs the commands typed on standard input, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static readonly string[] keys = { "space", "z", "x", "escape" };

    public static void Main()
    {
        Scenes.Register();
        Host.Launch(typeof(gamemaster).Assembly, "Opening",
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "runner", "PlayerPrefs.txt"));
        for (string line; (line = Console.ReadLine()) != null;) Command(line);
    }

    /// <summary>Echoes a command, then runs it.</summary>
    public static void Command(string line)
    {
        Host.Out.WriteLine("> " + line);
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number = 0;
        bool numbered = words.Length > 1 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        if (words.Length == 2 && words[0] == "wait" && numbered) Host.Run(number);
        else if (words.Length == 2 && words[0] == "press" && keys.Contains(words[1])) Host.Press(words[1]);
        else if (words.Length == 2 && words[0] == "release" && keys.Contains(words[1])) Host.Release(words[1]);
        else if (words.Length == 3 && words[0] == "click" && Click(words[1], words[2])) { }
        else if (words.Length == 3 && words[0] == "slide" && numbered && GameObject.Find(words[1])?.GetComponent<Slider>() is Slider slider) slider.value = number;
        else Host.Out.WriteLine("commands: wait SECONDS | press KEY | release KEY (KEY: space, z, x, escape) | click OBJECT METHOD | slide OBJECT VALUE"
            + " (OBJECT: an active object)");
    }

    /// <summary>A UI button: calls that public method of a script on that active object.</summary>
    static bool Click(string name, string method)
    {
        foreach (var script in GameObject.Find(name)?.GetComponents<MonoBehaviour>() ?? new MonoBehaviour[0])
            if (script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes) is MethodInfo m)
            {
                m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
                return true;
            }
        return false;
    }
}
