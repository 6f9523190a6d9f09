/*
 * Done/cancel mini menu that the base MiniMenuController treats as applicable in selection,
 * reorder, orientation preview, light and animation menu categories, as reported by IsValid. Each
 * frame, after the base Update, the done button is shown only during demo reordering. Cancel
 * during reordering throws away the reorder state and returns either to the preview or to demo
 * settings; in other categories it behaves like a backspace press. Both buttons hide the menu
 * afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SRDPlayer.MouseSupport
{
    public class SelectDemoBackMiniMenuController : MiniMenuController
    {
        [SerializeField] private Button m_doneButton;
        [SerializeField] private Button m_cancelButton;


        /// <summary>
        /// Reads the singleton on each access, so checks always see the current category.
        /// </summary>
        private  MenuCategory m_activeMenuCategory { get
            {
                return Singleton<MenuController>.Instance.ActiveMenuCategory;
            } }


        private void Awake()
        {
            m_doneButton.onClick.AddListener(ClickedDoneButton);
            m_cancelButton.onClick.AddListener(ClickedCancelButton);
        }

        protected override void Update()
        {
            base.Update();

            if (m_activeMenuCategory == MenuCategory.DEMOREORDER)
            {
                m_doneButton.transform.gameObject.SetActive(true);
            }
            else
            {
                m_doneButton.transform.gameObject.SetActive(false);
            }
        }

        protected override bool IsValid()
        {
            return m_activeMenuCategory == MenuCategory.SELECTDEMO ||
                   m_activeMenuCategory == MenuCategory.DEMOREORDER ||
                   m_activeMenuCategory == MenuCategory.ADJUSTORIENTATION_PREVIEW ||
                   m_activeMenuCategory == MenuCategory.LIGHTHOMEMENU ||
                   m_activeMenuCategory == MenuCategory.LIGHTADJUSTMENTMENU ||
                   m_activeMenuCategory == MenuCategory.LIGHTSETTINGCOLORMENU ||
                   m_activeMenuCategory == MenuCategory.LIGHTSETTINGPREVIEW||
                   m_activeMenuCategory == MenuCategory.ANIMATIONCONTROLMENU;
        }

        /// <summary>
        /// Commits the reordered list before the menu hides.
        /// </summary>
        private void ClickedDoneButton()
        {
            //NOTIFY CONTROLLER
            Singleton<DemoListReorder>.Instance.ReorderFinalList();
            Hide();
        }

        private void ClickedCancelButton()
        {
            //NOTIFY CONTROLLER
            Debug.Log(m_activeMenuCategory);
            if(m_activeMenuCategory == MenuCategory.DEMOREORDER)
            {
                Singleton<DemoListReorder>.Instance.ClearDemoReorderData();
                Singleton<DemoListReorder>.Instance.DisableDeleteCanvas();
                Singleton<MenuController>.Instance.m_DemoReorderList.DeActivate();

                // The preview flag decides where cancelling a reorder returns: the preview is
                // reactivated, or demo mode is left for the settings menu.
                if (Singleton<DemoModeSerializer>.Instance.isPreview)
                {
                    Singleton<MenuController>.Instance.m_DemoPreview.Activate(false);
                }
                else 
                {

                    Singleton<MenuController>.Instance.m_DemoMode.DeActivate();
                    Singleton<DemoSettings>.Instance.DemoSettingsMenu();

                    // The loaded demo models are cleared only on the path that leaves demo mode.
                    Singleton<DemoPlay>.Instance.m_DemoModels.Clear();
                }
            }
            else
            {
                PerformBackspacePress();
            }
            Hide();
        }
    }
}
