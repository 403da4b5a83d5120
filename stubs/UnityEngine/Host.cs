// Stand-in for Unity's player loop and scene loading (Host drives it from a console or tests), plus Application, Debug, Time, Input, Touch and Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Frame runs one step: Start for scripts not yet started, then Update, animation ticks and
    /// LateUpdate, then one OnGUI pass, then queued destroys and any level load. Unity calls OnGUI
    /// several times per frame, once per GUI event, but this stub calls it once.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> sObjects = new List<GameObject>();
        private static readonly List<Object> sPendingDestroys = new List<Object>();
        private static readonly List<string> sSceneNames = new List<string>();
        private static readonly List<Action> sSceneBuilders = new List<Action>();
        private static string sPendingLevel, sPrefsFile, sPressed;
        internal static string sTyped;
        private static bool sInFrame;

        public static List<string> GuiLabels { get; } = new List<string>();
        public static bool QuitRequested { get; internal set; }

        // Loads the prefs from the file if it exists; every Set/Delete then writes it.
        public static string PrefsFile
        {
            get { return sPrefsFile; }
            set { sPrefsFile = value; PlayerPrefs.Load(); }
        }

        // Drops every object at once (kept ones too, without messages) and all host state.
        public static void Reset()
        {
            foreach (var g in sObjects)
            {
                foreach (var c in g.mComponents) c.mDestroyed = true;
                g.mDestroyed = true;
                g.mActiveState = false;
            }
            sObjects.Clear();
            sPendingDestroys.Clear();
            sSceneNames.Clear();
            sSceneBuilders.Clear();
            sPendingLevel = sPrefsFile = sPressed = sTyped = null;
            sInFrame = false;
            PlayerPrefs.Clear();
            GuiLabels.Clear();
            Debug.Logs.Clear();
            Input.touches = new UnityEngine.Touch[0];
            Time.time = Time.deltaTime = 0;
            QuitRequested = false;
            Application.loadedLevelName = null;
        }

        public static void RegisterScene(string name, Action build)
        {
            sSceneNames.Add(name);
            sSceneBuilders.Add(build);
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            sInFrame = true;
            var scripts = Live<MonoBehaviour>();
            foreach (var b in scripts)
                if (Runs(b) && !b.mStarted) { b.mStarted = true; Lifecycle.Call(b, "Start"); }
            foreach (var b in scripts) if (Runs(b) && b.mStarted) Lifecycle.Call(b, "Update");
            foreach (var a in Live<Animation>()) if (a.enabled && a.gameObject.mActiveState) a.Tick();
            foreach (var b in scripts) if (Runs(b) && b.mStarted) Lifecycle.Call(b, "LateUpdate");
            GuiLabels.Clear();
            foreach (var b in scripts) if (Runs(b) && b.mStarted) Lifecycle.Call(b, "OnGUI");
            sPressed = null;
            sInFrame = false;
            while (sPendingDestroys.Count > 0)
            {
                var o = sPendingDestroys[0];
                sPendingDestroys.RemoveAt(0);
                Lifecycle.Kill(o);
            }
            if (sPendingLevel != null)
            {
                var level = sPendingLevel;
                sPendingLevel = null;
                LoadNow(level);
            }
        }

        public static void Run(float seconds, float deltaTime = 1f / 30)
        {
            for (int i = (int)Math.Ceiling(seconds / deltaTime - 1e-4); i > 0; i--) Frame(deltaTime);
        }

        public static void Touch(float x, float y) { Input.touches = new[] { new UnityEngine.Touch { position = new Vector2(x, y) } }; }
        public static void Release() { Input.touches = new UnityEngine.Touch[0]; }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void Press(string label) { sPressed = label; }
        public static void Type(string text) { sTyped = text; }

        public static List<GameObject> Roots() { return sObjects.FindAll(g => g.transform.mParent is null); }

        internal static bool Pressed(string label)
        {
            if (sPressed == null || sPressed != label) return false;
            sPressed = null;
            return true;
        }

        internal static List<T> Live<T>()
        {
            var list = new List<T>();
            foreach (var g in sObjects) foreach (var c in g.mComponents) if (c is T t) list.Add(t);
            return list;
        }

        private static bool Runs(MonoBehaviour b) { return !b.mDestroyed && b.enabled && b.gameObject.mActiveState; }

        // At the end of the frame, at once outside a frame.
        internal static void Destroy(Object o)
        {
            if (o is null) return;
            if (sInFrame) sPendingDestroys.Add(o); else Lifecycle.Kill(o);
        }

        internal static void LoadLevel(string name)
        {
            if (sInFrame) sPendingLevel = name; else LoadNow(name);
        }

        private static void LoadNow(string name)
        {
            int index = sSceneNames.IndexOf(name);
            if (index < 0)
            {
                Debug.LogError("Level '" + name + "' is not registered");
                return;
            }
            foreach (var g in sObjects.ToArray())
                if (!g.mDestroyed && g.transform.mParent is null && !g.mKeep) Lifecycle.Kill(g);
            Application.loadedLevelName = name;
            sSceneBuilders[index]();
            foreach (var b in Live<MonoBehaviour>())
                if (!b.mDestroyed && b.gameObject.mActiveState) Lifecycle.Call(b, "OnLevelWasLoaded", index);
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) { Host.LoadLevel(name); }
        /// <summary>
        /// This only sets QuitRequested, while Unity closes the player outside the editor.
        /// </summary>
        public static void Quit() { Host.QuitRequested = true; }
        /// <summary>
        /// This only logs the address, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class Debug
    {
        public static List<string> Logs { get; } = new List<string>();
        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Errors stay plain text with an "Error: " prefix in Logs and on the console, while Unity
        /// marks the entry's log type instead.
        /// </summary>
        public static void LogError(object message) { Write("Error: " + message); }

        private static void Write(string line)
        {
            Logs.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// This holds only a position, while Unity's Touch also has a phase, a finger id and a delta
    /// position.
    /// </summary>
    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1136 by 640 until Host.SetScreen changes it, while Unity reports
        /// the real screen or window size.
        /// </summary>
        public static int width { get; internal set; } = 1136;
        public static int height { get; internal set; } = 640;
    }
}
