// Stand-in for the Unity engine's Input (plain replacement; reads what the host pressed).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Dictionary<string, int> holds = new Dictionary<string, int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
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
        internal static void SetAxis(string name, float value)
        {
            if (value == 0f) axes.Remove(Norm(name)); else axes[Norm(name)] = value;
        }
        internal static void Reset()
        {
            holds.Clear();
            axes.Clear();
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
        static bool Held(string name) => In(held, Norm(name));
        static bool Down(string name) { string n = Norm(name); return In(held, n) && !In(prev, n); }
        static bool Up(string name) { string n = Norm(name); return !In(held, n) && In(prev, n); }

        public static bool GetButton(string buttonName) => Held(buttonName);
        public static bool GetButtonDown(string buttonName) => Down(buttonName);
        public static bool GetButtonUp(string buttonName) => Up(buttonName);
        public static bool GetKey(string name) => Held(name);
        public static bool GetKeyDown(string name) => Down(name);
        public static bool GetKeyUp(string name) => Up(name);
        public static bool GetKey(KeyCode key) => Held(key.ToString());
        public static bool GetKeyDown(KeyCode key) => Down(key.ToString());
        public static bool GetKeyUp(KeyCode key) => Up(key.ToString());
        public static float GetAxis(string axisName)
        {
            string n = Norm(axisName);
            float v;
            if (axes.TryGetValue(n, out v)) return v;
            return (In(held, n + "+") ? 1f : 0f) - (In(held, n + "-") ? 1f : 0f);
        }
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => held.Any(k => !prev.Contains(k));
        public static Vector3 mousePosition => Vector3.zero;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static int touchCount => 0;
        public static bool multiTouchEnabled { get; set; }
        public static string[] GetJoystickNames() => new string[0];
    }
}
