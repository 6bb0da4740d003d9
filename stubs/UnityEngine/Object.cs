// Stand-in for the Unity engine: objects, components and scripts, as the game's scripts call them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // A copy of the original's GameObject with all its components, placed in the scene
        public static T Instantiate<T>(T original) where T : Object
        {
            // Takes components only: a GameObject argument fails this cast, though Unity accepts
            // one, and clones get no Awake call as Unity's do.
            var component = (Component)(object)original;
            var source = component.gameObject;
            var copy = new GameObject(source.name + "(Clone)");
            copy.components.Clear();
            foreach (var each in source.components)
            {
                copy.components.Add(each.CopyTo(copy));
            }
            return (T)(object)copy.components[source.components.IndexOf(component)];
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).keptOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        // Host side: the scene builders add the scripts; Awake runs at once
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public Component GetComponent(string type) => gameObject.GetComponent(type);

        internal virtual Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal Transform parent;

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        /// <summary>
        /// Only records the parent; unlike Unity, the local position is not recomputed and children
        /// do not move with their parent.
        /// </summary>
        public void SetParent(Transform parent)
        {
            this.parent = parent;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            System.Console.WriteLine(message);
        }

        // The engine calls the script's own Awake, Start, Update and OnTriggerEnter by name
        internal void Call(string method, params object[] arguments)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?
                .Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }

    public class Camera : Component
    {
        public Color backgroundColor { get; set; }

        public static Camera main => Engine.All<Camera>().FirstOrDefault();
    }

    public enum FogMode { ExponentialSquared }

    public static class RenderSettings
    {
        public static bool fog;
        public static FogMode fogMode;
        public static Color fogColor;
        public static float fogDensity;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Quit = true;
        }
    }
}
