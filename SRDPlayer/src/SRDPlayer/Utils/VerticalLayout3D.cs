/*
 * Stacks the active children of a container vertically below the first one and fits a background
 * to them, recomputing every frame in the editor as well as in play mode. Update returns early
 * until a container is assigned. Each pass collects the active children and spaces them by gap. It
 * then centers the background on their average height and scales it by the item count.
 */
using System.Collections.Generic;
using UnityEngine;
using SRD.Core;
using SRD.Utils;

namespace SRDPlayer.Utils
{
    /// <summary>    
    /// Description:
    /// Handles vertical aligning of container objects.
    /// </summary>
    [ExecuteInEditMode]
    public class VerticalLayout3D : MonoBehaviour
    {
        public Transform bg;
        public Transform container;
        public float gap = .1f;
        public float bgScalePerItem = .1f;
        public float padding = 0f;

        [SerializeField]
        private Transform m_pivot;
        [SerializeField]
        private Transform m_pivotWidth;
        [SerializeField]
        private Transform m_pivotHeight;
        [SerializeField]
        private float m_width;
        [SerializeField]
        private float m_height;

            private SRDCameras m_srdCameras;

        void Start()
        {
            m_srdCameras = new SRDCameras(SRDSceneEnvironment.GetSRDManager());
        }


        void Update()
        {
            if (container == null)
            {
                return;
            }

            SetItemPositions();
        }

        void SetItemPositions()
        {
            var items = GetItems();

            if (items.Length > 0)
            {
                // The first item's local position is the anchor. Item i takes its x and z, with y
                // lowered by gap times i, so gap 0.1 with the first item at y 0.5 puts the next
                // items at 0.4 and 0.3.
                var current = items[0].localPosition;
                for (int i = 1; i < items.Length; ++i)
                {
                    var next = current - new Vector3(0, gap * i, 0);
                    items[i].localPosition = next;
                }
            }

            // Modify bg
            if (bg)
            {
                if (items.Length > 0)
                {
                    var pos = bg.position;
                    // The background's y becomes the mean world y of the items, so items at 1, 2
                    // and 3 give 2, while its x and z are kept.
                    pos.y = 0;
                    for (int i = 0; i < items.Length; ++i)
                    {
                        pos.y += items[i].position.y;
                    }
                    pos.y /= items.Length;
                    bg.position = pos;
                }

                var scale = bg.localScale;
                // With no active items the height is just padding; three items at 0.1 each plus
                // padding 0 give 0.3.
                scale.y = items.Length * bgScalePerItem + padding;
                bg.localScale = scale;
            }
        }

        Transform[] GetItems()
        {
            List<Transform> t = new List<Transform>();

            for (int i = 0; i < container.childCount; i++)
            {
                // activeSelf checks only the child's own flag, not whether one of its parents is
                // inactive.
                if (container.GetChild(i).gameObject.activeSelf)
                {
                    t.Add(container.GetChild(i));
                }
            }

            return t.ToArray();
        }

        private void SetPanelPosition()
        {
            Vector3 position = Input.mousePosition;
            Vector3 pos = m_srdCameras.ScreenToWorldPoint(position);
            pos.z = transform.position.z;
            transform.position = pos;
            var pW = (Vector3) m_srdCameras.WorldToSRDScreenPoint(m_pivotWidth.position);
            var pH = (Vector3) m_srdCameras.WorldToSRDScreenPoint(m_pivotHeight.position);
            if (pW.x > 3840f)
            {
                pos.x -= m_width;
            }
            if (pH.y < 0)
            {
                pos.y += m_height;
            }
            transform.position = pos;
        }
    }
}
