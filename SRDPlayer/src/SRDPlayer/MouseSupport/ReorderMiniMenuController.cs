/*
 * A context menu for the demo list that drives DemoListReorder. Awake wires four buttons. After
 * the base right-click handling, each Update shows only the buttons that fit the current reorder
 * or delete state. Every button handler closes the panel after acting.
 */
using SRD.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SRDPlayer.MouseSupport
{
    public class ReorderMiniMenuController : MiniMenuController
    {
        [SerializeField]
        private Button m_reorderButton;
        [SerializeField]
        private Button m_deleteButton;
        [SerializeField]
        private Button m_doneButton;
        [SerializeField]
        private Button m_cancelButton;

        private MenuCategory m_activeMenuCategory => Singleton<MenuController>.Instance.ActiveMenuCategory;
        private void Awake()
        {
            m_reorderButton.onClick.AddListener(ClickedReorderButton);
            m_deleteButton.onClick.AddListener(ClickedDeleteButton);
            m_doneButton.onClick.AddListener(ClickedDoneButton);
            m_cancelButton.onClick.AddListener(ClickedCancelButton);
        }

        protected override void Update()
        {
            base.Update();

            // Reorder hides during reorder or delete mode, delete hides during reorder, done
            // always shows, and cancel shows in either mode.
            m_reorderButton.gameObject.SetActive(!Singleton<DemoListReorder>.Instance.reOrderStarted && !Singleton<DemoListReorder>.Instance.DeleteMode);
            m_deleteButton.gameObject.SetActive(!Singleton<DemoListReorder>.Instance.reOrderStarted);
            m_doneButton.gameObject.SetActive(true);
            m_cancelButton.gameObject.SetActive(Singleton<DemoListReorder>.Instance.reOrderStarted || Singleton<DemoListReorder>.Instance.DeleteMode);
        }

        public void ClickedReorderButton()
        {
            Singleton<DemoListReorder>.Instance.DeHighlightAllElements();
            // Only a rect still in the watched list is acted on; the click of the first Button on
            // it or its children is invoked as if pressed.
            if (System.Array.IndexOf(m_rectsToDetectRightClickOn, m_rectClickedOn) != -1)
            {
                m_rectClickedOn.transform.GetComponentInChildren<Button>().onClick.Invoke();
            }
            Hide();
        }

        public void ClickedDeleteButton()
        {
            Controls.OptionsButtonPressedAction?.Invoke();
            Hide();
        }

       public void ClickedDoneButton()
        {
            // Done finishes whichever mode is running. During a reorder it repeats the reorder
            // click, in delete mode it opens the delete dialog, and otherwise it applies the final
            // list.
            if(Singleton<DemoListReorder>.Instance.reOrderStarted)
            {
                ClickedReorderButton();
            }
            else if(Singleton<DemoListReorder>.Instance.DeleteMode)
            {
                Singleton<DemoListReorder>.Instance.EnableDeleteDialogCanavas();
            }
            else
            {
                Singleton<DemoListReorder>.Instance.ReorderFinalList();
            }
            Hide();
        }

        private void ClickedCancelButton()
        {
            Singleton<DemoListReorder>.Instance.DeselectAllItems();
            Hide();
        }

        public void PassRectTransforms(RectTransform[] rects)
        {
            // Replaces the base class's watched rects; an empty array switches the base to its
            // raycast fallback.
            m_rectsToDetectRightClickOn = rects;
        }


    }
}
