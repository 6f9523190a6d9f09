// Stand-in for the Unity engine (UnityEngine.XR, UnityEngine.Playables, UnityEngine.Analytics, Unity.IO.LowLevel.Unsafe): only what the project's files name; no XR device, timeline, analytics or async file reader.
namespace UnityEngine.XR
{
    public static class XRSettings
    {
        public static bool enabled { get; set; }
        public static bool isDeviceActive => false;
        public static string loadedDeviceName => "";
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState
    {
        Paused = 0,
        Playing = 1
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static bool enabled { get; set; } = true;
        public static bool deviceStatsEnabled { get; set; } = true;
        public static bool limitUserTracking { get; set; }
        public static bool initializeOnStartup { get; set; } = true;
    }

    public static class PerformanceReporting
    {
        public static bool enabled { get; set; } = true;
    }
}

namespace Unity.IO.LowLevel.Unsafe
{
    public enum ReadStatus
    {
        Complete = 0,
        InProgress = 1,
        Failed = 2
    }
}
