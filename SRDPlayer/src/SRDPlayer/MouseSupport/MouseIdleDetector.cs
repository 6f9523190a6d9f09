/*
 * Hides the mouse pointer after a stretch with no mouse movement, scroll or buttons, and shows it
 * again on the next mouse activity. The static isMouseActive mirrors that state for other scripts,
 * such as the 3D button controller, which ignores hits while it is false.
 */
using UnityEngine;

namespace SRDPlayer.MouseSupport
{
    public class MouseIdleDetector : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_mousePointer;
        [SerializeField]
        private float m_hideDelay = 10.0f;
        [SerializeField]
        private bool m_controlMouseCursor;
        
        /// <summary>
        /// False until the first mouse activity, since statics start false and the pointer counts
        /// as hidden at start.
        /// </summary>
        public static bool isMouseActive;

        private float m_currentTime;
        private bool m_isMousePointerShown = false;

        private void Update()
        {
            if (!MouseSettings.supportEnabled)
            {
                return;
            }
            if (
                Input.GetAxis("Mouse X") == 0 &&
                Input.GetAxis("Mouse Y") == 0 &&
                Input.GetAxis("Mouse ScrollWheel") == 0 &&
                (!Input.GetMouseButtonDown(0)) &&
                (!Input.GetMouseButtonDown(1)) &&
                (!Input.GetMouseButtonDown(2)) &&
                (!Input.GetMouseButton(0)) &&
                (!Input.GetMouseButton(1)) &&
                (!Input.GetMouseButton(2))
                )
            {
                // Idle time builds up frame by frame; at 60 fps, about 600 idle frames reach the
                // default 10 s delay.
                m_currentTime += Time.deltaTime;
                if (m_currentTime >= m_hideDelay)
                {
                    if (m_isMousePointerShown)
                    {
                        EnableOrDisableMousePointer(false);
                    }
                }
            }
            else
            {
                m_currentTime = 0.0f;
                // Shows only on the change, so the pointer object and cursor are not reset every
                // frame.
                if (!m_isMousePointerShown)
                {
                    EnableOrDisableMousePointer(true);
                }
            }
        }

        private void EnableOrDisableMousePointer(bool _enable)
        {
            m_isMousePointerShown = _enable;
            // Without a pointer object, the Controls flag is left unchanged as well.
            if (m_mousePointer)
            {
                m_mousePointer.SetActive(_enable);
                Singleton<Controls>.Instance.m_mousePointerFlag = _enable;
            }

            if (m_controlMouseCursor)
            {
                Cursor.visible = _enable;
            }

            isMouseActive = _enable;
        }
    }
}
