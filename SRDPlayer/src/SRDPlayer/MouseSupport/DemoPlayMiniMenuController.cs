/*
 * Shows a mouse-driven mini menu during demo playback, with buttons that open the global or
 * options menu, go back, toggle animation playback and step between models. Awake wires the button
 * listeners once, and Update refreshes which buttons are visible and usable on every frame.
 * IsValid accepts the demo-play state itself, or a global or options menu opened from it. Every
 * handler that must close a menu first does so, then runs its real action through a coroutine
 * after 0.1 seconds; otherwise the delay is zero, and Hide is called right away in both cases.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace SRDPlayer.MouseSupport
{
    public class DemoPlayMiniMenuController : MiniMenuController
    {
        [SerializeField] private Button m_menuButton = null;
        [SerializeField] private Button m_optionButton = null;
        [SerializeField] private Button m_cancelButton = null;
        [SerializeField] private Button m_playPauseButton = null;
        [SerializeField] private Button m_nextModelButton = null;
        [SerializeField] private Button m_prevModelButton = null;
        /// <summary>
        /// Update picks one of these two text colors each frame, depending on whether play/pause is
        /// interactable.
        /// </summary>
        [SerializeField] private Color m_buttonTextActiveColor = new Color32(224, 244, 244, 255);
        [SerializeField] private Color m_buttonTextInactiveColor = new Color32(224, 244, 244, 255);
        [SerializeField] private TextMeshProUGUI m_playPauseText = null;

        /// <summary>
        /// This is read from the MenuController singleton on every access, so each handler sees the
        /// category at click time rather than a cached value.
        /// </summary>
        private MenuCategory m_activeMenuCategory { get => Singleton<MenuController>.Instance.ActiveMenuCategory; }

        /// <summary>
        /// Each serialized button must be assigned in the inspector, or adding its listener throws
        /// a NullReferenceException.
        /// </summary>
        private void Awake()
        {
            m_menuButton.onClick.AddListener(ClickedMenuButton);
            m_optionButton.onClick.AddListener(ClickedOptionButton);
            m_cancelButton.onClick.AddListener(ClickedCancelButton);
            m_playPauseButton.onClick.AddListener(ClickedPlayPauseButton);
            m_nextModelButton.onClick.AddListener(ClickedNextModelButton);
            m_prevModelButton.onClick.AddListener(ClickedPrevModelButton);
        }

        protected override void Update()
        {
            base.Update();

            // This is true while the global menu or the demo options menu is open; in that state
            // only the menu, option and cancel buttons stay visible.
            bool _isMenuOrOption = m_activeMenuCategory == MenuCategory.GLOBALMENU || m_activeMenuCategory == MenuCategory.DEMOPLAYOPTIONSMENU;

            m_playPauseButton.gameObject.SetActive(!_isMenuOrOption);
            m_nextModelButton.gameObject.SetActive(!_isMenuOrOption);
            m_prevModelButton.gameObject.SetActive(!_isMenuOrOption);

            // For example, if Data is set but AnimationComponent is null, the button stays visible
            // but cannot be clicked, and its text takes the inactive color.
            m_playPauseButton.interactable = Singleton<ModelAnimationController>.Instance.Data != null && Singleton<ModelAnimationController>.Instance.Data.AnimationComponent != null;
            m_playPauseText.color = m_playPauseButton.interactable ? m_buttonTextActiveColor : m_buttonTextInactiveColor;
        }

        protected override bool IsValid()
        {
            MenuCategory _lastMenu = Singleton<MenuController>.Instance.LastMenuCategory;
            MenuCategory _currentMenu = Singleton<MenuController>.Instance.ActiveMenuCategory;

            // Example: an options menu opened from demo play has current DEMOPLAYOPTIONSMENU and
            // last DEMOPLAY, so this returns true; the same options menu reached from demo preview
            // has last DEMOPREVIEW, so it returns false.
            return _currentMenu == MenuCategory.DEMOPLAY 
                || ((_currentMenu == MenuCategory.GLOBALMENU || _currentMenu == MenuCategory.DEMOPLAYOPTIONSMENU) && _lastMenu == MenuCategory.DEMOPLAY);
        }

        private void ClickedMenuButton()
        {
            float _delayTime = 0.0f;

            // An open options menu is closed before the global menu opens, with a 0.1 second gap
            // between the two toggles; from plain demo play the delay stays zero.
            if (m_activeMenuCategory == MenuCategory.DEMOPLAYOPTIONSMENU)
            {
                Controls.Instance.ToggleOptionMenu();
                _delayTime = 0.1f;
            }

            // Stopping all coroutines cancels a delayed action still pending from an earlier
            // click, so two clicks within 0.1 seconds run only the second action.
            StopAllCoroutines();
            StartCoroutine(IToggleGlobalMenu(_delayTime));
            Hide();
        }
        /// <summary>
        /// Runs the deferred global-menu toggle after the delay the click handler chose.
        /// </summary>
        IEnumerator IToggleGlobalMenu(float _delay)
        {
            yield return new WaitForSeconds(_delay);
            Controls.Instance.ToggleGlobalMenu();
        }

        private void ClickedOptionButton()
        {
            float _delayTime = 0.0f;

            // This mirrors the menu button: an open global menu is closed first, and the options
            // menu toggles 0.1 seconds later.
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
            // Going back uses the base class's simulated backspace press.
            PerformBackspacePress();

            Hide();
        }

        private void ClickedPlayPauseButton()
        {
            float _delayTime = 0.0f;

            // Whichever menu is open gets closed first; with neither open, the animation toggles
            // after a zero delay.
            if (m_activeMenuCategory == MenuCategory.DEMOPLAYOPTIONSMENU)
            {
                Controls.Instance.ToggleOptionMenu();
                _delayTime = 0.1f;
            }
            else if (m_activeMenuCategory == MenuCategory.GLOBALMENU)
            {
                Controls.Instance.ToggleGlobalMenu();
                _delayTime = 0.1f;
            }

            StopAllCoroutines();
            StartCoroutine(IToggleAnimation(_delayTime));
            Hide();
        }
        private IEnumerator IToggleAnimation(float _delay)
        {
            yield return new WaitForSeconds(_delay);
            Controls.Instance.ToggleAnimationPlay();
        }

        private void ClickedNextModelButton()
        {
            float _delayTime = 0.0f;

            // Same close-first, delay-then-act order as play/pause, applied here before moving to
            // the next model.
            if (m_activeMenuCategory == MenuCategory.DEMOPLAYOPTIONSMENU)
            {
                Controls.Instance.ToggleOptionMenu();
                _delayTime = 0.1f;
            }
            else if (m_activeMenuCategory == MenuCategory.GLOBALMENU)
            {
                Controls.Instance.ToggleGlobalMenu();
                _delayTime = 0.1f;
            }

            StopAllCoroutines();
            StartCoroutine(IGoToNextModel(_delayTime));
            Hide();
        }
        private IEnumerator IGoToNextModel(float _delay)
        {
            yield return new WaitForSeconds(_delay);
            Controls.Instance.GoToNextModel();
        }

        private void ClickedPrevModelButton()
        {
            float _delayTime = 0.0f;

            // Same pattern again, here for the previous model.
            if (m_activeMenuCategory == MenuCategory.DEMOPLAYOPTIONSMENU)
            {
                Controls.Instance.ToggleOptionMenu();
                _delayTime = 0.1f;
            }
            else if (m_activeMenuCategory == MenuCategory.GLOBALMENU)
            {
                Controls.Instance.ToggleGlobalMenu();
                _delayTime = 0.1f;
            }

            StopAllCoroutines();
            StartCoroutine(IGoToPrevModel(_delayTime));
            Hide();
        }
        private IEnumerator IGoToPrevModel(float _delay)
        {
            yield return new WaitForSeconds(_delay);
            Controls.Instance.GoToPrevModel();
        }
    }
}
