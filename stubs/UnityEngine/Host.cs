// Host controls for the engine stand-in: runs frames, presses inputs, loads scenes (not an engine API).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        public static IEnumerable<GameObject> Objects => Scene.objects.ToArray();

        public static void Reset()
        {
            Scene.Clear();
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Resources.Reset();
            PlayerPrefs.Reload();
        }

        public static void Frame(float dt = 1f / 30f)
        {
            if (Scene.inFrame) throw new InvalidOperationException("Host.Frame called inside a frame");
            Scene.Frame(dt);
        }
        public static void Frames(int n, float dt = 1f / 30f) { for (int i = 0; i < n; i++) Frame(dt); }

        public static void Hold(string name, int frames = 1) { Input.Hold(name, frames); }
        public static void ClickGUI(string text) { GUI.Click(text); }

        public static void RegisterScene(string name, Action build) { Scene.builders[name] = build; }
        public static AsyncOperation LoadScene(string name) => Scene.RequestLoad(name);

        public static void SendPause(bool paused) { Scene.SendAll("OnApplicationPause", paused); }
        public static void SendQuit()
        {
            Scene.SendAll("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }
    }
}
