// Stand-in for the Unity engine (UnityEngine.Rendering.PostProcessing): the namespace that 003's PPSChecker names; only a data-holder volume.
namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessVolume : MonoBehaviour
    {
        public bool isGlobal;
        public float weight = 1f;
        public float priority;
    }
}
