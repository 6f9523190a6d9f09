/*
 * Static, writable mouse settings; supportEnabled gates every controller here, and clickThreshold
 * bounds click length in seconds.
 */
namespace SRDPlayer.MouseSupport
{
    public static class MouseSettings
    {
        public static bool supportEnabled = true;
        public static float clickThreshold = 0.2f;
        public static float moveSensitivity = 10f;
        public static float rotateSensitivity = 10f;
        public static float zoomSensitivity = 10f;
    }
}
