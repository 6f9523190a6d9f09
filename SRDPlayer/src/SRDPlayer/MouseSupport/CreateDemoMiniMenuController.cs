/*
 * Wires the Done and Cancel buttons of the demo-creation mini menu and reports it valid only while
 * the menu controller's active category is DEMOCREATION. Each frame the Cancel button is hidden
 * while DynamicDemoSetList reports an edit in progress. Done either rebuilds the play state for
 * the edited set or opens the demo settings. Cancel runs the inherited backspace handling and then
 * hides the menu.
 */
using UnityEngine;
using SRDPlayer.Utils;
using UnityEngine.UI;

namespace SRDPlayer.MouseSupport
{
    /// <summary>    
    /// Description:
    /// To handle events from the mini menu.
    /// </summary>
    public class CreateDemoMiniMenuController : MiniMenuController
    {
        [SerializeField]
        private Button m_doneButton;
        [SerializeField]
        private Button m_cancelButton;
        /// <summary>
        /// Read from the MenuController singleton on every access, so it always gives the current
        /// category rather than a cached one.
        /// </summary>
        private MenuCategory m_activeMenuCategory { get { return MenuController.Instance.ActiveMenuCategory; } }
        void Awake()
        {
            m_doneButton.onClick.AddListener(ClickedDoneButton);
            m_cancelButton.onClick.AddListener(ClickedCancelButton);
        }

        protected override bool IsValid()
        {
            return (m_activeMenuCategory == MenuCategory.DEMOCREATION);
        }

        protected override void Update()
        {
            base.Update();

            if(DynamicDemoSetList.Instance.EditButtonPress)
            {
                m_cancelButton.transform.gameObject.SetActive(false);
            }
            else
            {
                 m_cancelButton.transform.gameObject.SetActive(true);
            }
        }
        private void ClickedDoneButton()
        {
            if(DynamicDemoSetList.Instance.EditButtonPress)
            {
                // Edit path: leaves for the explore menu and clears the old demo models and
                // reorder data. It reloads the set at selectedHighlightedIndex minus one, so
                // highlight 3 reads Sets[2]. It then refills m_DemoModels from that set's selected
                // models before rebuilding the reorder info list.
                MenuController.Instance.GoToExploreMenu();
                CreateDemo.Instance.DestroyDemoSet();
                DemoPlay.Instance.m_DemoModels.Clear();
                DemoListReorder.Instance.ClearDemoReorderData();
                DemoModeSerializer.Instance.RefillDemoData(DynamicDemoSetList.Instance.selectedHighlightedIndex-1);
                DemoPlay.Instance.m_CurrentDemoSet = DemoModeSerializer.Instance.demoSets.Sets[DynamicDemoSetList.Instance.selectedHighlightedIndex-1];
                foreach(SelectedModelsForDemo smd in DemoPlay.Instance.m_CurrentDemoSet.selectedModels)
                {
                    DemoPlay.Instance.m_DemoModels.Add(smd.selectedModel);
                }
                MenuController.Instance.m_DemoReorderList.Activate(false);
                DemoListReorder.Instance.CreateDemoModelInfoList();
            }
            else
            {
                 DemoSettings.Instance.OpenDemoSettings();
            }
           
        }
        private void ClickedCancelButton()
        {
           PerformBackspacePress();
           Hide();
        }
    }
}
