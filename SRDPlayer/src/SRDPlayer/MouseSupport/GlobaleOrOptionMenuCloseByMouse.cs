/*
 * While mouse support is enabled, closes an open global or options menu when any mouse button is
 * pressed outside the options menu's 3D buttons. Update checks the clicks every frame. When a
 * click closes a menu, the code records in two public static flags whether that click was a left
 * or a right button.
 */
using UnityEngine;

namespace SRDPlayer.MouseSupport
{
    public class GlobaleOrOptionMenuCloseByMouse : MonoBehaviour
    {
        /// <summary>
        /// These flags are written only when a click closes a menu, so they keep their previous
        /// values between closes.
        /// </summary>
        public static bool isMenuOpenWhenLeftClicked = false;
        public static bool isMenuOpenWhenRightClicked = false;

        int m_optionsMenuLayerId;

        private MenuCategory m_activeMenu { get => Singleton<MenuController>.Instance.ActiveMenuCategory; }

        void Start()
        {
            // The layer index is looked up once; Unity's NameToLayer returns -1 if no layer has
            // this name.
            m_optionsMenuLayerId = LayerMask.NameToLayer("OptionsMenu");
        }
        void Update()
        {
            if (MouseSettings.supportEnabled == false)
                return;

            HideGlobalOrOptionsMenu();
        }
        void HideGlobalOrOptionsMenu()
        {
            bool _leftClickDown = Input.GetMouseButtonDown(0);
            bool _rightClickDown = Input.GetMouseButtonDown(1);
            bool _wheelClickDown = Input.GetMouseButtonDown(2);

            if (_leftClickDown || _rightClickDown || _wheelClickDown)
            {
                // A click on the active options menu's own 3D buttons is ignored here, so that
                // menu stays open.
                if (IsMouseOnOptionsMenu())
                    return;

                if (m_activeMenu == MenuCategory.GLOBALMENU)
                {
                    Controls.Instance.ToggleGlobalMenu();
                    isMenuOpenWhenLeftClicked = _leftClickDown;
                    // Example: a right click that closes the global menu sets left false and right
                    // true, while a wheel click sets both flags false.
                    isMenuOpenWhenRightClicked = _rightClickDown;
                }
                else if (m_activeMenu == MenuCategory.EXPLOREOPTIONSMENU || m_activeMenu == MenuCategory.SINGLEVIEWOPTIONSMENU || m_activeMenu == MenuCategory.DEMOPLAYOPTIONSMENU)
                {
                    Controls.Instance.ToggleOptionMenu();
                    isMenuOpenWhenLeftClicked = _leftClickDown;
                    isMenuOpenWhenRightClicked = _rightClickDown;
                }
            }
        }

        bool IsMouseOnOptionsMenu()
        {
            RaycastHit[] _raycastHits = Pointer.Instance.GetRaycastHits();

            // Only the first hit is checked: the result is true when that hit is on the
            // OptionsMenu layer and its parent MouseControllerFor3DButtons belongs to the active
            // menu.
            if (_raycastHits != null && _raycastHits.Length > 0)
                return (_raycastHits[0].collider.gameObject.layer == m_optionsMenuLayerId 
                    && _raycastHits[0].collider.GetComponentInParent<MouseControllerFor3DButtons>().menu == m_activeMenu);

            else
                return false;
        }
    }
}
