/*
 * Makes a set of 3D box colliders act as buttons for one menu category, reporting hover and click
 * by index through UnityEvents. Each frame that category is active, it takes the first pointer
 * raycast hit whose collider sits under a controller of the same category. It then looks that
 * collider's index up in the option colliders. A left press followed by a release within the click
 * threshold, with the release over a listed collider, fires the click with that index.
 */
using System;
using SRD.Core;
using SRD.Utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SRDPlayer.MouseSupport
{
    public class MouseControllerFor3DButtons : MonoBehaviour
    {
        public MenuCategory menu => m_menuCategory;
        [SerializeField]
        [Tooltip("Menu category to which these buttons belong to")]
        private MenuCategory m_menuCategory;
        [SerializeField]
        [Tooltip("Colliders that work as buttons in 3D")]
        private BoxCollider[] m_optionColliders;
        [SerializeField]
        [Tooltip("Layer in which colliders are present")]
        private LayerMask m_raycastMask;
        [SerializeField]
        [Tooltip("Should the options highlight when hovered?")]
        private bool m_highlightOnOver;
        private Color m_color = Color.cyan;

        [Header("Events")]
        [SerializeField]
        private UnityEvent<int> m_OnHover;
        [SerializeField]
        private UnityEvent<int> m_OnClick;

        [Header("OnlySR1")]
        public bool _onlySR1Enabled;
        /// <summary>
        /// On SR1 hardware with _onlySR1Enabled set, Start swaps these in as the option colliders,
        /// so event indices then refer to this array.
        /// </summary>
        public BoxCollider[] _onlySR1EnabledColliders;

        private SRDCameras m_srdCameras;
        private float m_mouseDownTime;
        /// <summary>
        /// Index hovered in the previous frame, or -1 when the pointer was over no listed collider.
        /// </summary>
        private int m_currentIndex = -1;
        private Vector3 m_mousePosition => Input.mousePosition;

        private void Start()
        {
            m_srdCameras = new SRDCameras(SRDSceneEnvironment.GetSRDManager());

            if (Controls.SRTypeCheck() == Controls.SRDType.SR1)
            {
                if (_onlySR1Enabled)
                {
                    m_optionColliders = _onlySR1EnabledColliders;
                }
            }
        }

        private void Update()
        {
            if (!MouseSettings.supportEnabled)
            {
                return;
            }
            if (Singleton<MenuController>.Instance.ActiveMenuCategory != m_menuCategory)
            {
                return;
            }
            var _collider = PerformRaycast();

            var _indexOfCollider = GetIndexOfCOllider(_collider);

            // Off the buttons, the press time is cleared too. A press made elsewhere and released
            // over a button then fails the threshold test, since the time since 0 is large.
            if (_indexOfCollider == -1)
            {
                m_mouseDownTime = 0.0f;
                m_currentIndex = -1;
                return;
            }

            // Hover fires only from the second consecutive frame on a listed collider, because
            // m_currentIndex is still -1 on the first.
            if (m_highlightOnOver && m_currentIndex != -1)
            {
                m_OnHover?.Invoke(_indexOfCollider);
            }

            if (m_currentIndex != _indexOfCollider)
            {
                m_currentIndex = _indexOfCollider;
            }

            if (Input.GetMouseButtonDown(0))
            {
                m_mouseDownTime = Time.time;
            }
            if (Input.GetMouseButtonUp(0))
            {
                if (Time.time - m_mouseDownTime <= MouseSettings.clickThreshold)
                {
                    m_OnClick?.Invoke(_indexOfCollider);
                }
            }
        }

        private Collider PerformRaycast()
        {
            // Hits are checked in array order. The first one owned by a controller of this
            // category decides, even when its collider is not in this controller's list, which
            // then yields index -1.
            var _hitInfos = Singleton<Pointer>.Instance.GetRaycastHits();
            for (int i = 0; i < _hitInfos.Length; i++)
            {
                if (_hitInfos[i].collider != null)
                {
                    var _script = _hitInfos[i].collider.transform.GetComponentInParent<MouseControllerFor3DButtons>();
                    if (_script && _script.m_menuCategory == m_menuCategory)
                    {
                        // While MouseIdleDetector reports an idle mouse, every hit is dropped, so
                        // no hover or click fires.
                        if (MouseIdleDetector.isMouseActive == false)
                        {
                            return null;
                        }
                        else
                        {
                            return _hitInfos[i].collider;
                        }
                    }
                }
            }
            return null;
        }

        private int GetIndexOfCOllider(Collider _collider)
        {
            var _colliders = m_optionColliders;
            // Array.IndexOf returns -1 for null or an unlisted collider.
            return Array.IndexOf(_colliders, _collider);
        }
    }
}
