// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only
// the members that the game's scripts, the example and the tests use. It keeps the open scene's
// objects, runs frames, loads scenes by build index and keeps PlayerPrefs in a file; it draws
// nothing and plays no sound, and prints one line for what cannot happen here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Not Unity's: the loop that Unity itself runs. The example and the tests register scenes,
    /// press keys and run frames through it.
    /// </summary>
    public static class Engine
    {
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static readonly List<Transform> Roots = new List<Transform>();
        public static int Scene { get; private set; } = -1;
        internal static int? pendingScene;
        internal static float now;
        internal static readonly List<(MonoBehaviour who, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static KeyCode? down, up;
        static KeyCode? pressed;

        /// <summary>The key goes down in the next frame and up in the one after.</summary>
        public static void Press(KeyCode key) => pressed = key;

        /// <summary>
        /// One frame of that many seconds: Start and Update of the active enabled behaviours, then
        /// the click (a UI event), the Invoke calls that are due and a scene load that was asked for.
        /// </summary>
        public static void Frame(float seconds, Action click = null)
        {
            (up, down, pressed) = (down, pressed, null);
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            foreach (var behaviour in All().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy)
                    continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                behaviour.Call("Update");
            }
            click?.Invoke();
            foreach (var due in invokes.Where(i => i.due <= now).ToList())
            {
                invokes.Remove(due);
                if (due.who)
                    due.who.Call(due.method);
            }
            Load();
        }

        /// <summary>Builds the scene that LoadScene asked for, in place of the open one.</summary>
        public static void Load()
        {
            if (pendingScene is not int index)
                return;
            pendingScene = null;
            foreach (var root in Roots.ToList())
                root.gameObject.Destroy();
            invokes.Clear();
            Scene = index;
            Scenes[index]();
        }

        /// <summary>The active objects of the open scene.</summary>
        internal static IEnumerable<GameObject> All() => Roots.ToList().SelectMany(r => r.gameObject.Tree()).Where(g => g.activeInHierarchy);
    }

    public class Object
    {
        public virtual string name { get; set; }
        internal virtual bool Alive => true;

        /// <summary>A destroyed or missing object tests false.</summary>
        public static implicit operator bool(Object o) => o is not null && o.Alive;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = ((GameObject)original).Clone();
            clone.name += "(Clone)";
            clone.transform.position = position;
            return clone;
        }

        public static void DestroyObject(Object obj) => (obj as GameObject)?.Destroy();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.All().SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool destroyed;

        /// <summary>inScene false makes a prefab: no scene holds it, Instantiate clones it into one.</summary>
        public GameObject(string name, bool inScene = true)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (inScene)
                Engine.Roots.Add(transform);
        }

        public GameObject gameObject => this;
        internal override bool Alive => !destroyed;
        public bool activeInHierarchy => activeSelf && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
                (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public static GameObject Find(string name) => Engine.All().FirstOrDefault(g => g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.All().Where(g => g.tag == tag).ToArray();

        /// <summary>This object and all below it.</summary>
        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

        internal GameObject Clone()
        {
            var clone = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            clone.transform.position = transform.position;
            clone.transform.localScale = transform.localScale;
            foreach (Transform child in transform.children)
                child.gameObject.Clone().transform.SetParent(clone.transform);
            foreach (Component component in components)
                clone.Attach(component.Copy());
            return clone;
        }

        internal void Destroy()
        {
            (transform.parentTransform?.children ?? Engine.Roots).Remove(transform);
            foreach (GameObject g in Tree())
                g.destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Alive => gameObject.Alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public Component[] GetComponentsInChildren(Type type) => gameObject.Tree().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();

        /// <summary>A copy with the same field values, for a clone to hold.</summary>
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform parent)
        {
            (parentTransform?.children ?? Engine.Roots).Remove(this);
            (parent?.children ?? Engine.Roots).Add(this);
            parentTransform = parent;
        }

        public Transform GetChild(int index) => children[index];

        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

        public void DetachChildren()
        {
            foreach (Transform child in children.ToList())
                child.SetParent(null);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Calls the method, public or private, after that many seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));

        /// <summary>Calls a message such as Start or Update when the script has it; what it throws is printed, as Unity logs it.</summary>
        internal void Call(string method)
        {
            try
            {
                GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Console.WriteLine(GetType().Name + "." + method + ": " + e.Message);
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is left out.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.down == key;
        public static bool GetKeyUp(KeyCode key) => Engine.up == key;
    }

    /// <summary>Values by key; Save writes them to PlayerPrefs.txt in the current folder, which the next start reads.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static readonly Dictionary<string, string> values = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static void SetInt(string key, int value) => values[key] = "i" + value;
        public static void SetFloat(string key, float value) => values[key] = "f" + value.ToString(CultureInfo.InvariantCulture);
        public static void SetString(string key, string value) => values[key] = "s" + value;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, 'f') is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
        public static void Save() => File.WriteAllLines(FileName, values.Select(p => p.Key + "\t" + p.Value));

        /// <summary>The stored text of a value of that type, or null.</summary>
        static string Get(string key, char type) => values.TryGetValue(key, out string v) && v[0] == type ? v.Substring(1) : null;
    }

    public static class Application
    {
        public static void Quit() => Console.WriteLine("Application.Quit: the app would close here");
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Silent: it only holds its settings.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool mute, loop;

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}
