// Stand-in for UnityEngine.Time: simulated time advancing by a fixed 0.02 s step per frame (EngineHost.Step).
namespace UnityEngine
{
    public static class Time
    {
        const float Step = 0.02f;
        static double s_Time, s_Unscaled, s_LevelLoad;

        public static float time { get { return (float)s_Time; } }
        /// <summary>
        /// Fixed at 0.02 s times timeScale, whereas Unity measures each frame's real duration.
        /// </summary>
        public static float deltaTime { get { return Step * timeScale; } }
        public static float realtimeSinceStartup { get { return (float)s_Unscaled; } }
        public static float fixedDeltaTime { get; set; } = Step;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            s_Time += Step * timeScale;
            s_Unscaled += Step;
        }

        internal static void LevelLoaded() { s_LevelLoad = s_Time; }

        internal static void Reset()
        {
            s_Time = s_Unscaled = s_LevelLoad = 0;
            frameCount = 0;
            fixedDeltaTime = Step;
            timeScale = 1f;
        }
    }
}
