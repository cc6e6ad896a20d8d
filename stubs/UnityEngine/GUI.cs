// Stand-in for the Unity engine's immediate-mode GUI (plain replacement; draws nothing, answers host clicks).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        static List<string> pending = new List<string>(), clicks = new List<string>();
        internal static bool inGUI;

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

        /// <summary>
        /// Draws nothing; true only when the host queued a click on this text.
        /// </summary>
        public static bool Button(Rect position, string text) => Take(text);
    }
}
