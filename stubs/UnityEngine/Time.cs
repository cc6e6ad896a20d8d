// Stand-in for the Unity engine's Time (plain replacement; draws nothing).
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaledD;
        static float scale = 1f;

        public static float time => (float)timeD;
        /// <summary>
        /// Sums the dt values passed to Advance, not a real clock, unlike Unity.
        /// </summary>
        public static float realtimeSinceStartup => (float)unscaledD;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get => scale; set { scale = value < 0f ? 0f : value; } }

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
            timeD = unscaledD = 0;
            scale = 1f;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
