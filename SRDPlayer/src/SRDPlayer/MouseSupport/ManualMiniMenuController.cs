/*
 * Shows a mouse-driven mini menu for the manual screen with a single cancel button. IsValid
 * accepts only the manual menu category, and the cancel button sends the base class's simulated
 * backspace press and then calls Hide.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SRDPlayer.MouseSupport
{
    public class ManualMiniMenuController : MiniMenuController
    {
        [SerializeField] private Button m_CancelButton = null;

        private MenuCategory m_activeMenuCategory { get => Singleton<MenuController>.Instance.ActiveMenuCategory; }

        private void Awake()
        {
            m_CancelButton.onClick.AddListener(ClickedCancelButton);
        }

        protected override bool IsValid()
        {
            return m_activeMenuCategory == MenuCategory.MANUALMENU;
        }
        private void ClickedCancelButton()
        {
            PerformBackspacePress();

            Hide();
        }

        protected override void Update()
        {
            base.Update();
        }
    }
}
