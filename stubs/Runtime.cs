// Stand-in for the rest of the Unity engine that the game's scripts use: time, saved settings,
// logging, touch input, screen and camera, animator, 2D bodies and colliders (no physics runs),
// sprites, audio sources that print what they play, and the yield, inspector and execution order
// attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process. Unity keeps PlayerPrefs on disk between
        /// runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static string GetString(string key) => strings.TryGetValue(key, out string value) ? value : "";

        public static void SetString(string key, string value) => strings[key] = value;

        public static void DeleteAll()
        {
            ints.Clear();
            strings.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine(message);
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static float fingerX;
        static bool down;
        static bool pressed;
        static bool lifted;
        static Touch touch;

        public static int touchCount { get; private set; }

        /// <summary>
        /// The index is ignored and the one stored touch is returned. Unity throws for an index at
        /// or past touchCount.
        /// </summary>
        public static Touch GetTouch(int index) => touch;

        internal static void Press(float x)
        {
            pressed = !down;
            down = true;
            fingerX = x;
        }

        internal static void Lift()
        {
            lifted = down;
            down = false;
        }

        internal static void NextFrame()
        {
            touchCount = down || lifted ? 1 : 0;
            if (down)
            {
                touch = new Touch { position = new Vector2(fingerX, 0f), phase = pressed ? TouchPhase.Began : TouchPhase.Stationary };
            }
            else if (lifted)
            {
                touch = new Touch { position = touch.position, phase = TouchPhase.Ended };
            }
            pressed = false;
            lifted = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080, like the camera's aspect and orthographicSize below. Unity reports the
        /// real screen and camera values.
        /// </summary>
        public static int width => 1080;
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Only the quitting event is raised, and the process goes on. In a built player Unity also
        /// closes the application.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public float aspect => 9f / 16f;

        public float orthographicSize => 5f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => flags[name] = value;

        public bool GetBool(string name) => flags.TryGetValue(name, out bool value) && value;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        public float gravityScale { get; set; } = 1f;

        /// <summary>
        /// The force is added straight to velocity, with no mass or time step. Unity's default
        /// force mode applies it over the physics step, scaled by mass.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; }

        public GameObject gameObject => collider.gameObject;
    }

    public class Renderer : Component
    {
        internal bool seen;

        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public bool loop { get; set; }

        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        public void Play() => Console.WriteLine("audio: " + clip.name);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }

        public float progress { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultExecutionOrder : Attribute
    {
        public DefaultExecutionOrder(int order)
        {
            this.order = order;
        }

        public int order { get; }
    }
}
