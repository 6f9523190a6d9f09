// Stand-in for the Unity engine (UnityEngine.EventSystems): UIBehaviour, the EventSystem (selection, pointer-over state), input modules and raycasters.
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

        public bool IsPointerOverGameObject()
        {
            return hoveredGameObject != null && hoveredGameObject.activeInHierarchy;
        }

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

    public class StandaloneInputModule : BaseInputModule
    {
        public string horizontalAxis { get; set; } = "Horizontal";
        public string verticalAxis { get; set; } = "Vertical";
        public string submitButton { get; set; } = "Submit";
        public string cancelButton { get; set; } = "Cancel";
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}
