/*
 * Turns mouse drags and the scroll wheel into move, rotate and scale requests, which it sends to
 * Controls each frame. This happens only in single view, demo play and demo preview, and only when
 * the pointer is not over the mini menu UI. Movement uses the change in the pointer object's local
 * position since the last processed frame, while rotation size comes from the screen pixel change.
 * On Windows the SRD window must also be in the foreground. Losing focus clears
 * isActiveMainDisplay, and a click inside the display area restores it after a short delay without
 * moving the model.
 */
using System.Collections.Generic;
using SRD.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.InteropServices;

namespace SRDPlayer.MouseSupport
{
    public class ModelControlByMouse : MonoBehaviour
    {
        private Vector3 m_prevMousePosition;
        private Vector3 m_prevMouseScreenPosition;
        /// <summary>
        /// Category from the previous processed frame, used to notice leaving an options menu.
        /// </summary>
        MenuCategory preActiveMenuCategory;
        /// <summary>
        /// Kept between frames so a drag that began on the mini menu stays blocked while a button
        /// is held.
        /// </summary>
        bool mouseMiniMenuOver;
        PointerEventData pointData;

        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        private static extern System.IntPtr GetForegroundWindow();

        public bool isActiveMainDisplay = true;

        private SRDCameras _srdCameras;
        private SRDManager _srdManager;
        private System.IntPtr mainActiveWindow;

        [SerializeField]
        private float m_zoomSensitivity = 1.0f;

        /// <summary>
        /// Vector3 is a struct, so each handler starts from its own zero copy.
        /// </summary>
        private Vector3 m_vectorZero = new Vector3(0, 0, 0);
        private MenuController m_menuController => Singleton<MenuController>.Instance;
        private Vector3 m_mouseScreenPosition => Input.mousePosition;
        private Vector3 m_mousePosition => Singleton<Pointer>.Instance.transform.localPosition;
        private bool leftClick => Input.GetMouseButtonDown(0);
        private bool rightClick => Input.GetMouseButtonDown(1);
        private bool middleClick => Input.GetMouseButtonDown(2);

        private void Awake()
        {
            pointData = new PointerEventData(EventSystem.current);
        }

        private void Start()
        {
            _srdManager = SRD.Utils.SRDSceneEnvironment.GetSRDManager();
            _srdCameras = new SRDCameras(_srdManager);
            mainActiveWindow = _srdCameras.GetSrdDisplayHundle();
        }

        private void Update()
        {
            // The mouse's screen point is mapped through the cameras into SRD screen coordinates,
            // then tested against the display bounds below.
            var _mousePosVec = _srdCameras.WorldToSRDScreenPoint(_srdCameras.ScreenToWorldPoint(m_mouseScreenPosition));
            // Any other foreground window marks the SRD display inactive (Windows alone has
            // user32). The flag returns to true only through ActivateSrdDisplay.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) && GetForegroundWindow() != mainActiveWindow)
            {
                isActiveMainDisplay = false;
            }
            if (!MouseSettings.supportEnabled)
            {
                return;
            }
            // Leaving either options menu resyncs the previous positions and skips one frame. This
            // keeps the pointer travel made inside the menu from being applied to the model.
            if (preActiveMenuCategory != m_menuController.ActiveMenuCategory)
            {
                if (preActiveMenuCategory == MenuCategory.SINGLEVIEWOPTIONSMENU || preActiveMenuCategory == MenuCategory.DEMOPLAYOPTIONSMENU)
                {
                    preActiveMenuCategory = m_menuController.ActiveMenuCategory;
                    m_prevMousePosition = m_mousePosition;
                    m_prevMouseScreenPosition = m_mouseScreenPosition;
                    return;
                }
            }

            //update preActiveMenuCategory
            preActiveMenuCategory = m_menuController.ActiveMenuCategory;

            //Check if we are in the right menu category
            if (m_menuController.ActiveMenuCategory != MenuCategory.SINGLEVIEW && m_menuController.ActiveMenuCategory != MenuCategory.DEMOPLAY
                && m_menuController.ActiveMenuCategory != MenuCategory.DEMOPREVIEW)
            {
                //ignore
                return;
            }

            if (HoverMiniMenuUI())
            {
                return;
            }

            // All three handlers read the same previous positions, which advance only at the end
            // of a fully processed frame. After any early return above, the next delta therefore
            // spans back to the last processed frame.
            var _moveVector = HandleMove();
            var _rotateVector = HandleRotate();
            var _scaleValue = HandleScale();
            var _activatingDisplay = false;

            //Bring Main SRD Window to foreground
            if (leftClick || rightClick || middleClick)
            {
                // Only a click whose SRD screen point lies strictly between 0 and 3840
                // horizontally and between 1 and 2160 vertically counts as a click on the display.
                if (isActiveMainDisplay == false && _mousePosVec.x < 3840 && _mousePosVec.x > 0
                    && _mousePosVec.y < 2160 && _mousePosVec.y > 1)
                {
                    // Delayed by 0.1 s. Until it runs, isActiveMainDisplay stays false and the
                    // model ignores input.
                    Invoke("ActivateSrdDisplay", 0.1f);
                    _activatingDisplay = true;
                }
            }

            // The activating click itself never moves the model.
            if (!_activatingDisplay && isActiveMainDisplay)
            {
                Singleton<Controls>.Instance.MoveRotateScaleModel(_moveVector, _rotateVector, _scaleValue);
            }

            m_prevMousePosition = m_mousePosition;
            m_prevMouseScreenPosition = m_mouseScreenPosition;
        }

        private void ActivateSrdDisplay()
        {
            isActiveMainDisplay = true;
        }
        private Vector3 HandleMove()
        {
            var _moveVector = m_vectorZero;
            // Pixel change is scaled so a full screen width or height counts as 370. On 1920x1080,
            // a 96 px horizontal change gives 18.5.
            float distancedivision = Mathf.Abs(m_mouseScreenPosition.x - m_prevMouseScreenPosition.x) * 370.0f / Screen.width;
            float distancedivisionY = Mathf.Abs(m_mouseScreenPosition.y - m_prevMouseScreenPosition.y) * 370.0f / Screen.height;
            // A left drag moves in x and z from the pointer object's local x and y change.
            if (Input.GetMouseButton(0))
            {
                //Move On Screen
                _moveVector.x = m_mousePosition.x - m_prevMousePosition.x;
                _moveVector.z = m_mousePosition.y - m_prevMousePosition.y;
            }
            else if (Input.GetMouseButton(1))
            {
                // A right drag moves in y only when the scaled vertical change is larger than the
                // horizontal one. Equal values move nothing: 96 and 54 px on 1920x1080 both give
                // 18.5, a ratio of 1. Zero horizontal change gives an infinite ratio and moves,
                // and no change at all gives NaN, which fails the test.
                if((distancedivisionY / distancedivision) > 1.0f)
                { 
                    //Move further and close
                    _moveVector.y = m_mousePosition.y - m_prevMousePosition.y;
                }
            }

            return _moveVector;
        }

        private Vector3 HandleRotate()
        {
            var _rotateVector = m_vectorZero;

            float distancedivision = Mathf.Abs(m_mouseScreenPosition.x - m_prevMouseScreenPosition.x) * 370.0f / Screen.width;
            float distancedivisionY = Mathf.Abs(m_mouseScreenPosition.y - m_prevMouseScreenPosition.y) * 370.0f / Screen.height;

            // Axis signs give the direction and the scaled pixel change gives the size. A middle
            // drag turns about x and y together.
            if (Input.GetMouseButton(1))
            {
                // Mirrors the test in HandleMove: a right drag turns about y only when horizontal
                // change dominates, so one right drag either moves or turns, never both.
                if ((distancedivisionY / distancedivision) < 1.0f)
                {
                    //Left right Rotate Turn's
                    _rotateVector.y = -Mathf.Sign(Input.GetAxis("Mouse X")) * distancedivision;
                }
            }
            else if (Input.GetMouseButton(2))
            {
                //X-Rotate
                _rotateVector.x = Mathf.Sign(Input.GetAxis("Mouse Y")) * distancedivisionY;
                //Y-Rotate
                _rotateVector.y = -Mathf.Sign(Input.GetAxis("Mouse X")) * distancedivision;
            }

            return _rotateVector;
        }

        // Set to true when the mouse is over a GUI element
        bool HoverMiniMenuUI()
        {
            // A fresh UI raycast of everything under the mouse, done each frame.
            List<RaycastResult> results = new List<RaycastResult>();
            pointData.position = Input.mousePosition;

            if (results == null || pointData == null)
            {
                return mouseMiniMenuOver = false;
            }

            EventSystem.current.RaycastAll(pointData, results);

            if (results.Count > 0)
            {
                for (int i = 0; i < results.Count; i++)
                {
                    // Sticky rule: if the previous frame was over the mini menu and any button is
                    // still held, the result stays true even after the pointer has left it.
                    if (mouseMiniMenuOver == true)
                    {
                        if (Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2))
                        {
                            mouseMiniMenuOver = true;
                            break;
                        }
                    }

                    // A hit on the MiniMenu layer counts. Otherwise the result is false unless a
                    // later hit matches.
                    if (results[i].gameObject.layer == LayerMask.NameToLayer("MiniMenu"))
                    {
                        mouseMiniMenuOver = true;
                        break;
                    }
                    else
                    {
                        mouseMiniMenuOver = false;
                    }
                }
            }
            else
            {
                // With nothing under the pointer the same sticky rule applies, so releasing all
                // buttons clears it.
                if (mouseMiniMenuOver == true)
                {
                    if (Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2))
                    {
                        mouseMiniMenuOver = true;
                    }
                    else
                    {
                        mouseMiniMenuOver = false;
                    }
                }
                else
                {
                    mouseMiniMenuOver = false;
                }
            }

            return mouseMiniMenuOver;
        }

        private float HandleScale()
        {
            // A scroll of 0.1 in a 0.016 s frame with sensitivity 1 gives 0.0016.
            return Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * m_zoomSensitivity;
        }
    }
}
