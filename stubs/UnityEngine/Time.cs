// Stand-in for the Unity engine, written from the calls the program makes: Time, moved only when the host steps a frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double t, ut, real, level;
        internal static float dt, udt;
        internal static int frames;
        public static float time => (float)t;
        public static double timeAsDouble => t;
        public static float deltaTime => dt;
        /// <summary>
        /// Not smoothed here: it is the same as deltaTime, whereas Unity averages it over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime => dt;
        public static float unscaledTime => (float)ut;
        public static double unscaledTimeAsDouble => ut;
        public static float unscaledDeltaTime => udt;
        public static float realtimeSinceStartup => (float)real;
        public static double realtimeSinceStartupAsDouble => real;
        public static float timeSinceLevelLoad => (float)level;
        public static float fixedTime => (float)t;
        public static float fixedUnscaledTime => (float)ut;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount => frames;
        public static int renderedFrameCount => frames;
        public static int captureFramerate { get; set; }

        internal static void Advance(float seconds)
        {
            udt = seconds;
            // deltaTime is not capped at maximumDeltaTime here, though Unity caps it.
            dt = seconds * timeScale;
            t += dt; ut += seconds; real += seconds; level += dt;
        }
        internal static void Reset()
        {
            t = ut = real = level = 0; dt = udt = 0; frames = 0; timeScale = 1f; fixedDeltaTime = 0.02f;
        }
    }
}
