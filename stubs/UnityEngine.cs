// Stand-in for the Unity engine: the members the app calls; Engine runs a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Destroys at once and accepts only GameObjects, unlike Unity, which defers destruction to the
    /// end of the frame and can also destroy components.
    /// </summary>
    public static void Destroy(Object obj)
    {
        GameObject go = (GameObject)obj;
        Engine.Roots.Remove(go);
        go.transform.parent?.children.Remove(go.transform);
        foreach (GameObject node in Engine.Tree(go, false))
        {
            node.destroyed = true;
            node.SendMessage("OnDestroy");
        }
    }

    public static void Destroy(Object obj, float t) => ((GameObject)obj).destroyTime = DateTime.Now.AddSeconds(t);

    /// <summary>
    /// Does nothing, unlike Unity, which keeps the object alive across scene loads.
    /// </summary>
    public static void DontDestroyOnLoad(Object target)
    {
    }

    /// <summary>
    /// Builds the clone from the prefab's text lines and keeps its name, unlike Unity, which copies
    /// the object and appends (Clone) to the name.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        GameObject root = new GameObject(original.name, parent, null);
        foreach (string line in original.view.Skip(1))
        {
            string[] words = line.Split(" : ")[0].Split(' ');
            string[] path = words[0].Split('/');
            Transform node = path.Length > 1 ? Engine.Tree(root, false).First(go => go.name == path[^2]).transform : root.transform;
            GameObject child = new GameObject(path[^1].TrimStart('-'), node, null) { activeSelf = !path[^1].StartsWith('-') };
            AddComponents(child, words.Skip(1));
            if (line.Contains(" : "))
            {
                child.GetComponent<UILabel>().text = line.Split(" : ")[1];
            }
        }
        AddComponents(root, original.view[0].Split(' '));
        return root;
    }

    static void AddComponents(GameObject go, IEnumerable<string> typeNames) => typeNames.ToList().ForEach(typeName => go.AddComponent(typeof(Object).Assembly.GetTypes().First(type => type.Name == typeName)));
}

public class GameObject : Object
{
    public bool activeSelf = true;
    public Transform transform;
    internal bool destroyed;
    internal DateTime? destroyTime;
    internal string[] view;
    internal List<Component> components = new List<Component>();

    public GameObject(string name) : this(name, null, null) => Engine.Roots.Add(this);

    internal GameObject(string name, Transform parent, string[] view)
    {
        this.name = name;
        this.view = view;
        transform = AddComponent<Transform>();
        transform.parent = parent;
        parent?.children.Add(transform);
    }

    /// <summary>
    /// Only sets the flag; Unity also calls OnEnable or OnDisable.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        Component component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        Engine.Call(component, "Awake");
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// A message that no component handles is ignored here, whereas Unity's default logs an error.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (Component component in components.ToArray())
        {
            Engine.Call(component, methodName, value);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() => Engine.Tree(gameObject, false).Select(go => go.GetComponent<T>()).FirstOrDefault(found => found != null);
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            Engine.Coroutines.Add(routine);
        }
    }
}

public class Transform : Component
{
    public Transform parent;
    public List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
}

public struct Vector3
{
    public static readonly Vector3 zero = new Vector3();
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class HideInInspector : Attribute
{
}

public class AsyncOperation
{
    public bool isDone;
}

public static class Resources
{
    /// <summary>
    /// A missing file throws here, while Unity returns null.
    /// </summary>
    public static T Load<T>(string path) where T : Object => new GameObject(Path.GetFileName(path), null, File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt"))) as T;
}

public enum NetworkReachability
{
    ReachableViaCarrierDataNetwork,
    ReachableViaLocalAreaNetwork
}

public static class Application
{
    public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "StoreApp")).FullName;
    public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
}

public static class Engine
{
    public static List<GameObject> Roots = new List<GameObject>();
    internal static List<IEnumerator> Coroutines = new List<IEnumerator>();

    public static void Frame()
    {
        IEnumerator[] routines = Coroutines.ToArray();
        List<MonoBehaviour> behaviours = Roots.SelectMany(root => Tree(root, true)).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.gameObject.destroyed))
        {
            if (!behaviour.started)
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Call(behaviour, "Update");
        }
        foreach (IEnumerator routine in routines)
        {
            if (!(routine.Current is AsyncOperation { isDone: false }) && !routine.MoveNext())
            {
                Coroutines.Remove(routine);
            }
        }
        Roots.SelectMany(root => Tree(root, false)).Where(go => go.destroyTime <= DateTime.Now).ToList().ForEach(Object.Destroy);
    }

    public static GameObject Find(string name) => Roots.SelectMany(root => Tree(root, true)).FirstOrDefault(go => go.name == name);

    internal static IEnumerable<GameObject> Tree(GameObject go, bool activeOnly) => go.activeSelf || !activeOnly ? go.transform.children.SelectMany(child => Tree(child.gameObject, activeOnly)).Prepend(go) : new GameObject[0];

    internal static void Call(object target, string method, object value = null)
    {
        MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        info?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : new[] { value }, null);
    }
}
