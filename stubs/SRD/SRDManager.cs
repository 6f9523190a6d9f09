// Stand-in for the 3D display's SDK (SRD.Core): the display manager, no device; settings sent to it are kept.
using UnityEngine;

namespace SRD.Core
{
    public class SRDManager : MonoBehaviour
    {
        public bool IsWallmountMode;

        private Transform presence;
        private Camera watcherCamera;

        public int SensorRangeMode { get; private set; }
        public int XtalkAdjustParam { get; private set; }
        public int RealityCreationLevel { get; private set; }
        public int HeadTrackingRestartCount { get; private set; }

        public Transform Presence
        {
            get
            {
                if (presence == null)
                {
                    presence = transform.Find("Presence");
                    if (presence == null)
                    {
                        presence = new GameObject("Presence").transform;
                        presence.SetParent(transform, false);
                    }
                }
                return presence;
            }
        }

        internal Camera WatcherCamera
        {
            get
            {
                if (watcherCamera == null)
                {
                    watcherCamera = GetComponentInChildren<Camera>(true);
                }
                if (watcherCamera == null)
                {
                    var go = new GameObject("WatcherCamera");
                    go.transform.SetParent(Presence, false);
                    go.transform.localPosition = new Vector3(0f, 0f, -0.6f);
                    watcherCamera = go.AddComponent<Camera>();
                }
                return watcherCamera;
            }
        }

        public void SetSensorRangeMode(int mode)
        {
            SensorRangeMode = mode;
        }

        public void RestartHeadTracking()
        {
            HeadTrackingRestartCount++;
        }

        public void SetXtalkAdjustParam(int param)
        {
            XtalkAdjustParam = param;
        }

        public void SetRealityCreationLevel(int level)
        {
            RealityCreationLevel = level;
        }
    }
}
