// Stand-in for the Unity engine's immediate-mode GUI (plain replacement; draws nothing, answers host clicks).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUILayoutOption { }

    public static class GUI
    {
        static List<string> pending = new List<string>(), clicks = new List<string>();
        internal static bool inGUI;

        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }

        internal static void Click(string text) { pending.Add(text); }
        internal static void Reset() { pending.Clear(); clicks.Clear(); inGUI = false; }
        internal static void BeginFrame() { clicks = pending; pending = new List<string>(); }
        internal static void EndFrame() { clicks.Clear(); }
        internal static bool Take(string text)
        {
            if (!inGUI || !clicks.Contains(text)) return false;
            clicks.Remove(text);
            return true;
        }

        public static bool Button(Rect position, string text) => Take(text);
        public static void Label(Rect position, string text) { }
        public static void Box(Rect position, string text) { }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) => GUI.Take(text);
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Box(string text, params GUILayoutOption[] options) { }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static GUILayoutOption Height(float height) => new GUILayoutOption();
    }
}
