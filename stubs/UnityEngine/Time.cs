// Stand-in for the Unity engine's Time (plain replacement; draws nothing).
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaledD, levelLoadTime;
        static float scale = 1f;

        public static float time { get { return (float)timeD; } }
        public static float unscaledTime { get { return (float)unscaledD; } }
        public static float realtimeSinceStartup { get { return (float)unscaledD; } }
        public static float timeSinceLevelLoad { get { return (float)(timeD - levelLoadTime); } }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get; private set; }
        public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * scale;
            timeD += deltaTime;
            unscaledD += dt;
        }

        internal static void Reset()
        {
            timeD = unscaledD = levelLoadTime = 0;
            scale = 1f;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
