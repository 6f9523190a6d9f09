/*
 * Turns short left clicks on empty screen space into viewer actions: a click in the left fifth
 * goes to the previous model, one in the right fifth goes to the next, and one in the middle band
 * toggles animation. Update skips frames where mouse support is off, the pointer is over UI, or no
 * quick click has finished, and it swallows the click that closed a menu. Positions are measured
 * from the center of a fixed 3840×2160 area.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using SRDPlayer.Theme;

namespace SRDPlayer.MouseSupport
{
    public class SwitchModelByMouse : MonoBehaviour
    {
        // Private variables
        private Vector3 m_mousePosition;
        private float m_leftEnd;
        private float m_rightEnd;
        /// <summary>
        /// Fixed width and height; Input.mousePosition is shifted by half of each, so x runs from
        /// -1920 to 1920.
        /// </summary>
        private float m_width = 3840;
        private float m_height = 2160;
        private float m_mouseDownTime;
        private float m_screenAreaForSwitchingModel = 0.20f;
        private float m_screenAreaForTogglingAnimationModel = 0.33333334f;

        // Unity functions

        private void Start()
        {
            m_leftEnd = -m_width / 2;
            m_rightEnd = -m_leftEnd;
        }
        private void Update()
        {
            if (!MouseSettings.supportEnabled) return;
            if (EventSystem.current.IsPointerOverGameObject()) return;
            if (!IsLeftMouseClicked()) return;
            // Return if the mouse was just clicked to close the menu
            if (GlobaleOrOptionMenuCloseByMouse.isMenuOpenWhenLeftClicked)
            {
                // The flag is cleared here so that only that one closing click is ignored.
                GlobaleOrOptionMenuCloseByMouse.isMenuOpenWhenLeftClicked = false;
                return;
            }

            m_mousePosition = Input.mousePosition - new Vector3(m_width / 2, m_height / 2, 0);
            // Change the model if the mouse has clicked the left or right portion of the screen
            if (IsMouseInLeftSide(m_screenAreaForSwitchingModel))
            {
                Singleton<Controls>.Instance.GoToPrevModel();
                return;
                
            }
            // Side zones are tested before the center, so where they overlap, model switching
            // wins; for example, raw x 700 lies in the left zone (0 to 768) and in the center band
            // (640 to 3200), and it selects the previous model.
            if (IsMouseInRightSide(m_screenAreaForSwitchingModel))
            {
                Singleton<Controls>.Instance.GoToNextModel();
                return;
            }
            // Toggle the animation if the mouse has clicked the center portion of the scree
            if (IsMouseInCenter(m_screenAreaForTogglingAnimationModel))
            {
                Singleton<Controls>.Instance.ToggleAnimationPlay();
            }
        }

        // Private functions

        private bool IsLeftMouseClicked()
        {
            if (Input.GetMouseButtonDown(0))
            {
                // A click counts only on release, and only if the button went down no more than
                // clickThreshold seconds earlier; the press frame itself returns false.
                m_mouseDownTime = Time.time;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                if (Time.time - m_mouseDownTime <= MouseSettings.clickThreshold) return true;
            }
            return false;
        }

        private bool IsMouseInLeftSide(float _screenAreaPercentage)
        {
            return m_mousePosition.x >= m_leftEnd && m_mousePosition.x <= m_leftEnd + m_width * _screenAreaPercentage;
        }

        private bool IsMouseInRightSide(float _screenAreaPercentage)
        {
            return m_mousePosition.x <= m_rightEnd && m_mousePosition.x >= m_rightEnd - m_width * _screenAreaPercentage;
        }

        private bool IsMouseInCenter(float _screenAreaPercentage)
        {
            // The percentage is applied on each side of center, so 0.33333334 gives about ±1280, a
            // band of about two thirds of the width.
            return m_mousePosition.x >= -m_width * _screenAreaPercentage && m_mousePosition.x <= m_width * _screenAreaPercentage;
        }
    }
}
