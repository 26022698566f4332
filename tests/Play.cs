// Plays the game through the scene the example builds, as a person typing commands would, and
// keeps what it printed.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly CommandDriver driver = new CommandDriver();

    // A first launch: nothing saved yet.
    public Play()
    {
        Console.SetOut(output);
        Engine.Unload();
        PlayerPrefs.DeleteAll();
        driver.Launch();
    }

    public static GameController Game { get { return GameController.instance; } }

    public Play Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            driver.Execute(command);
        }
        return this;
    }

    // What was printed since the last call.
    public string Take()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    public string Show(string name = null)
    {
        Take();
        Do(name == null ? "show" : "show " + name);
        return Take();
    }

    // From the title, past the first game's tutorial, to the bits' launch.
    public Play StartFirstGame()
    {
        return Do("tap Start", "tap TutorialClose", "wait 3.2");
    }

    // Breaks every bad bit on the border, then waits for the next round's launch.
    public Play ClearRound()
    {
        while (Hittable("BadBit(Clone)"))
        {
            Do("hit BadBit(Clone) BorderTop");
        }
        return Do("wait 5.2");
    }

    public Play ClearLevel()
    {
        for (int round = 0; round < 6; round++)
        {
            ClearRound();
        }
        return this;
    }

    public Play LoseLife()
    {
        return Do("hit GoodBit BorderTop", "wait 1.6");
    }

    public static bool Hittable(string name)
    {
        return CommandDriver.EnabledCollider(name) != null;
    }

    public static T Get<T>(string name)
    {
        return CommandDriver.Named(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<TextMesh>(name).text;
    }

    public static bool Active(string name)
    {
        return CommandDriver.Named(name) != null;
    }

    // Active and within the camera's view.
    public static bool Visible(string name)
    {
        GameObject go = CommandDriver.Named(name);
        return go != null && CommandDriver.InView(Camera.main.WorldToScreenPoint(go.transform.position));
    }

    public static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
