// Stand-in for the Unity player loop: the host (example/) gives its scenes by name and plays frames.
// A scene is built by the host's function with its fields set, as a saved scene holds them; then every
// active object wakes. Unity's messages (Awake, Start, Update, OnGUI), SendMessage and Invoke find a
// method by name, private or on a base class, as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static bool building;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static string SceneName { get; private set; }
        public static string PendingScene { get; internal set; }
        public static bool Quit { get; internal set; }
        public static float FrameTime = 0.05f;

        // A new run of the game: the scenes of its build list, the first loaded, the engine's state fresh.
        public static void Start(Dictionary<string, Action> sceneList, string first)
        {
            scenes = sceneList;
            Quit = false;
            Time.timeScale = 1f;
            PlayerPrefs.DeleteAll();
            QualitySettings.SetQualityLevel(3);
            Application.platform = RuntimePlatform.LinuxPlayer;
            Input.pressed.Clear();
            GUI.click = null;
            PendingScene = first;
            Frame();
        }

        static void Load(string name)
        {
            PendingScene = null;
            if (!scenes.TryGetValue(name, out var build))
            {
                Console.Error.WriteLine("Scene '" + name + "' couldn't be loaded: it is not in the build list");
                return;
            }
            Objects.Clear();
            SceneName = name;
            building = true;
            build();
            building = false;
            foreach (var o in Objects.ToArray()) Wake(o);
        }

        internal static void Wake(GameObject root)
        {
            if (building) return;
            foreach (var b in root.GetComponentsInChildren<MonoBehaviour>())
                if (!b.awake && b.gameObject.activeInHierarchy)
                {
                    b.awake = true;
                    Call(b, "Awake");
                }
        }

        static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy && b.gameObject.components.Contains(b);

        public static void Press(KeyCode key) => Input.pressed.Add(key);
        public static void Click(string label) => GUI.click = label;

        public static void Frame()
        {
            if (PendingScene != null) Load(PendingScene);
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            var all = Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var b in all)
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (var b in all)
                if (Runs(b) && b.started) Call(b, "Update");
            foreach (var b in all)
                foreach (var w in b.waiting.ToArray())
                {
                    w.seconds -= Time.deltaTime;
                    if (w.seconds > 0 || !b.waiting.Contains(w)) continue;
                    if (w.routine != null)
                    {
                        if (!Step(w)) b.waiting.Remove(w);
                    }
                    else
                    {
                        b.waiting.Remove(w);
                        Call(b, w.method);
                    }
                }
            GUI.drawing = new List<GUI.Drawn>();
            foreach (var b in all)
                if (Runs(b) && b.started)
                {
                    GUI.color = new Color(1, 1, 1, 1);
                    GUI.enabled = true;
                    Call(b, "OnGUI");
                }
            GUI.lastFrame = GUI.drawing;
            GUI.click = null;
            Input.pressed.Clear();
        }

        // Something still to come: a scene to load, an invoke, a coroutine or a tween.
        public static bool Waiting => PendingScene != null || Objects.Any(o =>
            o.components.OfType<MonoBehaviour>().Any(b => b.waiting.Count > 0 || (b is iTween && Runs(b))));

        internal static bool Step(MonoBehaviour.Waiting w)
        {
            if (!w.routine.MoveNext()) return false;
            w.seconds = (w.routine.Current as WaitForSeconds)?.seconds ?? 0f;
            return true;
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo Find(Type type, string name, int count)
        {
            if (methods.TryGetValue((type, name, count), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
            return methods[(type, name, count)] = found;
        }

        // Calls a method by name, with the value if one is given and the method takes it; false if none.
        // An exception is logged and the frame goes on, as in Unity.
        public static bool Call(MonoBehaviour target, string name, object value = null)
        {
            var m = (value != null ? Find(target.GetType(), name, 1) : null) ?? Find(target.GetType(), name, 0);
            if (m == null) return false;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
            return true;
        }
    }
}
