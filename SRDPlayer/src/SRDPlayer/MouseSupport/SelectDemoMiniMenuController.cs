/*
 * Mini menu with delete, done and cancel buttons that forward to the DynamicDemoSetList singleton
 * and then hide themselves. RegisterDemoSetElements receives the current demo set entries whenever
 * the dynamic list changes and keeps the rects of all of them. It hands all but the first to the
 * inherited m_rectsToDetectRightClickOn field, so the base class never checks the first entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SRDPlayer.MouseSupport
{
    public class SelectDemoMiniMenuController : MiniMenuController
    {
        [SerializeField] private Button m_DeleteButton;
        [SerializeField] private Button m_DoneButton;
        [SerializeField] private Button m_CancelButton;

        [SerializeField] private DemoSetListPrefabContent[] m_AllDemoSets;
        [SerializeField] private RectTransform[] m_AllDemoSetRects;
        [SerializeField] private RectTransform[] m_DemoSetRects;


        private void Awake()
        {
            m_DeleteButton.onClick.AddListener(ClickedDeleteButton);
            m_DoneButton.onClick.AddListener(ClickedDoneButton);
            m_CancelButton.onClick.AddListener(ClickedCancelButton);
        }

        //We call this when the changes in dynamic list is registered 
        public void RegisterDemoSetElements(DemoSetListPrefabContent[] sets)
        {
            m_AllDemoSets = sets;

            List<RectTransform> _demoSetRects = new List<RectTransform>();
            for(int i = 0; i < m_AllDemoSets.Length; i++)
            {
                _demoSetRects.Add(m_AllDemoSets[i].GetComponent<RectTransform>());
            }

            // Captured before the removal below, so this array still includes the first entry.
            m_AllDemoSetRects = _demoSetRects.ToArray();

            // Drops the first entry from the rects handed to the base class; an empty sets array
            // makes RemoveAt throw here.
            _demoSetRects.RemoveAt(0);

            m_DemoSetRects = _demoSetRects.ToArray();

            RegisterRectTransforms(m_DemoSetRects);


        }

        private void RegisterRectTransforms(RectTransform[] rects)
        {
            m_rectsToDetectRightClickOn = rects;
        }

        private void ClickedDeleteButton()
        {
            //NOTIFY CONTROLLER
            Singleton<DynamicDemoSetList>.Instance.SelectModelForPlayingAndEditing();
            Hide();
        }

        private void ClickedDoneButton()
        {
            //NOTIFY CONTROLLER
            Singleton<DynamicDemoSetList>.Instance.EnableDeleteDialogCanavas();
            Hide();
        }

        private void ClickedCancelButton()
        {
            // Cancel clears any demo sets marked for deletion before hiding.
            Singleton<DynamicDemoSetList>.Instance.DeselectSelectedDemoSetsForDelete();
            Hide();
        }

        protected override void Update()
        {
            base.Update();
        }
    }
}
