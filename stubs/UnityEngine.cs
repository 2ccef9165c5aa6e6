// Stand-in for the Unity engine: only the members these scripts call, in Unity's meaning, and
// Host, the part of the player that builds scenes and steps frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace DG.Tweening { }
namespace UnityEngine.UI { }

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; } = "";

        /// <summary>Clones the hierarchy, points references inside it at the clones, then Awake.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            Host.building = true;
            var clone = Copy(original, map);
            Host.building = false;
            foreach (var component in map.Values.OfType<Component>())
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(Host.Members | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(component);
                        if (value is Object o && map.TryGetValue(o, out var mapped)) field.SetValue(component, mapped);
                        else if (value is Events.UnityEventBase e) field.SetValue(component, e.Clone());
                    }
            // Awake goes to every new component here, even on inactive objects; Unity holds Awake
            // back until a GameObject is first active.
            Host.AwakeNew();
            return clone;
        }

        private static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
                map[component] = copy.Attach(component.Clone());
            for (var i = 0; i < original.transform.childCount; i++)
                Copy(original.transform.GetChild(i).gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        /// <summary>
        /// Only scene GameObjects are destroyed here, at once and with their children; Unity also
        /// destroys a Component passed alone, and does so at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var go = obj as GameObject;
            if (go == null || !go.inScene) return;
            go.transform.SetParent(null);
            Host.DestroyTree(go);
        }

        public static T FindObjectOfType<T>() where T : class
        {
            return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool inScene;

        public GameObject(string name)
        {
            this.name = name;
            // Outside a scene build or Instantiate, a new GameObject stays out of the scene here,
            // so it gets no Awake, Start or Update and Find misses it; in Unity every new
            // GameObject joins the active scene.
            inScene = Host.building;
            if (inScene) Host.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Only the flag changes here; Unity also sends Awake on first activation and OnEnable or
        /// OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            component.started = false;
            components.Add(component);
            if (inScene) Host.pending.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            if (!activeInHierarchy) return null;
            var found = GetComponent<T>();
            for (var i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            return found;
        }

        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
        internal Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class MonoBehaviour : Component { }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// A plain constructor call here; Unity's CreateInstance also calls Awake and OnEnable on
        /// the new object.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>
        /// A settable field here, pointed at the temp folder; in Unity it is a read-only property.
        /// </summary>
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "GameData");

        /// <summary>
        /// Only prints the URL here; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints, kept in memory for the process; Unity PlayerPrefs also store floats and
        /// strings and write them to disk.
        /// </summary>
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out var value) ? value : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    /// <summary>Public and [SerializeField] fields of plain types, by name.</summary>
    public static class JsonUtility
    {
        private static IEnumerable<FieldInfo> Fields(object obj)
        {
            // Unity also writes enums, nested serializable classes, arrays and lists, which this
            // filter drops.
            return obj.GetType().GetFields(Host.Members).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                && (f.FieldType.IsPrimitive || f.FieldType == typeof(string)));
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(Fields(obj).ToDictionary(f => f.Name, f => f.GetValue(obj)));
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            var root = JsonDocument.Parse(json).RootElement;
            foreach (var field in Fields(objectToOverwrite))
                if (root.TryGetProperty(field.Name, out var value))
                    field.SetValue(objectToOverwrite, value.Deserialize(field.FieldType));
        }
    }

    /// <summary>The player's part, not Unity API: scene builders by name and the frame step.</summary>
    public static class Host
    {
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> pending = new List<Component>();
        internal static bool building;
        internal static string sceneName = "", nextScene;

        public static IEnumerable<GameObject> Roots { get { return objects.Where(o => o.transform.parent == null).ToArray(); } }

        /// <summary>One frame: a requested scene load, then Start and Update of active objects.</summary>
        public static void Step(float seconds)
        {
            if (nextScene != null) Load();
            Time.unscaledDeltaTime = seconds;
            Time.time += seconds * Time.timeScale;
            foreach (var component in ActiveComponents().Where(c => !c.started))
            {
                component.started = true;
                Send(component, "Start");
            }
            foreach (var component in ActiveComponents()) Send(component, "Update");
        }

        private static IEnumerable<Component> ActiveComponents()
        {
            return objects.ToArray().SelectMany(o => o.components.ToArray()).Where(c => c.gameObject.inScene && c.gameObject.activeInHierarchy);
        }

        private static void Load()
        {
            foreach (var root in Roots) DestroyTree(root);
            sceneName = nextScene;
            nextScene = null;
            building = true;
            Scenes[sceneName]();
            building = false;
            AwakeNew();
        }

        internal static void AwakeNew()
        {
            var components = pending.ToArray();
            pending.Clear();
            foreach (var component in components) Send(component, "Awake");
        }

        internal static void DestroyTree(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (var component in go.components) Send(component, "OnDestroy");
            for (var i = 0; i < go.transform.childCount; i++) DestroyTree(go.transform.GetChild(i).gameObject);
        }

        private static void Send(Component component, string message)
        {
            var method = component.GetType().GetMethod(message, Members, null, Type.EmptyTypes, null);
            if (method != null) Run(() => method.Invoke(component, null));
        }

        /// <summary>Runs game code as the engine does: an exception is logged and the run goes on.</summary>
        public static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.Log(e is TargetInvocationException ? e.InnerException : e); }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal UnityEventBase Clone() { return (UnityEventBase)MemberwiseClone(); }
    }

    public class UnityEvent : UnityEventBase
    {
        private UnityAction calls;
        public void AddListener(UnityAction call) { calls += call; }
        public void RemoveListener(UnityAction call) { calls -= call; }
        public void Invoke() { calls?.Invoke(); }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        private UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) { calls += call; }
        public void RemoveListener(UnityAction<T0> call) { calls -= call; }
        public void Invoke(T0 arg0) { calls?.Invoke(arg0); }
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name);

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(Host.sceneName); }

        /// <summary>Takes effect at the next frame, as in Unity.</summary>
        public static void LoadScene(string sceneName) { Host.nextScene = sceneName; }
    }
}
