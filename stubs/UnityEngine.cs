// Stand-in for the Unity engine (UnityEngine): only the members that src/ calls, and the few that
// example/ needs to drive them. Nothing is drawn; objects, components, input and levels are plain data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        // Unity's order: z, then x, then y, each in degrees.
        public static Quaternion Euler(float x, float y, float z)
        {
            float h = MathF.PI / 360f;
            float cx = MathF.Cos(x * h), sx = MathF.Sin(x * h), cy = MathF.Cos(y * h), sy = MathF.Sin(y * h), cz = MathF.Cos(z * h), sz = MathF.Sin(z * h);
            return new Quaternion(sx * cy * cz + cx * sy * sz, cx * sy * cz - sx * cy * sz, cx * cy * sz - sx * sy * cz, cx * cy * cz + sx * sy * sz);
        }

        // The angles Euler takes back, each in [0, 360).
        public Vector3 eulerAngles
        {
            get
            {
                static float Degrees(float radians) => (radians * 180f / MathF.PI % 360f + 360f) % 360f;
                return new Vector3(Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f))),
                    Degrees(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
                    Degrees(MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
            }
        }
    }

    public record struct Color(float r, float g, float b, float a);

    public enum KeyCode { W, E, Escape }
    public enum TextureFormat { ARGB32 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class SerializeField : Attribute { }
    public class TextArea : Attribute { public TextArea(int minLines, int maxLines) { } }

    public class Object
    {
        public virtual string name { get; set; }
        protected internal bool destroyed;
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public override string ToString() => name;

        /// <summary>
        /// Takes only a GameObject here; Unity also accepts a component and keeps its object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        // Destroys a GameObject with its children.
        public static void Destroy(Object target)
        {
            // Destroys at once and only GameObjects; Unity defers destruction to the frame's end
            // and can destroy a single component.
            var go = (GameObject)target;
            foreach (var child in GameObject.All.Where(g => g.parent == go).ToList()) Destroy(child);
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            GameObject.All.Remove(go);
        }
    }

    public class GameObject : Object
    {
        // Every live object, active or not, in creation order.
        public static readonly List<GameObject> All = new List<GameObject>();
        public readonly List<Component> components = new List<Component>();
        public GameObject parent;
        public bool activeSelf;
        public bool kept;

        public GameObject(string name, GameObject parent = null, bool active = true)
        {
            this.name = name;
            this.parent = parent;
            activeSelf = active;
            AddComponent<Transform>();
            All.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);
        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        /// <summary>
        /// Sets the flag only; Unity also sends OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => All.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        // Calls the method on each component of an active object, private and inherited ones included.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            object[] args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (var c in components.ToList())
                for (var t = c.GetType(); t != null; t = t.BaseType)
                {
                    // Matches parameter types exactly: with a value only one-parameter methods of
                    // that type are found, with none only parameterless ones; Unity also calls a
                    // parameterless method when a value is sent.
                    var m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args.Select(a => a.GetType()).ToArray(), null);
                    if (m == null) continue;
                    m.Invoke(c, args);
                    received = true;
                    break;
                }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
    }

    public class MonoBehaviour : Component
    {
        static readonly Queue<IEnumerator> waiting = new Queue<IEnumerator>();
        static bool resuming;

        // A coroutine runs at once up to its first yield; what follows runs when the outermost
        // StartCoroutine is done, as a later frame would, one step at a time.
        public object StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) waiting.Enqueue(routine);
            if (resuming) return null;
            resuming = true;
            try
            {
                while (waiting.Count > 0)
                {
                    var next = waiting.Dequeue();
                    if (next.MoveNext()) waiting.Enqueue(next);
                }
            }
            finally { resuming = false; }
            // Returns null, where Unity returns a Coroutine.
            return null;
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class AnimatorControllerParameter { public string name; }

    public class Animator : Component
    {
        // The parameters a scene gives, with their bools.
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public AnimatorControllerParameter[] parameters => bools.Keys.Select(n => new AnimatorControllerParameter { name = n }).ToArray();

        public void SetBool(string name, bool value)
        {
            if (bools.ContainsKey(name)) bools[name] = value;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class AudioSource : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class Texture2D : Object
    {
        public byte[] data;
        /// <summary>
        /// Size and format are ignored.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { }
    }

    // The screen and the world share one plane and scale.
    public class Camera
    {
        public static Camera main = new Camera();
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static KeyCode? pressed;
        public static bool GetKeyDown(KeyCode key) => pressed == key;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.1 s per frame, where Unity measures each frame.
        /// </summary>
        public static float deltaTime = 0.1f;
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        public static int Range(int min, int max) => source.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Records what the game asks of the application; the host acts on it.
    public static class Application
    {
        public static int loadedLevel;
        public static int levelCount;
        public static string levelAsked;
        public static bool quitAsked;
        public static void LoadLevelAsync(string name) => levelAsked = name;
        public static void Quit() => quitAsked = true;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Resources
    {
        /// <summary>
        /// Searches only components of live objects; Unity's also returns assets.
        /// </summary>
        public static T[] FindObjectsOfTypeAll<T>() => GameObject.All.SelectMany(g => g.components).OfType<T>().ToArray();
    }
}
