/*
 * Runs a right-click context panel on a UI canvas. Each frame Update checks that mouse support is
 * on and that the configured scene and menu are active. It closes the panel when a key or button
 * goes down outside it. It then turns a short right press and release into Show when the click
 * lands on a watched rect, or, when no rects are watched, wherever the 3D raycast in CanShow
 * allows. Show places the panel at the mouse or leaves it in place, and Hide clears item
 * highlights and deactivates it. Every instance found in Start goes into one static array, which
 * HideAll uses to close them together.
 */
using SRD.Core;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;

namespace SRDPlayer.MouseSupport
{
    public abstract class MiniMenuController : MonoBehaviour
    {
        [SerializeField]
        protected MiniMenu m_miniMenu;
        [SerializeField]
        private float m_width = 170.0f;
        /// <summary>
        /// Panel height used by the inside-panel test. When the panel opens at the mouse,
        /// GetPosition overwrites it from the button count, so the inspector value only holds until
        /// then.
        /// </summary>
        [SerializeField]
        private float m_height = 400.0f;
        [SerializeField]
        protected ActiveScene m_scene;
        [SerializeField]
        protected MenuCategory m_menu;
        /// <summary>
        /// When false, IsValid skips the scene check. m_considerMenu does the same for the menu
        /// category.
        /// </summary>
        [SerializeField]
        protected bool m_considerScene;
        [SerializeField]
        protected bool m_considerMenu;
        [SerializeField]
        private RectTransform m_panel;
        /// <summary>
        /// Layers whose 3D hits block a right click in CanShow. The hit object's layer is tested as
        /// one bit: a hit on layer 8 with bit 256 set in the mask gives false.
        /// </summary>
        [SerializeField]
        private LayerMask m_layersToAvoidRightClick;
        [SerializeField]
        private bool m_showAtMouseLocation;
        [SerializeField]
        private float m_scrollSensitivity = 1.0f;
        /// <summary>
        /// Rects that open the panel when right-clicked. With an empty array the panel may open
        /// wherever CanShow allows. A non-empty array limits opening to clicks on these rects.
        /// </summary>
        [SerializeField]
        protected RectTransform[] m_rectsToDetectRightClickOn;
        /// <summary>
        /// Serialized so the hover result from the last Update shows in the inspector; the code
        /// only writes it.
        /// </summary>
        [SerializeField]
        private bool m_mouseOnRect;
        /// <summary>
        /// Margins in canvas units kept free at the right and bottom edges when GetPosition flips
        /// the panel.
        /// </summary>
        private float m_rightOffset = 180.0f;
        private float m_bottomOffset = 180.0f;
        [Tooltip("Arrange the elements in the order they appear in the context menu")]
        [SerializeField]
        private UI_Highlight[] m_contextMenuItemHighlights;

        /// <summary>
        /// Set only when a right click lands on a watched rect, and kept until the next such click.
        /// </summary>
        protected RectTransform m_rectClickedOn;
        /// <summary>
        /// Every instance's Start refills this with the controllers found at that moment.
        /// </summary>
        private static MiniMenuController[] m_miniMenus;
        private SRDCameras m_srdCameras;
        private float m_mouseDownTime;
        private RectTransform m_canvasRect;
        private GridLayoutGroup m_gridLayout;
        private float m_canvasWidth;
        private float m_canvasHeight;
        private Vector3 m_mousePosition => Input.mousePosition;

        protected virtual void Start()
        {
            // Canvas size is cached once here from the panel's parent and reused by
            // IsMouseInsidePanel and GetPosition.
            m_miniMenus = FindObjectsOfType<MiniMenuController>();
            m_srdCameras = new SRDCameras(SRD.Utils.SRDSceneEnvironment.GetSRDManager());
            m_canvasRect = m_panel.parent.GetComponent<RectTransform>();
            m_canvasWidth = m_canvasRect.sizeDelta.x;
            m_canvasHeight = m_canvasRect.sizeDelta.y;
            m_gridLayout = m_panel.GetComponent<GridLayoutGroup>();
        }

        protected virtual void Update()
        {
            if (!MouseSettings.supportEnabled)
            {
                return;
            }
            // When this controller's scene or menu is no longer active, an open panel is closed
            // and all input is ignored.
            if (!IsValid())
            {
                if (m_panel.gameObject.activeSelf)
                {
                    Hide();
                }
                return;
            }

            // Runs before click handling. A right press outside the panel counts as anyKeyDown and
            // closes it, and the matching release can then reopen it at the new spot.
            if (ShouldHide())
            {
                Hide();
            }

            var _isMouseOnRect = IsMouseOnAnyRect(m_rectsToDetectRightClickOn, out var _rect);
            m_mouseOnRect = _isMouseOnRect;

            //Ignore anything if the mouse is hovering over other canvas element
            if (EventSystem.current.IsPointerOverGameObject())
            {
                // Watched rects are UI elements too, so hovering one must still let the click
                // through. Any other UI under the pointer ends the update before the press time is
                // recorded.
                if (!_isMouseOnRect)
                {
                    return;
                }
            }

            if (Input.GetMouseButtonDown(1))
            {
                m_mouseDownTime = Time.time;
            }
            if (Input.GetMouseButtonUp(1))
            {
                // A click counts only if release follows press within MouseSettings.clickThreshold
                // seconds. With 0.2, a press at 5.00 and release at 5.15 counts, while a 0.3
                // second hold does not.
                if (Time.time - m_mouseDownTime <= MouseSettings.clickThreshold)
                {
                    RightMouseClicked(_rect, _isMouseOnRect);
                }
                // Cleared only after RightMouseClicked, so Show during this same release still
                // sees a set flag and stays closed.
                GlobaleOrOptionMenuCloseByMouse.isMenuOpenWhenRightClicked = false;
            }
        }

        protected virtual bool IsValid()
        {
            // Both checks are optional; with both flags false every scene and menu passes.
            return (!m_considerScene || Singleton<MenuController>.Instance.ActiveScene == m_scene) && (!m_considerMenu || Singleton<MenuController>.Instance.ActiveMenuCategory == m_menu);
        }

        private bool ShouldHide()
        {
            if (!m_panel.gameObject.activeSelf)
                return false;

            var _inputDown = Input.anyKeyDown;
            // Uses the panel's own anchored center and size, so a press on the open panel's
            // buttons does not close it.
            var _ignoreHide = IsMouseInsidePanel(m_panel.anchoredPosition, m_width, m_height);

            //Hide if mouse is not on the panel and any key is clicked
            if (_inputDown && !_ignoreHide)
            {
                return true;
            }
            return false;
        }

        private bool IsMouseInsidePanel(Vector2 _anchoredPosition, float _width, float _height)
        {
            // Moves the mouse from pixels measured from the bottom-left to coordinates centered on
            // the canvas, and the bounds are inclusive. With a 1920x1080 canvas, a panel centered
            // at (755, -280) and 170 wide covers x from 670 to 840. A mouse at pixel x 1800 maps
            // to 840, which is still inside.
            var _localMousePosition = m_mousePosition - new Vector3(m_canvasWidth / 2.0f, m_canvasHeight / 2.0f, 0.0f);

            if (_localMousePosition.x > _anchoredPosition.x + _width / 2.0f)
            {
                return false;
            }
            if (_localMousePosition.x < _anchoredPosition.x - _width / 2.0f)
            {
                return false;
            }
            if (_localMousePosition.y > _anchoredPosition.y + _height / 2.0f)
            {
                return false;
            }
            if (_localMousePosition.y < _anchoredPosition.y - _height / 2.0f)
            {
                return false;
            }

            return true;
        }

        private bool IsMouseOnAnyRect(RectTransform[] _rects, out RectTransform _rect)
        {
            // Returns the first rect in array order that contains the mouse, so overlapping rects
            // resolve to the earlier entry.
            for (int _i = 0; _i < _rects.Length; _i++)
            {
                if (IsMouseOnrect(_rects[_i]))
                {
                    _rect = _rects[_i];
                    return true;
                }
            }

            _rect = null;
            return false;
        }

        public bool IsMouseOnrect(RectTransform _rect)
        {
            if (_rect == null)
            {
                return false;
            }

            // Corners are brought into the local space of the rect's parent canvas so they can go
            // through the same centered test as the panel.
            var _referenceRectTrans = _rect.GetComponentInParent<Canvas>().GetComponent<RectTransform>();

            var _corners = new Vector3[4];
            _rect.GetWorldCorners(_corners);

            for (int _i = 0; _i < 4; _i++)
            {
                _corners[_i] = _referenceRectTrans.InverseTransformPoint(_corners[_i]);
            }

            // GetWorldCorners orders them bottom-left, top-left, top-right, bottom-right. So
            // corner 0 to 3 gives the width, 0 to 1 the height, and the midpoint of 0 and 2 the
            // center.
            var _width = Vector3.Distance(_corners[0], _corners[3]);
            var _height = Vector3.Distance(_corners[0], _corners[1]);
            var _center = Vector3.Lerp(_corners[0], _corners[2], 0.5f);

            return IsMouseInsidePanel(_center, _width, _height);
        }

        private void RightMouseClicked(RectTransform _rect, bool _isMouseOnRect)
        {
            //To show on + directly if nothing exists
            //Otherwise only if beside this is hovered upon
            if (_isMouseOnRect)
            {
                m_rectClickedOn = _rect;
                Show();
            }
            else
            {
                // A click beside the watched rects opens nothing. Only a controller with no
                // watched rects falls back to the raycast test.
                if (m_rectsToDetectRightClickOn.Length == 0)
                {
                    if (CanShow())
                    {
                        Show();
                    }
                }
            }
        }

        private bool CanShow()
        {
            // Casts from the mouse through the SRD cameras; hitting nothing allows the panel.
            if (Physics.Raycast(m_srdCameras.ScreenPointToRay(m_mousePosition), out var _hitInfo))
            {
                if (_hitInfo.transform.gameObject.GetComponentInParent<Menu>())
                {
                    var _menuCategoryRayCast = _hitInfo.transform.gameObject.GetComponentInParent<Menu>().m_MenuCategory;
                    var _activeMenu = Singleton<MenuController>.Instance.ActiveMenuCategory;

                    // A hit on one of these four option menus while a different category is active
                    // allows the panel, even if the hit's layer is in the avoid mask.
                    if ((_menuCategoryRayCast == MenuCategory.GLOBALMENU && _activeMenu != MenuCategory.GLOBALMENU) ||
                        (_menuCategoryRayCast == MenuCategory.EXPLOREOPTIONSMENU && _activeMenu != MenuCategory.EXPLOREOPTIONSMENU) ||
                        (_menuCategoryRayCast == MenuCategory.SINGLEVIEWOPTIONSMENU && _activeMenu != MenuCategory.SINGLEVIEWOPTIONSMENU) ||
                        (_menuCategoryRayCast == MenuCategory.DEMOPLAYOPTIONSMENU && _activeMenu != MenuCategory.DEMOPLAYOPTIONSMENU))
                    {
                        return true;
                    }
                    //Specifically to handle context menu stay active
                    //Otherwise the context menu will disappear, whenever
                    //right clicked on the options.
                    //Don't disappear when right-clicking on option menu items
                }
                //return false if right click on our 3d Options
                return (((int)m_layersToAvoidRightClick & (1 << _hitInfo.transform.gameObject.layer)) == 0);
            }
            return true;
        }

        protected void Show()
        {
            // A menu that was open at the time of this right click blocks the panel. Update clears
            // the flag after the click is handled.
            if (GlobaleOrOptionMenuCloseByMouse.isMenuOpenWhenRightClicked == true)
            {
                return;
            }
            m_panel.anchoredPosition = GetPosition();
            m_panel.gameObject.SetActive(true);
        }

        private Vector2 GetPosition()
        {
            if (m_showAtMouseLocation)
            {
                // Height is button count × cell height + top and bottom padding, so 5 buttons of
                // 60 with 10 and 10 padding give 320. GetComponentsInChildren skips inactive
                // objects by default, so hidden buttons add no height.
                m_height = m_gridLayout.gameObject.GetComponentsInChildren<Button>().Length * m_gridLayout.cellSize.y + m_gridLayout.padding.top + m_gridLayout.padding.bottom;

                // Example with a 1920x1080 canvas, width 170, height 320 and the mouse at (1800,
                // 100): the local point is (840, -440).
                var _localX = m_mousePosition.x - (m_canvasWidth / 2.0f);
                var _localY = m_mousePosition.y - (m_canvasHeight / 2.0f);
                var _localPosition = new Vector3(_localX, _localY, 0.0f);

                //Align right if required
                if (_localPosition.x + m_width > m_canvasWidth / 2.0f - m_rightOffset)
                {
                    // In the example, 840 + 170 passes 960 - 180, so x becomes 670 and the panel
                    // opens to the left of the cursor.
                    _localPosition.x -= m_width;
                }

                //Align Up if required
                if (_localPosition.y - m_height < -m_canvasHeight / 2.0f + m_bottomOffset)
                {
                    // In the example, -440 - 320 falls below -540 + 180, so y becomes -120 and the
                    // panel opens above the cursor.
                    _localPosition.y += m_height;
                }

                // The local point is treated as the panel's top-left corner, so half the size
                // moves it to the center: (670, -120) becomes (755, -280).
                var _adjustedPosition = _localPosition;
                _adjustedPosition.x += m_width / 2.0f;
                _adjustedPosition.y -= m_height / 2.0f;
                return _adjustedPosition;
            }
            // With m_showAtMouseLocation off, the panel reopens at its current anchored position.
            return m_panel.anchoredPosition;
        }

        protected void Hide()
        {
            // Clearing highlights first keeps a hovered item from looking selected the next time
            // the panel opens.
            OnPointerExitHighlight();
            m_panel.gameObject.SetActive(false);
        }

        protected void PerformBackspacePress()
        {
            Singleton<Controls>.Instance.PerformBackspacePress();
        }

        public float GetScrollInput()
        {
            return Input.GetAxis("Mouse ScrollWheel") * m_scrollSensitivity;
        }

        /// <summary>
        /// Reads the static array filled in Start, so at least one controller's Start must have run
        /// before this is called.
        /// </summary>
        public static void HideAll()
        {
            foreach (var _miniMenu in m_miniMenus)
            {
                _miniMenu.Hide();
            }
        }


        //For Higghlighting
        public void OnPointerEnterHighlight(UI_Highlight highlight)
        {
            // Every listed item gets DeHighlight before the given one gets Highlight, so this call
            // leaves only the entered item lit.
            foreach (var _highlights in m_contextMenuItemHighlights)
            {
                _highlights.DeHighlight();
            }
            highlight.Highlight();
        }

        public void OnPointerExitHighlight()
        {
            foreach (var _highlights in m_contextMenuItemHighlights)
            {
                _highlights.DeHighlight();
            }
        }

    }
}
