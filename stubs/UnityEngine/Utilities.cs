// Stand-in for the Unity engine, written from the game's calls (not Unity's code).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => StandInHost.FrameTime;
        public static float time => (float)Engine.time;
        public static float fixedTime => (float)Engine.time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".xml", ".json", ".bytes" };

        // A TextAsset is read from Resources/<path>.<ext> next to the program; other assets are blank ones named after the path.
        public static T Load<T>(string path) where T : Object
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (typeof(T) == typeof(TextAsset))
            {
                foreach (var ext in textExtensions)
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file)) return (T)(Object)new TextAsset(File.ReadAllText(file)) { name = name };
                }
                return null;
            }
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = name;
            return asset;
        }
    }

    public enum TouchPhase { Moved = 1, Stationary = 2 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static int touchCount => StandInHost.Touches.Count;
        public static Touch GetTouch(int index) => StandInHost.Touches[index];
        public static Vector3 mousePosition => StandInHost.MousePosition;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, whereas Unity reports the actual screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
            { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };

        public static int NameToLayer(string layerName)
        {
            // A name not in the table gets a new index here, unlike Unity, which returns -1 for a
            // layer that is not defined.
            if (!layers.TryGetValue(layerName, out int i))
            {
                i = Math.Max(8, layers.Count + 3);
                layers[layerName] = i;
            }
            return i;
        }
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
        public TextAnchor alignment;
    }

    public static class GUI
    {
        public static string lastLabel;
        /// <summary>
        /// Only records the text and draws nothing, unlike Unity's GUI.Label, which renders it
        /// during OnGUI.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => lastLabel = text;
    }
}
