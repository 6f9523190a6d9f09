// Stand-in for the 3D display's SDK (SRD.Core): the display's cameras, handing on to the watcher UnityEngine.Camera; the window fills the 3840x2160 panel.
using System;
using UnityEngine;

namespace SRD.Core
{
    public class SRDCameras
    {
        private const float DisplayWidth = 3840f;
        private const float DisplayHeight = 2160f;

        private readonly SRDManager manager;

        public SRDCameras(SRDManager srdManager)
        {
            manager = srdManager;
        }

        public Camera WatcherCamera => manager != null ? manager.WatcherCamera : Camera.main;

        public Ray ScreenPointToRay(Vector3 position)
        {
            return WatcherCamera.ScreenPointToRay(position);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Camera camera = WatcherCamera;
            Vector3 forward = camera.transform.forward;
            Vector3 surface = manager != null ? manager.Presence.position : camera.transform.position + forward;
            var plane = new Plane(-forward, surface);
            Ray ray = camera.ScreenPointToRay(position);
            if (plane.Raycast(ray, out float distance))
            {
                return ray.GetPoint(distance);
            }
            float depth = Vector3.Dot(surface - camera.transform.position, forward);
            return camera.ScreenToWorldPoint(new Vector3(position.x, position.y, depth));
        }

        public Vector2 WorldToSRDScreenPoint(Vector3 world)
        {
            Camera camera = WatcherCamera;
            Vector3 screen = camera.WorldToScreenPoint(world);
            return new Vector2(
                screen.x * DisplayWidth / Mathf.Max(1, camera.pixelWidth),
                screen.y * DisplayHeight / Mathf.Max(1, camera.pixelHeight));
        }

        public IntPtr GetSrdDisplayHundle()
        {
            return IntPtr.Zero;
        }
    }
}
