// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour, with only the members that the game's scripts, the example and the
// tests call. The life cycle behind them is in Host.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return !(obj is null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
            {
                return !a && !b;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object obj && this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal Object CloneObject()
        {
            return (Object)MemberwiseClone();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // A component passed as original fails this cast and throws. Unity's Instantiate also
            // accepts a component: it clones the component's whole object and returns the matching
            // copy.
            GameObject gameObject = (GameObject)(Object)original;
            return (T)(Object)Host.Copy(gameObject, gameObject.transform.position, gameObject.transform.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Host.Copy((GameObject)(Object)original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Host.Destroy(gameObject);
            }
            else if (obj is Component component)
            {
                // The component is removed at once here, whereas Unity delays the actual
                // destruction until after the current Update loop.
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.Find<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.Find<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            transform.owner = this;
            components.Add(transform);
            Host.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeSelf { get; internal set; }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                Host.Activate(this);
            }
            else if (wasActive && !activeInHierarchy)
            {
                Host.StopCoroutines(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.owner = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
            {
                Host.Awaken(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Any tag is accepted, and one that matches nothing gives null. Unity throws instead
            // for a tag that is not defined.
            return Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        internal virtual void ResetCopy()
        {
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get; private set; }

        public Transform root => parent is null ? this : parent.root;

        public Vector3 position
        {
            // Position is the parent's position plus the local offset, ignoring the parent's
            // rotation and scale. Unity's Transform applies both.
            get { return parent is null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent is null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Translate(Vector3 translation)
        {
            float radians = rotation.eulerAngles.z * Mathf.Deg2Rad;
            float x = translation.x * Mathf.Cos(radians) - translation.y * Mathf.Sin(radians);
            float y = translation.x * Mathf.Sin(radians) + translation.y * Mathf.Cos(radians);
            localPosition += new Vector3(x, y, translation.z);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // Only the z angle is added here. Unity's Rotate turns by all three angles, in local
            // space by default.
            rotation = Quaternion.Euler(new Vector3(0f, 0f, rotation.eulerAngles.z + zAngle));
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            Host.Step(this, coroutine);
            return coroutine;
        }

        internal override void ResetCopy()
        {
            awoken = false;
            started = false;
            coroutines = new List<Coroutine>();
        }
    }

    public sealed class Coroutine
    {
        internal readonly IEnumerator routine;
        internal float resumeAt;
        internal int yieldFrame;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }
    }
}
