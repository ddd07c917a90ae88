// Runs the scenes that the example builds, on the stand-in engine, with the example's typed commands,
// and keeps what the game printed.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly string prefs = Path.GetTempFileName();

    protected void Launch(string scene = "Stage1")
    {
        Scenes.Register();
        Host.Out = log;
        Host.Launch(typeof(gamemaster).Assembly, scene, prefs);
    }

    protected static void Do(params string[] commands) => Array.ForEach(commands, Program.Command);
    protected static void Tap(string key) => Do("press " + key, "release " + key);
    protected string Printed => log.ToString();
    protected static gamemaster Master => gamemaster.instance;
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>Puts trap prefab i on the track, as Insta does.</summary>
    protected static GameObject Spawn(int i, float x, float y) => UnityEngine.Object.Instantiate(Master.Trap[i], new Vector3(x, y, 0), Quaternion.identity);

    /// <summary>Starts a run and puts the player out of the traps' way.</summary>
    protected static void StartUntouchable()
    {
        Find("Chara").GetComponent<BoxCollider2D>().enabled = false;
        Tap("space");
    }

    /// <summary>A low box reaches the resting player 0.15 s later: game over.</summary>
    protected static void Hit()
    {
        Spawn(0, 300, -360);
        Do("wait 0.2");
    }

    public void Dispose() => File.Delete(prefs);
}
