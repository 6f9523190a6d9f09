// Stand-in for the Unity engine (UnityEngine.Analytics): the switches the project turns off; no analytics is sent.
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
