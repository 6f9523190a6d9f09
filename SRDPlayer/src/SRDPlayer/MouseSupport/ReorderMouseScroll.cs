/*
 * Scrolls a horizontal ScrollRect of reorderable demo items in response to the mouse wheel and the
 * left/right controls, and shows edge arrows. Start and Init collect every Selectable under the
 * content. Only Init derives the per-cell step, so before Init runs the step is zero and every
 * computed target is 0. KeyboardControllerScroll turns the EventSystem's selected item into a
 * target position, which is either snapped or eased there by the IKeyboardScroll coroutine that
 * NavigateLeftOrRight starts. The hit-test helpers compare the mouse with rects in canvas space to
 * choose a gap between items as a reorder cursor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace SRDPlayer.MouseSupport
{
    [RequireComponent(typeof(ScrollRect))]
    public class ReorderMouseScroll : MonoBehaviour
    {
        /// <summary>
        /// Raised with the selected item every time KeyboardControllerScroll finds it in the list,
        /// even when it has not changed.
        /// </summary>
        public Action<Selectable> OnSelectableChanged;
        public float scrollSpeed = 10f;
        private ScrollRect m_ScrollRect;
        private Selectable activeSelectable;

        [Header("Dependencies")]
        [SerializeField] private ReorderMiniMenuController miniMenuController;
        [SerializeField] private RectTransform selectDemoPanelRectTransform;

        private List<Selectable> m_Selectables = new List<Selectable>();
        private float m_CellScrollDifference;
        /// <summary>
        /// Target that IKeyboardScroll eases toward; KeyboardControllerScroll overwrites it
        /// whenever it finds the selection.
        /// </summary>
        private Vector2 m_NextScrollPosition = Vector2.left;

        [Header("Arrows")]
        [SerializeField] private GameObject leftArrow;
        [SerializeField] private GameObject rightArrow;

        private Coroutine m_scrollCoroutine;

        private void Awake()
        {
            m_ScrollRect = GetComponent<ScrollRect>();
        }

        private void OnEnable()
        {

            // Both directions share one handler, because the target comes from whichever item the
            // EventSystem has selected, not from which button was pressed.
            Controls.LeftButtonPressedAction += NavigateLeftOrRight;
            Controls.RightButtonPressedAction += NavigateLeftOrRight;
        }

        private void OnDisable()
        {

            // Mirrors OnEnable so that re-enabling does not subscribe the handler twice and a
            // disabled scroller ignores the buttons.
            Controls.LeftButtonPressedAction -= NavigateLeftOrRight;
            Controls.RightButtonPressedAction -= NavigateLeftOrRight;
        }

        private void Start()
        {
                if(m_ScrollRect)
                    m_ScrollRect.content.GetComponentsInChildren(m_Selectables);

                KeyboardControllerScroll(true);
        }

        private void Update()
        {
            // The click position is not checked, so any left click acts while the reorder menu is
            // active and its context canvas is hidden.
            if(Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.DEMOREORDER && !Singleton<DemoListReorder>.Instance.contextMenuSelectDemoBackCanvas.activeSelf)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Singleton<DemoListReorder>.Instance.OnClickGoToDemoCreate();
                }
            }
           

            // Only nonzero input moves the list; the mini menu controller decides what counts as
            // wheel input.
            float _scrollInput = miniMenuController.GetScrollInput();
            if (_scrollInput != 0)
            {
                MouseWheelScroll(_scrollInput);
            }

            // Arrows appear only when more than seven items exist; the left one hides near the
            // start below 0.08, and the right one stays until the position is practically at 1.
            leftArrow.SetActive(m_Selectables.Count > 7 && m_ScrollRect.normalizedPosition.x > 0.08f);
            rightArrow.SetActive(m_Selectables.Count > 7 && m_ScrollRect.normalizedPosition.x < 0.9999f);
        }

        public void Init()
        {
            if(m_ScrollRect)
                m_ScrollRect.content.GetComponentsInChildren(m_Selectables);

            // One cell step in normalized scroll units: with 12 items there are 5 hidden cells, so
            // each step is 1 / (12 - 7) = 0.2. With seven or fewer items nothing scrolls, so the
            // step is zero.
            m_CellScrollDifference = m_Selectables.Count > 7 ? 1f / (m_Selectables.Count - 7) : 0f;

            AddClickListenersOnSelectables();
        }

        private void AddClickListenersOnSelectables()
        {
        }

        private void KeyboardControllerScroll(bool quickScroll)
        {
            int _activeSelectableIndex = -1;
            Selectable selectable = EventSystem.current.currentSelectedGameObject ?
                EventSystem.current.currentSelectedGameObject.GetComponent<Selectable>() : null;
            if (selectable)
            {
                _activeSelectableIndex = m_Selectables.IndexOf(selectable);
            }

            if (_activeSelectableIndex > -1)
            {
                // Keeps the selection about five cells in from the left edge: with 12 items (step
                // 0.2), index 8 targets 3 * 0.2 = 0.6, and any index up to 5 targets 0.
                int _smoothActiveSelectableIndex = _activeSelectableIndex - 5 > 0 ? _activeSelectableIndex - 5 : 0;

                if (quickScroll)
                {
                    // Snaps and stores the same value as the target, so a later coroutine finds
                    // nothing left to move.
                    m_ScrollRect.normalizedPosition = new Vector2(_smoothActiveSelectableIndex * m_CellScrollDifference, 0);
                    m_NextScrollPosition = m_ScrollRect.normalizedPosition;
                }
                else
                {
                    // Only records the target; the coroutine started by NavigateLeftOrRight
                    // performs the motion.
                    m_NextScrollPosition = new Vector2(_smoothActiveSelectableIndex * m_CellScrollDifference, 0);
                }

                if (activeSelectable != m_Selectables[_activeSelectableIndex])
                {
                    activeSelectable = m_Selectables[_activeSelectableIndex];
                }

                OnSelectableChanged?.Invoke(m_Selectables[_activeSelectableIndex]);
            }
        }

        /// <summary>
        /// A positive input moves right. For example, with step 0.2, input 1, speed 10 and a 0.016
        /// s frame, the aim is 0.2 ahead, and Lerp covers 16% of that, which is 0.032, this frame.
        /// </summary>
        private void MouseWheelScroll(float _scrollInput)
        {
            // Each frame covers only part of the gap, scaled by scrollSpeed and the frame time.
            m_ScrollRect.normalizedPosition = Vector2.Lerp(m_ScrollRect.normalizedPosition, 
                new Vector2(m_ScrollRect.normalizedPosition.x + m_CellScrollDifference * _scrollInput, 0), scrollSpeed * Time.deltaTime);
        }

        private void NavigateLeftOrRight()
        {
            if (m_Selectables.Count > 0)
            {
                KeyboardControllerScroll(false);
            }

            // Stops any running ease so two coroutines do not fight over normalizedPosition.
            if (m_scrollCoroutine != null)
            {
                StopCoroutine(m_scrollCoroutine);
            }

            m_scrollCoroutine = StartCoroutine(IKeyboardScroll());
        }

        /// <summary>
        /// Advances t by deltaTime / 0.1, so the ease lasts about 0.1 s; Lerp clamps t, so an
        /// overshooting last step still lands exactly on the target captured at start.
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

        //Event on demolist item click 
        private void ClickedOnItem(int _index)
        {
            if (Singleton<DemoListReorder>.Instance == null)
                return;

            if(Singleton<DemoListReorder>.Instance.reOrderMode && Singleton<DemoListReorder>.Instance.reOrderStarted)
            {
                Singleton<DemoListReorder>.Instance.PerformReorder();
                return;
            }

            Singleton<DemoListReorder>.Instance.MarkItemForReorder(_index);
            Singleton<DemoListReorder>.Instance.SetCursorIndex(_index - 1);
        }

        /// <summary>
        /// Works only while the mouse is over the ScrollRect, and only when some item edge is under
        /// the pointer.
        /// </summary>
        private void SetReorderCursorIndexUsingMouse()
        {
            if (m_ScrollRect == null)
                return;

            if (!IsMouseOnRect(m_ScrollRect.GetComponent<RectTransform>()))
                return;

            int _cursorIndex = GetCursorIndex();
         
            if ( _cursorIndex == -1 || Singleton<DemoListReorder>.Instance == null)
                return;

            Singleton<DemoListReorder>.Instance.SetCursorIndex(_cursorIndex);
        }

        /// <summary>
        /// Corners go into the canvas's local space. The mouse is offset by half the canvas
        /// sizeDelta, which treats the canvas centre as the origin for screen pixels.
        /// </summary>
        private bool IsMouseOnRect(RectTransform _rect)
        {
            if (_rect == null)
                return false;

            RectTransform _canvasRect = _rect.GetComponentInParent<Canvas>().GetComponent<RectTransform>();

            float _canvasWidth = _canvasRect.sizeDelta.x;
            float _canvasHeight = _canvasRect.sizeDelta.y;

            Vector3[] corners = new Vector3[4];
            _rect.GetWorldCorners(corners);

            //Convert worldspace to canvasspace
            for(int i = 0; i < 4; i++)
            {
                corners[i] = _canvasRect.InverseTransformPoint(corners[i]);
            }

            // GetWorldCorners orders corners bottom-left, top-left, top-right, bottom-right, so 0
            // to 3 is the width, 0 to 1 is the height, and the midpoint of 0 and 2 is the centre.
            float _width = Vector3.Distance(corners[0],corners[3]);
            float _height = Vector3.Distance(corners[0], corners[1]);

            Vector3 _rectCenterPosition = Vector3.Lerp(corners[0], corners[2], 0.5f);

            Vector3 _mousePosition = Input.mousePosition - new Vector3(_canvasWidth / 2, _canvasHeight / 2, 0);

            return IsMouseInsideRect(_mousePosition, _rectCenterPosition, _width, _height);
        }

        /// <summary>
        /// Returns the gap index from the first item, in list order, whose edge zone holds the
        /// mouse; null entries are skipped and -1 means none.
        /// </summary>
        private int GetCursorIndex()
        {
            for (int i = 0; i < m_Selectables.Count; i++)
            {
                if (m_Selectables[i] == null)
                    continue;

                int _index = GetCursorIndexWrtRect(m_Selectables[i].GetComponent<RectTransform>(), i);

                if (_index != -1)
                    return _index;
            }

            return -1;
        }

        private int GetCursorIndexWrtRect(RectTransform _rect, int _index)
        {
            if (_rect == null)
                return -1;

            RectTransform _canvasRect = _rect.GetComponentInParent<Canvas>().GetComponent<RectTransform>();

            float _canvasWidth = _canvasRect.sizeDelta.x;
            float _canvasHeight = _canvasRect.sizeDelta.y;

            Vector3[] corners = new Vector3[4];
            _rect.GetWorldCorners(corners);

            //Convert worldspace to canvasspace
            for (int i = 0; i < 4; i++)
            {
                corners[i] = _canvasRect.InverseTransformPoint(corners[i]);
            }

            float _width = Vector3.Distance(corners[0], corners[3]);
            float _height = Vector3.Distance(corners[0], corners[1]);

            Vector3 _rectCenterPosition = Vector3.Lerp(corners[0], corners[2], 0.5f);

            Vector3 _mousePosition = Input.mousePosition - new Vector3(_canvasWidth / 2, _canvasHeight / 2, 0);

           

            if (IsMouseInsideRect(_mousePosition, _rectCenterPosition, _width, _height))
            {
                // Maps the mouse x to -1 at the left edge and +1 at the right. With width 200 and
                // centre 0, x = 90 gives 0.9, which is the gap after the item, and x = -90 gives
                // the gap before it; the middle 80% of each half returns -1.
                float _mousePositionDelta = (_mousePosition.x - _rectCenterPosition.x) / (_width / 2);
                 if(_mousePositionDelta > 0.8f)
                {
                    return _index + 1;
                }
                 if( _mousePositionDelta < -0.8f)
                {
                    return _index;
                }

                return -1;
                
            }

            return -1;
        }
        /// <summary>
        /// All four bounds are inclusive; the centre arrives as a Vector2, so z plays no part.
        /// </summary>
        private bool IsMouseInsideRect(Vector3 _mousePositionRelative, Vector2 _anchoredPosition, float _width, float _height)
        {
            if (_mousePositionRelative.x > _anchoredPosition.x + _width / 2)
                return false;

            if (_mousePositionRelative.x < _anchoredPosition.x - _width / 2)
                return false;

            if (_mousePositionRelative.y > _anchoredPosition.y + _height / 2)
                return false;

            if (_mousePositionRelative.y < _anchoredPosition.y - _height / 2)
                return false;

            return true;
        }
    }
}
