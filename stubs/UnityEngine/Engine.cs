// A plain stand-in for the Unity engine (not the engine itself): the engine's own side, which the
// host program and the tests drive. Frames of 1/60 s on its own clock, messages found by name,
// coroutines, InvokeRepeating, level loads at the end of the frame, input and what OnGUI drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The host's builders of the levels, by index: each makes its scene in code.
        public static List<(string name, Action build)> levels = new List<(string name, Action build)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        // What OnGUI drew in the last frame: control, rectangle, text, style name.
        public static readonly List<(string control, Rect rect, string text, string style)> drawn = new List<(string control, Rect rect, string text, string style)>();
        // Input for the next frame: a click at a GUI point, keys down, typed characters.
        public static Vector2? click;
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static string typed = "";
        static long frame;
        public static double time => frame / 60.0;

        internal static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        internal static readonly List<Repeat> repeats = new List<Repeat>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static int nextLevel = -1;

        internal class Repeat { public MonoBehaviour owner; public string method; public double next; public float rate; }
        class Routine { public MonoBehaviour owner; public IEnumerator steps; public long frame; public double time; }

        // A fresh engine: no objects, time 0, default gravity, settings read from the file.
        public static void Reset(string prefsFile)
        {
            objects.Clear(); drawn.Clear(); keys.Clear(); pending.Clear(); repeats.Clear(); routines.Clear();
            levels.Clear();
            click = null; typed = ""; frame = 0; nextLevel = -1;
            Application.loadedLevel = -1;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            GUI.skin = null;
            PlayerPrefs.Open(prefsFile);
        }

        public static void Frame()
        {
            frame++;
            var ready = pending.Where(Live).ToList();
            pending.RemoveAll(ready.Contains);
            foreach (var behaviour in ready) Call(behaviour, "Awake");
            foreach (var behaviour in ready) Call(behaviour, "Start");
            Send("Update");
            foreach (var routine in routines.ToList())
                if (frame >= routine.frame && time >= routine.time) Step(routine);
            foreach (var repeat in repeats.ToList())
                for (; !repeat.owner.destroyed && time >= repeat.next; repeat.next += repeat.rate) Call(repeat.owner, repeat.method);
            Send("LateUpdate");
            drawn.Clear();
            Send("OnGUI");
            click = null; keys.Clear(); typed = "";
            if (nextLevel >= 0) Load();
        }

        static bool Live(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeSelf;

        static void Send(string message)
        {
            foreach (var behaviour in objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).Except(pending).ToList())
                Call(behaviour, message);
        }

        // Calls the method of that name, on any visibility, on an enabled behaviour of an active object.
        internal static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && Live(behaviour) && method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine)
                StartCoroutine(behaviour, routine);
        }

        // Runs to its first yield now; then WaitForSeconds waits that long and null one frame.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (routine.owner.destroyed || !routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame + 1;
            routine.time = routine.steps.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        // Every object not kept by DontDestroyOnLoad goes, with its coroutines and invokes.
        static void Load()
        {
            var level = nextLevel;
            nextLevel = -1;
            foreach (var gameObject in objects.Where(g => !g.kept).ToList())
            {
                gameObject.destroyed = true;
                gameObject.transform.destroyed = true;
                gameObject.components.ForEach(c => c.destroyed = true);
                objects.Remove(gameObject);
            }
            pending.RemoveAll(b => b.destroyed);
            repeats.RemoveAll(r => r.owner.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
            Application.loadedLevel = level;
            levels[level].build();
        }
    }
}
