// Stand-in for the 3D display's SDK (SRD.Utils): scene lookup, project settings (run without the display), input module, raycaster, scale follower.
using SRD.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SRD.Utils
{
    public static class SRDSceneEnvironment
    {
        public static SRDManager GetSRDManager()
        {
            SRDManager manager = Object.FindObjectOfType<SRDManager>(true);
            if (manager == null)
            {
                manager = new GameObject("SRDisplayManager").AddComponent<SRDManager>();
            }
            return manager;
        }
    }

    public class SRDProjectSettings : ScriptableObject
    {
        private static SRDProjectSettings instance;

        public bool RunWithoutSRDisplay = true;

        public static SRDProjectSettings LoadResourcesOrDefault()
        {
            if (instance == null)
            {
                instance = CreateInstance<SRDProjectSettings>();
            }
            return instance;
        }

        public static bool IsRunWithoutSRDisplayMode()
        {
            return LoadResourcesOrDefault().RunWithoutSRDisplay;
        }
    }

    public class SRDStandaloneInputModule : StandaloneInputModule
    {
    }

    public class SRDGraphicRaycaster : GraphicRaycaster
    {
    }

    public class SRDViewSpaceScaleFollower : MonoBehaviour
    {
    }
}
