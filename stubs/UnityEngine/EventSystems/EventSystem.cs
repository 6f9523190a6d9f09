// Stand-in for the Unity engine (UnityEngine.EventSystems): UIBehaviour, the EventSystem (selection, pointer-over state), input modules (the standalone one's keyboard and gamepad navigation) and raycasters.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual bool IsActive()
        {
            return enabled && gameObject != null && gameObject.activeInHierarchy;
        }
    }

    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();

        [SerializeField]
        private GameObject m_FirstSelected;

        private GameObject m_CurrentSelected;
        private bool m_SelectionGuard;
        private BaseInputModule m_CurrentInputModule;
        private BaseEventData m_DummyData;

        // The frames a move and a submit were last sent through this event system (see StandaloneInputModule).
        internal int m_MoveSentFrame = -1;
        internal int m_SubmitSentFrame = -1;

        public static EventSystem current
        {
            get
            {
                m_EventSystems.RemoveAll(e => e == null);
                return m_EventSystems.Count > 0 ? m_EventSystems[0] : null;
            }
        }

        public GameObject firstSelectedGameObject
        {
            get { return m_FirstSelected; }
            set { m_FirstSelected = value; }
        }

        public GameObject currentSelectedGameObject => m_CurrentSelected;

        public bool alreadySelecting => m_SelectionGuard;

        // The pointer stand-in: the UI object the pointer is over (null when over nothing).
        public GameObject hoveredGameObject { get; set; }

        private BaseEventData baseEventDataCache => m_DummyData ?? (m_DummyData = new BaseEventData(this));

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!m_EventSystems.Contains(this))
            {
                m_EventSystems.Add(this);
            }
        }

        protected override void OnDisable()
        {
            if (m_CurrentInputModule != null)
            {
                m_CurrentInputModule.DeactivateModule();
                m_CurrentInputModule = null;
            }
            m_EventSystems.Remove(this);
            base.OnDisable();
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }
            m_SelectionGuard = true;
            if (selected == m_CurrentSelected)
            {
                m_SelectionGuard = false;
                return;
            }
            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
            m_CurrentSelected = selected;
            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
            m_SelectionGuard = false;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, baseEventDataCache);
        }

        /// <summary>
        /// Unity asks the current input module; here the answer comes only from hoveredGameObject
        /// being set and active in the hierarchy.
        /// </summary>
        public bool IsPointerOverGameObject()
        {
            return hoveredGameObject != null && hoveredGameObject.activeInHierarchy;
        }

        /// <summary>
        /// Unity casts through every raycaster and sorts the hits; this walks up from
        /// hoveredGameObject, listing it and each ancestor with an enabled raycast-target Graphic,
        /// with depths 0, -1, -2 in that order, so the deepest object comes first.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            if (!IsPointerOverGameObject())
            {
                return;
            }
            int depth = 0;
            for (var t = hoveredGameObject.transform; t != null; t = t.parent)
            {
                var graphic = t.GetComponent<Graphic>();
                bool hit = t.gameObject == hoveredGameObject || (graphic != null && graphic.raycastTarget && graphic.enabled);
                if (!hit)
                {
                    continue;
                }
                var canvas = t.GetComponentInParent<Canvas>();
                raycastResults.Add(new RaycastResult
                {
                    gameObject = t.gameObject,
                    module = canvas != null ? canvas.GetComponent<BaseRaycaster>() : null,
                    depth = depth--,
                    worldPosition = t.position,
                    screenPosition = eventData != null ? eventData.position : Vector2.zero
                });
            }
        }

        /// <summary>
        /// Unity ticks every module and picks the first that is supported and asks to activate;
        /// this takes the first active module and ticks none.
        /// </summary>
        protected virtual void Update()
        {
            if (current != this)
            {
                return;
            }
            BaseInputModule module = null;
            foreach (var m in GetComponents<BaseInputModule>())
            {
                if (m.IsActive())
                {
                    module = m;
                    break;
                }
            }
            if (module != m_CurrentInputModule)
            {
                if (m_CurrentInputModule != null)
                {
                    m_CurrentInputModule.DeactivateModule();
                }
                m_CurrentInputModule = module;
                if (module != null)
                {
                    module.ActivateModule();
                }
            }
            if (m_CurrentInputModule != null)
            {
                m_CurrentInputModule.Process();
            }
        }
    }

    public abstract class BaseInputModule : UIBehaviour
    {
        public EventSystem eventSystem => GetComponent<EventSystem>();

        /// <summary>
        /// Unity's base module does nothing here and only its standalone module reselects; here
        /// every module selects the current object, or else the first-selected one, on activation.
        /// </summary>
        public virtual void ActivateModule()
        {
            var es = eventSystem;
            if (es != null)
            {
                var toSelect = es.currentSelectedGameObject;
                if (toSelect == null)
                {
                    toSelect = es.firstSelectedGameObject;
                }
                es.SetSelectedGameObject(toSelect);
            }
        }

        public virtual void DeactivateModule()
        {
        }

        public virtual void Process()
        {
        }
    }

    // The legacy input module: each frame an update to the selected object, then a move from the horizontal and vertical
    // axes (repeated while held) and submit / cancel from their buttons, as Unity's does (pointer input is the console's
    // `click`). A move or submit that a script already sent this frame (the project's Controls does on its own key
    // bindings) is not sent again, so one press moves or submits once.
    public class StandaloneInputModule : BaseInputModule
    {
        private float m_PrevActionTime;
        private Vector2 m_LastMoveVector;
        private int m_ConsecutiveMoveCount;

        public string horizontalAxis { get; set; } = "Horizontal";
        public string verticalAxis { get; set; } = "Vertical";
        public string submitButton { get; set; } = "Submit";
        public string cancelButton { get; set; } = "Cancel";
        public float inputActionsPerSecond { get; set; } = 10f;
        public float repeatDelay { get; set; } = 0.5f;

        public override void Process()
        {
            var es = eventSystem;
            if (es == null || es.currentSelectedGameObject == null)
            {
                return;
            }
            var data = new BaseEventData(es);
            ExecuteEvents.Execute(es.currentSelectedGameObject, data, ExecuteEvents.updateSelectedHandler);
            if (data.used || SendMoveEventToSelectedObject(es))
            {
                return;
            }
            SendSubmitEventToSelectedObject(es);
        }

        private bool SendMoveEventToSelectedObject(EventSystem es)
        {
            float time = Time.unscaledTime;
            // Unity snaps an axis to plus or minus one on the frame its button goes down; here the
            // raw axis values are used as read.
            var movement = new Vector2(Input.GetAxisRaw(horizontalAxis), Input.GetAxisRaw(verticalAxis));
            if (Mathf.Approximately(movement.x, 0f) && Mathf.Approximately(movement.y, 0f))
            {
                m_ConsecutiveMoveCount = 0;
                return false;
            }
            bool similarDir = Vector2.Dot(movement, m_LastMoveVector) > 0;
            if (similarDir && m_ConsecutiveMoveCount == 1 ? time <= m_PrevActionTime + repeatDelay : time <= m_PrevActionTime + 1f / inputActionsPerSecond)
            {
                return false;
            }
            var axisEventData = new AxisEventData(es) { moveVector = movement, moveDir = DetermineMoveDirection(movement, 0.6f) };
            if (axisEventData.moveDir == MoveDirection.None)
            {
                m_ConsecutiveMoveCount = 0;
                return false;
            }
            if (es.m_MoveSentFrame != Time.frameCount)
            {
                ExecuteEvents.Execute(es.currentSelectedGameObject, axisEventData, ExecuteEvents.moveHandler);
            }
            if (!similarDir)
            {
                m_ConsecutiveMoveCount = 0;
            }
            m_ConsecutiveMoveCount++;
            m_PrevActionTime = time;
            m_LastMoveVector = movement;
            return axisEventData.used;
        }

        private static MoveDirection DetermineMoveDirection(Vector2 move, float deadZone)
        {
            if (move.sqrMagnitude < deadZone * deadZone)
            {
                return MoveDirection.None;
            }
            if (Mathf.Abs(move.x) > Mathf.Abs(move.y))
            {
                return move.x > 0 ? MoveDirection.Right : MoveDirection.Left;
            }
            return move.y > 0 ? MoveDirection.Up : MoveDirection.Down;
        }

        private void SendSubmitEventToSelectedObject(EventSystem es)
        {
            var data = new BaseEventData(es);
            if (Input.GetButtonDown(submitButton) && es.m_SubmitSentFrame != Time.frameCount)
            {
                ExecuteEvents.Execute(es.currentSelectedGameObject, data, ExecuteEvents.submitHandler);
            }
            if (Input.GetButtonDown(cancelButton))
            {
                ExecuteEvents.Execute(es.currentSelectedGameObject, data, ExecuteEvents.cancelHandler);
            }
        }
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}
