/*
 * Keeps a horizontal demo list's scroll position in step with the selected item. Mouse wheel input
 * from the mini menu controller nudges the position a little each frame. Left and right key events
 * instead work out a target from the selected item and tween to it in a coroutine. Init must run
 * after the items change, to refresh the list and the per-cell step. The arrows show only with
 * more than six items and when the view is away from that end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace SRDPlayer.MouseSupport
{
    /// <summary>
    /// Demo-select list; up to six items fit without scrolling.
    /// </summary>
    [RequireComponent(typeof(ScrollRect))]
    public class SelectDemoMouseScroll : MonoBehaviour
    {
        public Action<Selectable> OnSelectableChanged;
        public float scrollSpeed = 10f;
        private ScrollRect m_ScrollRect;
        private Selectable activeSelectable;

        [Header("Dependencies")]
        [SerializeField] private SelectDemoMiniMenuController miniMenuController;
        [SerializeField] private RectTransform selectDemoPanelRectTransform;

        private List<Selectable> m_Selectables = new List<Selectable>();
        private float m_CellScrollDifference;
        /// <summary>
        /// Target of the keyboard tween; it is overwritten before each tween starts.
        /// </summary>
        private Vector2 m_NextScrollPosition = Vector2.left;

        [Header("Arrows")]
        [SerializeField] private GameObject leftArrow;
        [SerializeField] private GameObject rightArrow;

        /// <summary>
        /// Handle of the running tween, so a new key press can stop it before starting another.
        /// </summary>
        private Coroutine scrollCoroutine;

        private void Awake()
        {
            m_ScrollRect = GetComponent<ScrollRect>();
        }

        private void OnEnable()
        {

            // Both keys share one handler because the target comes from the selected item, not
            // from the key direction.
            Controls.LeftButtonPressedAction += NavigateLeftOrRight;
            Controls.RightButtonPressedAction += NavigateLeftOrRight;
        }

        private void OnDisable()
        {

            Controls.LeftButtonPressedAction -= NavigateLeftOrRight;
            Controls.RightButtonPressedAction -= NavigateLeftOrRight;
        }

        private void Start()
        {
            // Collects items so the first lookup can find the selection. The step stays zero until
            // Init runs, so this first jump lands at position 0.
            if(m_ScrollRect)
                m_ScrollRect.content.GetComponentsInChildren(m_Selectables);

            KeyboardControllerScroll(true);
        }

        private void Update()
        {
            // The wheel input comes through the mini menu controller rather than straight from
            // Input.
            float _scrollInput = miniMenuController.GetScrollInput();
            if (_scrollInput != 0) 
            {
                MouseWheelScroll(_scrollInput);
            }

            // The 0.08 and 0.9999 limits hide an arrow once the view is at or near that end.
            leftArrow.SetActive(m_Selectables.Count > 6 && m_ScrollRect.normalizedPosition.x > 0.08f);
            rightArrow.SetActive(m_Selectables.Count > 6 && m_ScrollRect.normalizedPosition.x < 0.9999f);
        }

        public void Init()
        {
            if(m_ScrollRect)
                m_ScrollRect.content.GetComponentsInChildren(m_Selectables);

            // With 10 items each cell step is 1 / (10 - 6) = 0.25; six items or fewer give a zero
            // step.
            m_CellScrollDifference = m_Selectables.Count > 6 ? 1f / (m_Selectables.Count - 6) : 0f;
        }

        private void KeyboardControllerScroll(bool quickScroll)
        {
            int _activeSelectableIndex = -1;
            Selectable selectable = EventSystem.current.currentSelectedGameObject ?
                EventSystem.current.currentSelectedGameObject.GetComponent<Selectable>() : null;
            if (selectable)
            {
                // IndexOf gives -1 when the selected object is not one of these items; then
                // nothing scrolls and no event fires.
                _activeSelectableIndex = m_Selectables.IndexOf(selectable);
            }

            if (_activeSelectableIndex > -1)
            {
                // Keeps the selection about five cells into the view; index 7 scrolls to cell 2,
                // which is 0.5 with 10 items.
                int _smoothActiveSelectableIndex = _activeSelectableIndex - 5 > 0 ? _activeSelectableIndex - 5 : 0;

                if (quickScroll)
                {
                    // A quick scroll jumps straight to the target and stores it, so a later tween
                    // has nothing left to cover.
                    m_ScrollRect.normalizedPosition = new Vector2(_smoothActiveSelectableIndex * m_CellScrollDifference, 0);
                    m_NextScrollPosition = m_ScrollRect.normalizedPosition;
                }
                else
                {
                    m_NextScrollPosition = new Vector2(_smoothActiveSelectableIndex * m_CellScrollDifference, 0);
                }

                if (activeSelectable != m_Selectables[_activeSelectableIndex])
                {
                    activeSelectable = m_Selectables[_activeSelectableIndex];
                }

                // Raised on every call that finds an item, even when that item was already active.
                OnSelectableChanged?.Invoke(m_Selectables[_activeSelectableIndex]);
            }
        }

        private void MouseWheelScroll(float _scrollInput)
        {
            // Skips wheel scrolling when every item already fits.
            if (m_Selectables.Count < 7)
                return;

            // Each frame covers scrollSpeed * deltaTime of the gap to the target. With speed 10 at
            // 60 fps that is about a sixth of one cell step times the wheel input.
            m_ScrollRect.normalizedPosition = Vector2.Lerp(m_ScrollRect.normalizedPosition, 
                new Vector2(m_ScrollRect.normalizedPosition.x + m_CellScrollDifference * _scrollInput, 0), scrollSpeed * Time.deltaTime);
        }

        private void NavigateLeftOrRight()
        {
            if (m_Selectables.Count > 0)
            {
                KeyboardControllerScroll(false);
            }

            // Stops the running tween so two coroutines never write normalizedPosition at once.
            if (scrollCoroutine != null)
            {
                StopCoroutine(scrollCoroutine);
            }

            scrollCoroutine = StartCoroutine(IKeyboardScroll());
        }

        private IEnumerator IKeyboardScroll()
        {
            float _t = 0.0f;
            float _time = 0.1f;

            // Starting from the current position lets a restarted tween carry on from wherever the
            // last one stopped.
            Vector2 _startPosition = m_ScrollRect.normalizedPosition;
            while (_t < 1.0f)
            {
                // 0.1 seconds per tween; the final frame can overshoot _t = 1.
                _t += Time.deltaTime / _time;
                m_ScrollRect.normalizedPosition = Vector2.Lerp(_startPosition, m_NextScrollPosition, _t);
                yield return null;
            }
        }
    }
}
