// Stand-in for the Unity engine: the host side (scenes, frames, keys) and the scene, time and input members.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>(); // the loaded scene
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>(); // builders by name
        internal static string pendingScene;

        public static string SceneName { get; private set; }

        public static bool Quit { get; internal set; }

        public static List<T> All<T>() => Objects.SelectMany(o => o.components).OfType<T>().ToList();

        public static void Reset()
        {
            Objects.Clear();
            pendingScene = null;
            Quit = false;
        }

        // One frame: a pending scene load, Start on new scripts, Update on all, then this frame's presses end
        public static void Frame()
        {
            if (pendingScene != null)
            {
                SceneName = pendingScene;
                pendingScene = null;
                Objects.RemoveAll(o => !o.keptOnLoad);
                Scenes[SceneName]();
            }
            var scripts = All<MonoBehaviour>();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (var script in scripts)
            {
                script.Call("Update");
            }
            Input.pressed.Clear();
        }

        public static void Press(KeyCode key)
        {
            Input.held.Add(key);
            Input.pressed.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.held.Remove(key);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second in this stub, unlike Unity, where it is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Done at the start of the next frame
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }
    }
}
