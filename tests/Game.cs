/*
 * Resets the engine, fixes ad outcomes and the random seed, and runs the start scene, then feeds
 * typed commands to Program.Command, capturing their console output and reading live objects by
 * name, tag or type. Tests run one at a time because the engine state, PlayerPrefs and the console
 * are all static.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does and passes it typed commands.
public static class Game
{
    // Returns what the start prints.
    public static string Start()
    {
        Engine.Reset();
        // Ads start ready and count as watched to the end; single tests change these to reach the
        // other outcomes.
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        // A fixed seed gives every test the same random draws.
        UnityEngine.Random.InitState(7);
        return Printed(Scenes.Start);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
    }

    // What the commands print.
    public static string Printed(params string[] commands) { return Printed(() => Do(commands)); }

    static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        action();
        Console.SetOut(console);
        return output.ToString();
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static string Text(string name) { return Find(name).GetComponent<Text>().text; }

    public static Image Image(string name) { return Find(name).GetComponent<Image>(); }

    public static T Get<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    public static GameObject Player() { return GameObject.FindWithTag("Player"); }
}
