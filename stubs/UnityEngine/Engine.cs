// Stand-in for the Unity engine, which is not here: its objects, components and scene, and the
// part of the Unity player that wakes, starts and updates the scripts frame by frame and loads
// scenes. Only what the game's scripts and the example call is here; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed Object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                go.components.ForEach(c => c.destroyed = true);
                go.transform.children.ForEach(child => Destroy(child.gameObject));
            }
        }

        /// <summary>
        /// Copies the original with its components and their field values; fields that point at
        /// the original's own GameObject or components point at the copy's. The copy wakes at once.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            copy.components.Clear();
            copy.components.AddRange(original.components.Select(c => (Component)c.MemberwiseClone()));
            foreach (Component c in copy.components)
            {
                for (Type type = c.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(c);
                        int index = value is Component own ? original.components.IndexOf(own) : -1;
                        if (ReferenceEquals(value, original))
                        {
                            field.SetValue(c, copy);
                        }
                        else if (index >= 0)
                        {
                            field.SetValue(c, copy.components[index]);
                        }
                    }
                }
                if (c is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
            }
            copy.transform.children = new List<Transform>();
            copy.transform.parent = parent;
            copy.transform.position = position;
            Engine.Wake(copy);
            return copy;
        }

        /// <summary>
        /// The GameObject stays when another scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        /// <summary>
        /// Every live object of type T, or component of type T, on an active GameObject.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Live().SelectMany(go => go.components.Prepend<Object>(go)).OfType<T>().ToArray();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// A new GameObject stands in the scene at (0,0,0), with a Transform as its first component.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name)
        {
            return Engine.Live().FirstOrDefault(go => go.name == name);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            active = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// The engine calls its Awake, Start and Update by name, whatever their access.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Call(string message)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Not part of Unity: the player loop and the scene list that the Unity player keeps, for the
    /// host (the example) to register scenes, hold prefabs outside the scene and run frames.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;

        /// <summary>
        /// Registers the code that builds a scene's objects and sets their fields.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Takes the object out of the scene, as a prefab asset: only its copies live.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            return go;
        }

        /// <summary>
        /// One frame: Awake for what became active, Start before a behaviour's first Update, then
        /// Update, the newest object first (Unity leaves that order open); a scene asked for by
        /// SceneManager.LoadScene loads at the end.
        /// </summary>
        public static void Frame()
        {
            WakeAll();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.awoken && !b.started))
            {
                if (Runs(behaviour))
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started).Reverse())
            {
                if (Runs(behaviour))
                {
                    behaviour.Call("Update");
                }
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                objects.Where(go => !go.kept && go.transform.parent is null).ToList().ForEach(Object.Destroy);
                scenes[scene]();
                WakeAll();
            }
            objects.RemoveAll(go => go.destroyed);
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(go => go.activeInHierarchy);
        }

        /// <summary>
        /// Also wakes what the Awakes instantiate, as the list grows.
        /// </summary>
        static void WakeAll()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                Wake(objects[i]);
            }
        }

        internal static void Wake(GameObject go)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (go.activeInHierarchy && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    behaviour.Call("Awake");
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
        }

        static bool Runs(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene loads at the end of this frame: every object not kept by DontDestroyOnLoad
        /// goes, then the scene's objects are built and woken.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }
    }
}
