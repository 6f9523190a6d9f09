// Stand-in for the Unity engine: resets the static state of the graphics, media and physics stand-ins (Host.Reset calls it so each test starts clean).
using UnityEngine.Rendering;

namespace UnityEngine
{
    internal static class GraphicsState
    {
        internal static void Reset()
        {
            RenderTexture.active = null;
            Screen.SetResolution(3840, 2160, FullScreenMode.FullScreenWindow);
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            QualitySettings.vSyncCount = 1;
            QualitySettings.renderPipeline = null;
            RenderSettings.ambientMode = AmbientMode.Skybox;
            RenderSettings.ambientSkyColor = new Color(0.212f, 0.227f, 0.259f, 1f);
            RenderSettings.skybox = null;
            GraphicsSettings.defaultRenderPipeline = null;
            Physics.queriesHitTriggers = true;
            RenderPipelineManager.ResetEvents();
            Animation.ResetPlaying();
        }
    }
}
