/*
 * Shows a mouse-driven mini menu during demo preview, with buttons for the options menu, going
 * back, playback and stepping between models; unlike the demo-play menu, it has no global-menu
 * button. Awake wires the listeners, and Update hides the playback and model buttons while a
 * global or options menu is open. Update also enables play/pause only when the animation
 * controller has data with an animation component. IsValid accepts only the preview state, or an
 * options menu opened from it. Handlers close any open menu first, delay their action 0.1 seconds
 * through a coroutine, cancel earlier pending actions, and call Hide.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace SRDPlayer.MouseSupport
{
    public class DemoPreviewMiniMenuController : MiniMenuController
    {
        [SerializeField] private Button m_optionButton = null;
        [SerializeField] private Button m_cancelButton = null;
        [SerializeField] private Button m_playPauseButton = null;
        [SerializeField] private Button m_nextModelButton = null;
        [SerializeField] private Button m_prevModelButton = null;
        [SerializeField] private Color m_buttonTextActiveColor = new Color32(224, 244, 244, 255);
        [SerializeField] private Color m_buttonTextInactiveColor = new Color32(224, 244, 244, 255);
        [SerializeField] private TextMeshProUGUI m_playPauseText = null;
            
        /// <summary>
        /// This is read live from MenuController on every access, so handlers act on the category
        /// current at click time.
        /// </summary>
        private MenuCategory m_activeMenuCategory { get => Singleton<MenuController>.Instance.ActiveMenuCategory; }

        private void Awake()
        {
            m_optionButton.onClick.AddListener(ClickedOptionButton);
            m_cancelButton.onClick.AddListener(ClickedCancelButton);
            m_playPauseButton.onClick.AddListener(ClickedPlayPauseButton);
            m_nextModelButton.onClick.AddListener(ClickedNextModelButton);
            m_prevModelButton.onClick.AddListener(ClickedPrevModelButton);
        }

        protected override void Update()
        {
            base.Update();

            // The global menu is checked here as well, even though IsValid does not accept that
            // category for this menu.
            bool _isMenuOrOption = m_activeMenuCategory == MenuCategory.GLOBALMENU || m_activeMenuCategory == MenuCategory.DEMOPLAYOPTIONSMENU;

            m_playPauseButton.gameObject.SetActive(!_isMenuOrOption);
            m_nextModelButton.gameObject.SetActive(!_isMenuOrOption);
            m_prevModelButton.gameObject.SetActive(!_isMenuOrOption);

            // The button is interactable only when both Data and its AnimationComponent are
            // non-null; otherwise its text gets the inactive color.
            m_playPauseButton.interactable = Singleton<ModelAnimationController>.Instance.Data != null && Singleton<ModelAnimationController>.Instance.Data.AnimationComponent != null;
            m_playPauseText.color = m_playPauseButton.interactable ? m_buttonTextActiveColor : m_buttonTextInactiveColor;
        }

        protected override bool IsValid()
        {
            MenuCategory _lastMenu = Singleton<MenuController>.Instance.LastMenuCategory;
            MenuCategory _currentMenu = Singleton<MenuController>.Instance.ActiveMenuCategory;

            // Example: current DEMOPLAYOPTIONSMENU with last DEMOPREVIEW returns true, while
            // GLOBALMENU returns false whatever the last category was.
            return _currentMenu == MenuCategory.DEMOPREVIEW 
                || (_currentMenu == MenuCategory.DEMOPLAYOPTIONSMENU && _lastMenu == MenuCategory.DEMOPREVIEW);
        }

        private void ClickedOptionButton()
        {
            float _delayTime = 0.0f;

            // An open global menu is closed first, and the options menu toggles 0.1 seconds later;
            // otherwise it toggles after a zero delay.
            if (m_activeMenuCategory == MenuCategory.GLOBALMENU)
            {
                Controls.Instance.ToggleGlobalMenu();
                _delayTime = 0.1f;
            }

            // Cancelling pending coroutines leaves only this click's deferred action to run.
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

        private void ClickedPlayPauseButton()
        {
            float _delayTime = 0.0f;

            // The open options or global menu is closed before the animation toggles, with a 0.1
            // second gap.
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

            // Same close-first, delayed-action order as play/pause, applied before moving to the
            // next model.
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

            // Same pattern, applied before moving to the previous model.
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
