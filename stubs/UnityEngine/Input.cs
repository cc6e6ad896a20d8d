// Stand-in for the Unity engine's Input (plain replacement; reads what the host pressed).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Dictionary<string, int> holds = new Dictionary<string, int>();
        static HashSet<string> held = new HashSet<string>(), prev = new HashSet<string>();

        static readonly Dictionary<string, string[]> defaults = new Dictionary<string, string[]>
        {
            {"horizontal+", new[] {"rightarrow", "d"}}, {"horizontal-", new[] {"leftarrow", "a"}},
            {"vertical+", new[] {"uparrow", "w"}}, {"vertical-", new[] {"downarrow", "s"}},
            {"submit", new[] {"return", "space"}}, {"cancel", new[] {"escape"}},
            {"jump", new[] {"space"}}, {"fire1", new[] {"leftcontrol", "mouse0"}},
        };

        internal static string Norm(string name)
        {
            string n = (name ?? "").Trim().ToLowerInvariant();
            switch (n)
            {
                case "up": return "uparrow";
                case "down": return "downarrow";
                case "left": return "leftarrow";
                case "right": return "rightarrow";
                case "enter": return "return";
                case "esc": return "escape";
            }
            if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return "alpha" + n;
            return n;
        }

        internal static void Hold(string name, int frames)
        {
            string n = Norm(name);
            int cur;
            holds.TryGetValue(n, out cur);
            holds[n] = Mathf.Max(cur, frames);
        }
        internal static void Reset()
        {
            holds.Clear();
            held = new HashSet<string>();
            prev = new HashSet<string>();
        }
        internal static void BeginFrame()
        {
            prev = held;
            held = new HashSet<string>(holds.Where(p => p.Value > 0).Select(p => p.Key));
        }
        internal static void EndFrame()
        {
            foreach (var k in holds.Keys.ToList())
                if (--holds[k] <= 0) holds.Remove(k);
        }

        static bool In(HashSet<string> set, string n)
        {
            if (set.Contains(n)) return true;
            string[] keys;
            return defaults.TryGetValue(n, out keys) && keys.Any(set.Contains);
        }
        static bool Down(string name) { string n = Norm(name); return In(held, n) && !In(prev, n); }

        /// <summary>
        /// A button or axis name with no held key and no default mapping gives false or 0 here,
        /// where Unity throws an ArgumentException for names not set up in its input manager.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => Down(buttonName);
        public static bool GetKeyDown(KeyCode key) => Down(key.ToString());
        /// <summary>
        /// The axis jumps straight to -1, 0 or 1 in this stub; Unity's GetAxis smooths the change
        /// over several frames, as only GetAxisRaw does not.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            string n = Norm(axisName);
            return (In(held, n + "+") ? 1f : 0f) - (In(held, n + "-") ? 1f : 0f);
        }

        public static string[] GetJoystickNames() => new string[0];
    }
}
