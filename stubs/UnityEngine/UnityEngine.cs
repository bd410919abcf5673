// A stand-in of the Unity engine: only the members that the scripts and the start call, doing what Unity does
// with them, with no editor, rendering or audio. Engine.Frame runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class Space : Attribute { }

    public class Header : Attribute
    {
        public Header(string header) { }
    }

    public class CreateAssetMenu : Attribute
    {
        public string fileName;
        public string menuName;
    }

    public class Object
    {
        public string name;

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject o in Engine.objects)
                if (o.activeInHierarchy)
                    foreach (Component c in o.components)
                        if (c is T)
                            found.Add(c as T);
            return found.ToArray();
        }
    }

    public class ScriptableObject : Object { }
    public class Sprite : Object { }

    public class GameObject : Object
    {
        public string tag;
        internal readonly List<Component> components = new List<Component>();
        internal bool awake;
        private bool _active = true;

        public Transform transform { get; private set; }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            // Unity runs Awake and OnEnable as soon as a script is added to an active object; this
            // stub wakes objects only at scene load, or when SetActive turns on one that has not
            // yet woken.
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T));
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T)
                    return c as T;
            return null;
        }

        public void SetActive(bool value)
        {
            if (_active == value)
                return;

            // Only this object's scripts get OnEnable or OnDisable here; Unity also sends them to
            // the scripts of active children.
            _active = value;
            if (awake)
                Send(value ? "OnEnable" : "OnDisable");
            else if (value)
                Wake();
        }

        internal void Wake()
        {
            awake = true;
            // Start is never sent here; Unity calls it before a script's first Update.
            Send("Awake");
            if (_active)
                Send("OnEnable");
        }

        // Sends a message by name to the enabled MonoBehaviours of this object, private methods included.
        internal void Send(string message, params object[] args)
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour behaviour = c as MonoBehaviour;
                // Disabled scripts get no message at all, Awake included; Unity calls Awake even
                // on a disabled script of an active object.
                if (behaviour == null || !behaviour.enabled)
                    continue;

                MethodInfo method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                    method.Invoke(c, args);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            T found = GetComponent<T>();
            // Inactive children are searched too; Unity's GetComponentInChildren skips inactive
            // objects by default.
            foreach (Transform child in transform.children)
                if (found == null)
                    found = child.GetComponentInChildren<T>();
            return found;
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public void SetParent(Transform parent)
        {
            // The transform is not removed from an earlier parent's children, and a null parent
            // throws; Unity detaches the transform on null.
            this.parent = parent;
            parent.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (coroutine.Step())
                Engine.coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.RemoveAll(c => c.owner == this);
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> _routines = new Stack<IEnumerator>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            _routines.Push(routine);
        }

        // Runs up to the next 'yield return null', through nested routines; false once the routine has ended.
        internal bool Step()
        {
            while (_routines.Count > 0)
            {
                IEnumerator routine = _routines.Peek();
                if (!routine.MoveNext())
                    _routines.Pop();
                else if (routine.Current is IEnumerator)
                    _routines.Push((IEnumerator)routine.Current);
                else
                    return true;
            }
            return false;
        }
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int pendingScene = -1;

        // One frame: Update, then physics and triggers, then coroutines, then a pending scene load.
        public static void Frame()
        {
            // Update runs before bodies move and triggers fire; Unity steps physics and sends
            // trigger messages before Update.
            foreach (GameObject o in objects.ToArray())
                if (o.activeInHierarchy)
                    o.Send("Update");

            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.transform.position.x += body.velocity.x * Time.deltaTime;
                body.transform.position.y += body.velocity.y * Time.deltaTime;
            }

            // Triggers fire with no Rigidbody2D present; Unity needs one on at least one of the
            // two colliders.
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            foreach (Collider2D a in colliders)
                foreach (Collider2D b in colliders)
                {
                    float dx = a.transform.position.x - b.transform.position.x;
                    float dy = a.transform.position.y - b.transform.position.y;
                    float reach = a.radius + b.radius;
                    bool touching = a != b && (a.isTrigger || b.isTrigger) && dx * dx + dy * dy < reach * reach;
                    if (touching == a.touching.Contains(b))
                        continue;

                    if (touching)
                        a.touching.Add(b);
                    else
                        a.touching.Remove(b);
                    a.gameObject.Send(touching ? "OnTriggerEnter2D" : "OnTriggerExit2D", b);
                }

            foreach (Coroutine c in coroutines.ToArray())
                if (coroutines.Contains(c) && (!c.owner.gameObject.activeInHierarchy || !c.Step()))
                    coroutines.Remove(c);

            int scene = pendingScene;
            pendingScene = -1;
            if (scene >= 0)
                SceneManagement.SceneManager.LoadScene(scene);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
        internal readonly List<Collider2D> touching = new List<Collider2D>();
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            _bools.TryGetValue(name, out value);
            return value;
        }
    }

    public enum KeyCode { A, D, S, W }

    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Mathf
    {
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (Math.Abs(target - current) <= maxDelta)
                return target;
            return current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        public static int Range(int min, int max)
        {
            return _random.Next(min, max);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator *(Vector2 v, float d) { return new Vector2(v.x * d, v.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3 { x = v.x, y = v.y }; }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = new Vector3 { x = target.x - current.x, y = target.y - current.y, z = target.z - current.z };
            float distance = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            if (distance <= maxDistanceDelta)
                return target;

            float t = maxDistanceDelta / distance;
            return new Vector3 { x = current.x + d.x * t, y = current.y + d.y * t, z = current.z + d.z * t };
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the life of the process; Unity's PlayerPrefs persist
        /// between runs.
        /// </summary>
        private static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return _ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _ints[key] = value;
        }

        public static void DeleteAll()
        {
            _ints.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The build settings' scene list: builders that make each scene's objects, as a scene file would.
        public static readonly List<Action> buildSettings = new List<Action>();
        private static Scene _active;

        public static Scene GetActiveScene()
        {
            return _active;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject o in Engine.objects)
                if (o.awake)
                    o.Send("OnDestroy");
            Engine.objects.Clear();
            Engine.coroutines.Clear();

            _active.buildIndex = sceneBuildIndex;
            // The scene is built and woken inside this call; Unity's LoadScene finishes loading on
            // the next frame.
            buildSettings[sceneBuildIndex]();
            foreach (GameObject o in Engine.objects.ToArray())
                if (!o.awake && o.activeInHierarchy)
                    o.Wake();
        }

        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }
    }
}
