// Stand-in for the Unity engine's Time.
namespace UnityEngine
{
    public static class Time
    {
        private static float s_TimeScale = 1f;
        private static float s_FixedDeltaTime = 0.02f;
        private static float s_MaximumDeltaTime = 0.3333333f;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        internal static float unscaledTime { get; set; }
        public static float unscaledDeltaTime { get; internal set; }
        internal static float fixedTime { get; set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
        internal static float levelLoadTime { get; set; }

        public static float realtimeSinceStartup
        {
            get { return unscaledTime; }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value; }
        }

        internal static float maximumDeltaTime
        {
            get { return s_MaximumDeltaTime; }
            set { s_MaximumDeltaTime = value; }
        }

        internal static void ResetAll()
        {
            s_TimeScale = 1f;
            s_FixedDeltaTime = 0.02f;
            s_MaximumDeltaTime = 0.3333333f;
            time = 0f;
            deltaTime = 0f;
            unscaledTime = 0f;
            unscaledDeltaTime = 0f;
            fixedTime = 0f;
            timeSinceLevelLoad = 0f;
            levelLoadTime = 0f;
            frameCount = 0;
        }
    }
}
