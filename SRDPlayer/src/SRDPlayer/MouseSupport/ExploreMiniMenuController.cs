/*
 * Shows a mouse-driven mini menu in explore view, with menu, option and cancel buttons. Each
 * frame, Update swaps which buttons are visible: in diorama mode, as reported by MenuController,
 * only cancel shows; otherwise menu and option show and cancel is hidden. IsValid accepts the
 * explore state, or a global or explore options menu opened from it. The menu and option handlers
 * close the other menu first, then toggle their own after 0.1 seconds through a coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace SRDPlayer.MouseSupport
{
    public class ExploreMiniMenuController : MiniMenuController
    {
        [SerializeField] private Button m_menuButton = null;
        [SerializeField] private Button m_optionButton = null;
        [SerializeField] private Button m_cancelButton = null;

        private MenuCategory m_activeMenuCategory { get => Singleton<MenuController>.Instance.ActiveMenuCategory; }

        private void Awake()
        {
            m_menuButton.onClick.AddListener(ClickedMenuButton);
            m_optionButton.onClick.AddListener(ClickedOptionButton);
            m_cancelButton.onClick.AddListener(ClickedCancelButton);
        }

        protected override bool IsValid()
        {
            MenuCategory _lastMenu = Singleton<MenuController>.Instance.LastMenuCategory;
            MenuCategory _currentMenu = Singleton<MenuController>.Instance.ActiveMenuCategory;

            // Example: the global menu opened from explore (current GLOBALMENU, last EXPLORE)
            // returns true; the same menu opened from demo play returns false.
            return _currentMenu == MenuCategory.EXPLORE
                || ((_currentMenu == MenuCategory.GLOBALMENU || _currentMenu == MenuCategory.EXPLOREOPTIONSMENU) && _lastMenu == MenuCategory.EXPLORE);
        }

        protected override void Update()
        {
            base.Update();

            // Visibility is reset on every frame, so a change into or out of diorama mode takes
            // effect on the next Update.
            if (Singleton<MenuController>.Instance.check_DioramaMode())
            {
                m_menuButton.gameObject.SetActive(false);
                m_optionButton.gameObject.SetActive(false);
                m_cancelButton.gameObject.SetActive(true);
            }
            else
            {
                m_menuButton.gameObject.SetActive(true);
                m_optionButton.gameObject.SetActive(true);
                m_cancelButton.gameObject.SetActive(false);
            }
        }

        private void ClickedMenuButton()
        {
            float _delayTime = 0.0f;

            // An open explore options menu is closed before the global menu toggles, with a 0.1
            // second gap.
            if (m_activeMenuCategory == MenuCategory.EXPLOREOPTIONSMENU)
            {
                Controls.Instance.ToggleOptionMenu();
                _delayTime = 0.1f;
            }

            // Stopping coroutines drops any action still waiting from an earlier click.
            StopAllCoroutines();
            StartCoroutine(IToggleGlobalMenu(_delayTime));
            Hide();
        }
        IEnumerator IToggleGlobalMenu(float _delay)
        {
            yield return new WaitForSeconds(_delay);
            Controls.Instance.ToggleGlobalMenu();
        }

        private void ClickedOptionButton()
        {
            float _delayTime = 0.0f;

            // An open global menu is closed first, so the options menu opens 0.1 seconds later
            // instead of stacking on top of it.
            if (m_activeMenuCategory == MenuCategory.GLOBALMENU)
            {
                Controls.Instance.ToggleGlobalMenu();
                _delayTime = 0.1f;
            }

            StopAllCoroutines();
            StartCoroutine(IToggleOptionMenu(_delayTime));
            Hide();
        }
        IEnumerator IToggleOptionMenu(float _delay)
        {
            yield return new WaitForSeconds(_delay);
            Controls.Instance.ToggleOptionMenu();
        }

        private void ClickedGuideOnButton()
        {
            Controls.Instance.ToggleOperationGuide();
            Hide();
        }

        private void ClickedCancelButton()
        {
            // Going back is delegated to the base class's simulated backspace press.
            PerformBackspacePress();

            Hide();
        }
    }
}
