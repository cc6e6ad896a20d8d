// Stand-in for the Unity engine's Debug log (plain replacement; draws nothing).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static event Action<string> Logged;
        public static bool Quiet;

        static void Write(string line)
        {
            if (!Quiet) Console.Out.WriteLine(line);
            var h = Logged;
            if (h != null) h(line);
        }
        static string Text(object message) => message == null ? "Null" : message.ToString();

        public static void Log(object message) { Write(Text(message)); }
        /// <summary>
        /// Marks the level with a text prefix; Unity tags it as a log type instead.
        /// </summary>
        public static void LogWarning(object message) { Write("Warning: " + Text(message)); }
        public static void LogError(object message) { Write("Error: " + Text(message)); }
        public static void LogException(Exception exception) { Write("Error: " + exception); }
    }
}
