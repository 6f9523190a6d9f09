/*
 * Same scroll-to-selection pattern as ReorderMouseScroll, applied to a theme list with four items
 * in view instead of seven. Initial, run from Start, gathers the Selectables and derives the
 * per-cell step. Wheel input is scaled by a sensitivity, is read only while an assigned
 * UIMouseOver reports the pointer over it, and scrolls in the opposite sign to the reorder list.
 * KeyboardControllerScroll is public and can refetch the items first, for content that changes
 * after Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace SRDPlayer.MouseSupport
{
    public class SelectThemeMouseScroll : MonoBehaviour
    {
        public Action<Selectable> OnSelectableChanged;
        [SerializeField]
        private float m_scrollSpeed = 10f;
        [SerializeField]
        private float m_scrollSensitivity = 5f;
        private ScrollRect m_ScrollRect;
        private Selectable activeSelectable;

        private List<Selectable> m_Selectables = new List<Selectable>();
        private float m_CellScrollDifference;
        private Vector2 m_NextScrollPosition = Vector2.left;
        
        [Header("Arrows")]
        [SerializeField] private GameObject leftArrow;
        [SerializeField] private GameObject rightArrow;

        private Coroutine scrollCoroutine;

        [SerializeField] public UIMouseOver uIMouseOver;

        private void Awake()
        {
            m_ScrollRect = GetComponent<ScrollRect>();
        }

        private void OnEnable()
        {
            Controls.LeftButtonPressedAction += NavigateLeftOrRight;
            Controls.RightButtonPressedAction += NavigateLeftOrRight;

            // On the first enable this runs before Start has filled the list, so nothing happens;
            // on later enables it snaps to the current selection.
            KeyboardControllerScroll(true);
        }

        private void OnDisable()
        {
            Controls.LeftButtonPressedAction -= NavigateLeftOrRight;
            Controls.RightButtonPressedAction -= NavigateLeftOrRight;
        }

        private void Start()
        {
            Initial();
        }

        public void Initial()
        {
            if (m_ScrollRect)
                m_ScrollRect.content.GetComponentsInChildren(m_Selectables);

            // Four items or fewer fit in view and give a zero step.
            if(m_Selectables.Count > 4)
            {
                // For example, 9 items give a step of 1 / (9 - 4) = 0.2.
                m_CellScrollDifference = 1f / (m_Selectables.Count - 4);
            }
            else
            {
                m_CellScrollDifference = 0;
            }
        }

        private void Update()
        {
            // When a UIMouseOver is assigned, the wheel and arrows update only while the pointer
            // is over it, and the arrows keep their last state otherwise.
            if(uIMouseOver != null)
            {
               
                if(uIMouseOver.mouseOver)
                {
                    // Sensitivity scales the raw wheel axis, so a notch of 0.1 times 5 = 0.5 aims
                    // half a cell away; MouseWheelScroll covers part of that each frame.
                    float _scrollInput = Input.GetAxis("Mouse ScrollWheel") * this.m_scrollSensitivity;
                    if (_scrollInput != 0)
                    {
                        MouseWheelScroll(_scrollInput);
                    }

                    leftArrow.SetActive(m_Selectables.Count > 4 && m_ScrollRect.normalizedPosition.x > 0.08f);
                    rightArrow.SetActive(m_Selectables.Count > 4 && m_ScrollRect.normalizedPosition.x < 0.9999f);
                }
            }
            else
            {
                float _scrollInput = Input.GetAxis("Mouse ScrollWheel") * this.m_scrollSensitivity;
                if (_scrollInput != 0)
                {
                    MouseWheelScroll(_scrollInput);
                }

                leftArrow.SetActive(m_Selectables.Count > 4 && m_ScrollRect.normalizedPosition.x > 0.08f);
                rightArrow.SetActive(m_Selectables.Count > 4 && m_ScrollRect.normalizedPosition.x < 0.9999f);
            }
        }

       
        public void KeyboardControllerScroll(bool quickScroll, bool _fetchSelectables = false)
        {
            int _activeSelectableIndex = -1;
            Selectable selectable = EventSystem.current.currentSelectedGameObject ?
                EventSystem.current.currentSelectedGameObject.GetComponent<Selectable>() : null;

            // Refetches when the content has changed, so both the index lookup and the step match
            // the new item count.
            if (_fetchSelectables)
            {
                m_ScrollRect.content.GetComponentsInChildren(m_Selectables);
                m_CellScrollDifference = m_Selectables.Count > 4 ? 1f / (m_Selectables.Count - 4) : 0;

            }

            if (selectable)
            {
                _activeSelectableIndex = m_Selectables.IndexOf(selectable);
            }

            if (_activeSelectableIndex > -1)
            {
                // Keeps the selection three cells in: with 9 items, index 6 targets 3 * 0.2 = 0.6,
                // and any index up to 3 targets 0.
                int _smoothActiveSelectableIndex = _activeSelectableIndex - 3 > 0 ? _activeSelectableIndex - 3 : 0;

                if (quickScroll)
                {
                    m_ScrollRect.normalizedPosition = new Vector2(_smoothActiveSelectableIndex * m_CellScrollDifference, 0);
                    m_NextScrollPosition = m_ScrollRect.normalizedPosition;
                }
                else
                {
                    m_NextScrollPosition = new Vector2(_smoothActiveSelectableIndex * m_CellScrollDifference,0);
                }

                if (activeSelectable != m_Selectables[_activeSelectableIndex])
                {
                    activeSelectable = m_Selectables[_activeSelectableIndex];
                }

                // Raised even when the selection is unchanged.
                OnSelectableChanged?.Invoke(m_Selectables[_activeSelectableIndex]);
            }
        }
        
        /// <summary>
        /// A positive axis moves toward the start. With step 0.2, input 0.5, speed 10 and a 0.02 s
        /// frame, the aim is 0.1 back, and Lerp covers 20% of that, which is 0.02, this frame.
        /// </summary>
        private void MouseWheelScroll(float _scrollInput)
        {
            m_ScrollRect.normalizedPosition = Vector2.Lerp(m_ScrollRect.normalizedPosition, 
                new Vector2(m_ScrollRect.normalizedPosition.x - m_CellScrollDifference * _scrollInput, 0), m_scrollSpeed * Time.deltaTime);
        }

        private void NavigateLeftOrRight()
        {
            if (m_Selectables.Count > 0)
            {
                KeyboardControllerScroll(false);
            }

            // Restarting replaces any unfinished ease, so only one coroutine drives the position.
            if (scrollCoroutine != null)
            {
                StopCoroutine(scrollCoroutine);
            }

            scrollCoroutine = StartCoroutine(IKeyboardScroll());
        }

        /// <summary>
        /// Roughly a 0.1 s ease from the position at start to m_NextScrollPosition; Lerp clamps the
        /// final overshooting step.
        /// </summary>
        private IEnumerator IKeyboardScroll()
        {
            float _t = 0.0f;
            float _time = 0.1f;

            Vector2 _startPosition = m_ScrollRect.normalizedPosition;
            while (_t < 1.0f)
            {
                _t += Time.deltaTime / _time;
                m_ScrollRect.normalizedPosition = Vector2.Lerp(_startPosition, m_NextScrollPosition, _t);
                yield return null;
            }
        }
    }
}
