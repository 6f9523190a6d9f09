// Stand-in for the Unity engine (UnityEngine.Time): simulated time that advances by a fixed step each frame of the host loop.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        internal static double s_UnscaledTime;
        internal static double s_LevelLoadTime;
        internal static float s_DeltaTime;
        internal static bool s_InFixedStep;
        static float s_TimeScale = 1f;
        /// <summary>
        /// The fixed step starts equal to the frame step, where Unity's default fixedDeltaTime is
        /// 0.02 seconds.
        /// </summary>
        static float s_FixedDeltaTime = Host.FrameTime;

        internal static void AdvanceFrame()
        {
            s_DeltaTime = Host.FrameTime * s_TimeScale;
            s_Time += s_DeltaTime;
            s_UnscaledTime += Host.FrameTime;
        }

        internal static void ResetClock()
        {
            s_Time = 0;
            s_UnscaledTime = 0;
            s_LevelLoadTime = 0;
            s_DeltaTime = 0f;
            s_InFixedStep = false;
            s_TimeScale = 1f;
            s_FixedDeltaTime = Host.FrameTime;
        }

        public static float deltaTime => s_InFixedStep ? s_FixedDeltaTime * s_TimeScale : s_DeltaTime;

        public static float unscaledDeltaTime => Host.FrameCount > 0 ? Host.FrameTime : 0f;

        public static float smoothDeltaTime => deltaTime;

        public static float time => (float)s_Time;

        public static double timeAsDouble => s_Time;

        public static float unscaledTime => (float)s_UnscaledTime;

        public static double unscaledTimeAsDouble => s_UnscaledTime;

        /// <summary>
        /// Follows the simulated unscaled clock, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => (float)s_UnscaledTime;

        public static double realtimeSinceStartupAsDouble => s_UnscaledTime;

        public static float timeSinceLevelLoad => (float)(s_Time - s_LevelLoadTime);

        public static float fixedTime => (float)s_Time;

        public static int frameCount => Host.FrameCount;

        public static float timeScale
        {
            get => s_TimeScale;
            set => s_TimeScale = value < 0f ? 0f : value;
        }

        public static float fixedDeltaTime
        {
            get => s_FixedDeltaTime;
            set => s_FixedDeltaTime = value;
        }

        public static float fixedUnscaledDeltaTime => s_FixedDeltaTime;

        public static float maximumDeltaTime { get; set; } = 0.3333333f;
    }
}
