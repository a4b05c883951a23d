using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads a scene, runs frames and passes on the player's finger, clicks, slider
/// moves and contacts, as typed on standard input.
/// </summary>
public static class Commands
{
    public const float FrameSeconds = 1f / 60f;

    public static bool quit;

    static Commands()
    {
        Application.quitting += () => quit = true;
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frame(0f);
        Host.Frame(0f);
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameSeconds) && !quit; i++)
        {
            Host.Frame(FrameSeconds);
        }
    }

    public static void Touch(float x)
    {
        Host.SetFinger(x);
    }

    public static void Release()
    {
        Host.LiftFinger();
    }

    public static void Click(string name)
    {
        Host.Click(Active<Button>(name));
    }

    public static void Slide(string name, float value)
    {
        Active<Slider>(name).value = value;
    }

    public static void Hit(string a, string b)
    {
        Host.Touch(Active<Transform>(a).gameObject, Active<Transform>(b).gameObject);
    }

    /// <summary>
    /// The first active object of that name, or a copy of it ("NAME(Clone)").
    /// </summary>
    public static T Active<T>(string name) where T : Component
    {
        T found = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name || c.name == name + "(Clone)");
        return found ?? throw new ArgumentException("no active " + typeof(T).Name + " named " + name);
    }

    public static void Show()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, time {Time.time:F2}, timeScale {Time.timeScale}");
        foreach (Transform transform in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            GameObject gameObject = transform.gameObject;
            Text text = gameObject.GetComponent<Text>();
            Image image = gameObject.GetComponent<Image>();
            Button button = gameObject.GetComponent<Button>();
            Slider slider = gameObject.GetComponent<Slider>();
            if (text != null)
            {
                Console.WriteLine($"  text {gameObject.name}: \"{text.text}\"{(text.enabled ? "" : " (disabled)")}");
            }
            if (image != null)
            {
                Console.WriteLine($"  image {gameObject.name}: sprite {image.sprite?.name ?? "none"}, fill {image.fillAmount:F2}, {image.color}{(image.enabled ? "" : " (disabled)")}");
            }
            if (button != null)
            {
                Console.WriteLine($"  button {gameObject.name}: {(button.interactable ? "interactable" : "locked")}");
            }
            if (slider != null)
            {
                Console.WriteLine($"  slider {gameObject.name}: {slider.value:F2}");
            }
            if (text == null && image == null && button == null && slider == null)
            {
                Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();
                string velocity = body != null && body.velocity.magnitude > 0f ? $" velocity {body.velocity}" : "";
                Console.WriteLine($"  {gameObject.name} {transform.position}{velocity}");
            }
        }
    }

    /// <summary>
    /// Runs one command line; returns false once the game should end.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "wait":
                    Wait(Number(words[1]));
                    break;
                case "touch":
                    Touch(Number(words[1]));
                    break;
                case "release":
                    Release();
                    break;
                case "click":
                    Click(words[1]);
                    break;
                case "slide":
                    Slide(words[1], Number(words[2]));
                    break;
                case "hit":
                    Hit(words[1], words[2]);
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    quit = true;
                    break;
                default:
                    Console.WriteLine("commands: wait S, touch X, release, click NAME, slide NAME V, hit A B, show, quit");
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine("error: " + e.Message);
        }
        return !quit;
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
