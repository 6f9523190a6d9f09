// Stand-in for the Unity engine (UnityEngine.Rendering): render-pipeline settings, enums and events; data holders, nothing is drawn.
using System;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1,
        TwoSided = 2,
        ShadowsOnly = 3
    }

    public enum AmbientMode
    {
        Skybox = 0,
        Trilight = 1,
        Flat = 3,
        Custom = 4
    }

    public enum IndexFormat
    {
        UInt16 = 0,
        UInt32 = 1
    }

    public enum BlendMode
    {
        Zero = 0,
        One = 1,
        DstColor = 2,
        SrcColor = 3,
        OneMinusDstColor = 4,
        SrcAlpha = 5,
        OneMinusSrcColor = 6,
        DstAlpha = 7,
        OneMinusDstAlpha = 8,
        SrcAlphaSaturate = 9,
        OneMinusSrcAlpha = 10
    }

    public class RenderPipelineAsset : ScriptableObject
    {
    }

    public static class GraphicsSettings
    {
        public static RenderPipelineAsset defaultRenderPipeline { get; set; }
        public static bool lightsUseLinearIntensity { get; set; }
        public static bool lightsUseColorTemperature { get; set; }
    }

    /// <summary>
    /// This struct is empty here. Unity's ScriptableRenderContext has methods such as Submit and
    /// DrawRenderers for recording and running rendering commands.
    /// </summary>
    public struct ScriptableRenderContext
    {
    }

    public static class RenderPipelineManager
    {
        public static event Action<ScriptableRenderContext, Camera[]> beginFrameRendering;
        public static event Action<ScriptableRenderContext, Camera[]> endFrameRendering;
        public static event Action<ScriptableRenderContext, Camera> beginCameraRendering;
        public static event Action<ScriptableRenderContext, Camera> endCameraRendering;

        // The stand-in's frame "render": the host calls it once a frame after LateUpdate, so code that
        // waits for a frame to be rendered (screenshots) runs where it would in Unity.
        internal static void RenderFrame()
        {
            Camera[] cameras = Camera.allCameras;
            Array.Sort(cameras, (a, b) => a.depth.CompareTo(b.depth));
            ScriptableRenderContext context = new ScriptableRenderContext();
            beginFrameRendering?.Invoke(context, cameras);
            foreach (Camera cam in cameras)
            {
                // Unlike Unity, this stub draws nothing for the camera between its begin and end
                // events.
                beginCameraRendering?.Invoke(context, cam);
                endCameraRendering?.Invoke(context, cam);
            }
            endFrameRendering?.Invoke(context, cameras);
        }

        internal static void ResetEvents()
        {
            beginFrameRendering = null;
            endFrameRendering = null;
            beginCameraRendering = null;
            endCameraRendering = null;
        }
    }
}
