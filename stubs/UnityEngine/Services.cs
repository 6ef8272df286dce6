// A plain stand-in for the Unity engine (not the engine itself): values, GUI, input, settings and
// levels, with only the members that the game's scripts, the example host and the tests call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public Vector3 normalized => this * (1 / (float)Math.Sqrt(Dot(this, this)));
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { Backspace, JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton6, JoystickButton7, JoystickButton9, JoystickButton11 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Screen
    {
        public static int width = 960, height = 640;
    }

    public static class Random
    {
        internal static System.Random source = new System.Random();
        public static int Range(int min, int max) => source.Next(min, max);
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public class GUIStyle
    {
        public string name;
        public int fontSize;

        // A style named in the game's code is the current skin's custom style of that name.
        public static implicit operator GUIStyle(string name) => Array.Find(GUI.skin.customStyles, s => s.name == name);
    }

    public class GUISkin
    {
        public GUIStyle[] customStyles;
    }

    // The stand-in renderer: each control drawn is kept in Engine.drawn until the next OnGUI pass.
    public static class GUI
    {
        public static GUISkin skin;

        public static void Box(Rect position, string text, GUIStyle style) => Engine.drawn.Add(("box", position, text, style.name));
        public static void Label(Rect position, string text, GUIStyle style) => Engine.drawn.Add(("label", position, text, style.name));

        // The first button drawn that holds the click takes it.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Engine.drawn.Add(("button", position, text, style.name));
            if (Engine.click is not Vector2 point || !position.Contains(point))
                return false;
            Engine.click = null;
            return true;
        }

        // The field drawn next takes Backspace and the typed characters, and keeps to its length.
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            if (Engine.keys.Remove(KeyCode.Backspace) && text.Length > 0)
                text = text.Substring(0, text.Length - 1);
            text += Engine.typed;
            Engine.typed = "";
            if (text.Length > maxLength)
                text = text.Substring(0, maxLength);
            Engine.drawn.Add(("field", position, text, style.name));
            return text;
        }

        // One text field at a time here, and typed text goes to it: naming and focus change nothing.
        public static void SetNextControlName(string name) { }
        public static void FocusControl(string name) { }
    }

    // Kept in memory; Save writes them to the file that the next run's engine reads back.
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> prefs = new Dictionary<string, string>();

        internal static void Open(string path)
        {
            file = path;
            prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
        }

        public static int GetInt(string key) => prefs.TryGetValue(key, out var value) && int.TryParse(value, out var number) ? number : 0;
        public static string GetString(string key) => prefs.TryGetValue(key, out var value) ? value : "";
        public static void SetInt(string key, int value) => prefs[key] = value.ToString();
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(prefs));
    }

    public static class Application
    {
        public static int loadedLevel = -1;

        // The level is loaded at the end of the frame.
        public static void LoadLevel(int index) => Engine.nextLevel = index;
        public static void LoadLevel(string name) => LoadLevel(Engine.levels.FindIndex(level => level.name == name));

        // No browser here: the address is printed.
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }
}
