/*
 * Gives each test class a fresh start and short helpers over Commands and the engine's finders.
 * The static constructor registers the scenes once. Each test's constructor then resets the shared
 * static state, and Dispose releases Commands. Tests run one at a time because Console, the saved
 * settings, the time scale and Random are shared statics that every test resets.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's scenes through the same commands as the start, with fresh saved settings,
/// a seeded Random and the printed output captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// The real console is kept so Dispose can restore it after each test.
    /// </summary>
    readonly TextWriter console = Console.Out;

    static GameTest()
    {
        Scenes.Register();
    }

    protected GameTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        UnityEngine.Random.InitState(11);
        Commands.quit = false;
    }

    public void Dispose()
    {
        Commands.Release();
        Console.SetOut(console);
    }

    protected string Printed => output.ToString();

    protected static void Load(string scene) => Commands.Load(scene);

    protected static void Wait(float seconds) => Commands.Wait(seconds);

    protected static void Frame() => Commands.Wait(Commands.FrameSeconds);

    protected static GameObject Active(string name) => Commands.Active<Transform>(name).gameObject;

    protected static string TextOf(string name) => Commands.Active<Text>(name).text;

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static int Count(string name)
    {
        // Only clones are counted: Count("coin") counts objects named "coin(Clone)", not one named
        // plain "coin".
        return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name + "(Clone)");
    }

    protected int Lines(string line)
    {
        return Printed.Split(Environment.NewLine).Count(l => l == line);
    }

    protected static T Call<T>(object target, string method)
    {
        // Runs a private instance method that takes no arguments and casts its result. A name that
        // is not found gives a null method, and the Invoke call then throws.
        return (T)target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
    }
}
