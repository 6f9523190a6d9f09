/*
 * Drives the small mouse menu shown over the single-model view. Awake wires each button to a
 * handler. Every frame, Update runs the inherited Update and then picks which buttons are visible
 * from the MenuController's state; diorama mode takes its own path and returns early. IsValid
 * tells the inherited logic when this menu applies. Each handler passes its action to the Controls
 * singleton and then calls Hide, and the menu and option handlers close the other menu first and
 * delay their own toggle through a coroutine.
 */
namespace SRDPlayer.MouseSupport
{
    using UnityEngine;
    using UnityEngine.UI;
    using TMPro;

    public class SingleViewMiniMenuController : MiniMenuController
    {
        /// <summary>
        /// Text color of the play/pause label while that button is interactable;
        /// m_buttonTextInactiveColor is used otherwise.
        /// </summary>
        [SerializeField]
        private Color m_buttonTextActiveColor = new Color32(224, 244, 244, 255);
        [SerializeField]
        private Color m_buttonTextInactiveColor = new Color32(224, 244, 244, 255);

        [SerializeField]
        private Button m_playPauseButton;
        [SerializeField]
        private Button m_menuButton;
        [SerializeField]
        private Button m_optionButton;
        [SerializeField]
        private Button m_cancelButton;
        [SerializeField]
        private Button m_nextModelButton;
        [SerializeField]
        private Button m_prevModelButton;
        [SerializeField]
        private TextMeshProUGUI m_playPauseText;



        // Get accessor
        private MenuCategory m_activeMenuCategory
        {
            // Read from MenuController on every access, so it reflects the current category rather
            // than a cached one.
            get { return Singleton<MenuController>.Instance.ActiveMenuCategory; }
        }

        // Unity function
        private void Awake()
        {
            // Add our buttons' listeners
            m_playPauseButton.onClick.AddListener(() => { ClickedPlayPauseButton(); });
            m_menuButton.onClick.AddListener(() => { ClickedMenuButton(); });
            m_optionButton.onClick.AddListener(() => { ClickedOptionButton(); });
            m_cancelButton.onClick.AddListener(() => { ClickedCancelButton(); });
            m_nextModelButton.onClick.AddListener(() => { ClickedNextModelButton(); });
            m_prevModelButton.onClick.AddListener(() => { ClickedPrevModelButton(); });
        }
        protected override void Update()
        {
            // Call base Update()
            base.Update();
            // Diorama UI 
            if ( Singleton<MenuController>.Instance.check_DioramaMode())
            {
                // Diorama mode never shows play/pause or model switching; only the menu and option
                // buttons vary below.
                m_playPauseButton.gameObject.SetActive(false);
                m_nextModelButton.gameObject.SetActive(false);
                m_prevModelButton.gameObject.SetActive(false);
                // While a diorama is being edited the menu button stays hidden, and the option
                // button is hidden too as long as the save panel is open.
                if (Singleton<MenuController>.Instance.flag_EditDiorama)
                {
                    if (Singleton<Diorama_EditUI>.Instance.SaveDioramaPanel.activeSelf)
                    {
                        m_menuButton.gameObject.SetActive(false);
                        m_optionButton.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_menuButton.gameObject.SetActive(false);
                        m_optionButton.gameObject.SetActive(true);
                    }
                }
                else
                {
                    m_menuButton.gameObject.SetActive(true);
                    m_optionButton.gameObject.SetActive(true);
                }
                
                // Returning here keeps the single-view rules below from overriding the diorama
                // visibility set above.
                return;
            }

            // Update active buttons
            bool _isOtherMenuOpen = m_activeMenuCategory == MenuCategory.GLOBALMENU || m_activeMenuCategory == MenuCategory.SINGLEVIEWOPTIONSMENU;
            // Play/pause and model switching hide while the global or single-view options menu is
            // open; for example, GLOBALMENU hides all three and SINGLEVIEW shows them.
            m_playPauseButton.gameObject.SetActive(!_isOtherMenuOpen);
            m_nextModelButton.gameObject.SetActive(!_isOtherMenuOpen);
            m_prevModelButton.gameObject.SetActive(!_isOtherMenuOpen);
            // Update the play/pause button text
            m_playPauseButton.interactable = Singleton<ModelAnimationController>.Instance.Data != null &&
                            Singleton<ModelAnimationController>.Instance.Data.AnimationComponent != null;
            // The label color follows the interactable state just computed, which needs animation
            // data with a non-null AnimationComponent.
            m_playPauseText.color = m_playPauseButton.interactable ? m_buttonTextActiveColor : m_buttonTextInactiveColor;
        }
        protected override bool IsValid()
        {
            MenuCategory _lastMenuCategory = Singleton<MenuController>.Instance.LastMenuCategory;
            MenuCategory _activeMenuCategory = Singleton<MenuController>.Instance.ActiveMenuCategory;
            // True in single view, or in the global or options menu when that menu was entered
            // from single view; for example, active GLOBALMENU with last SINGLEVIEW gives true,
            // and with any other last category gives false.
            return _activeMenuCategory == MenuCategory.SINGLEVIEW ||
                (_activeMenuCategory == MenuCategory.GLOBALMENU || _activeMenuCategory == MenuCategory.SINGLEVIEWOPTIONSMENU) &&
                _lastMenuCategory == MenuCategory.SINGLEVIEW;
        }

        // Button listeners
        private void ClickedPlayPauseButton()
        {
            Singleton<Controls>.Instance.ToggleAnimationPlay();
            Hide();
        }
        private void ClickedResetButton()
        {
            Singleton<MenuController>.Instance.ResetModelComposition();
            Hide();
        }
        private void ClickedMenuButton()
        {
            float _delayBeforeOpeningMenu = 0f;
            // If the options menu is open it is toggled closed first, and the global menu then
            // opens 0.1 s later instead of in the same frame.
            if (m_activeMenuCategory == MenuCategory.SINGLEVIEWOPTIONSMENU)
            {
                Singleton<Controls>.Instance.ToggleOptionMenu();
                _delayBeforeOpeningMenu = 0.1f;
            }
            // Cancels any delayed toggle still pending from an earlier click before this one is
            // scheduled.
            StopAllCoroutines();
            StartCoroutine(IToggleGlobalMenu(_delayBeforeOpeningMenu));
            Hide();
        }
        private System.Collections.IEnumerator IToggleGlobalMenu(float _delay)
        {
            yield return new WaitForSeconds(_delay);
            Singleton<Controls>.Instance.ToggleGlobalMenu();
        }
        private void ClickedOptionButton()
        {
            float _delayBeforeOpeningMenu = 0f;
            // Mirrors ClickedMenuButton: an open global menu is closed first and the options menu
            // follows after 0.1 s.
            if (m_activeMenuCategory == MenuCategory.GLOBALMENU)
            {
                Singleton<Controls>.Instance.ToggleGlobalMenu();
                _delayBeforeOpeningMenu = 0.1f;
            }
            StopAllCoroutines();
            StartCoroutine(IToggleOptionMenu(_delayBeforeOpeningMenu));
            Hide();
        }
        private System.Collections.IEnumerator IToggleOptionMenu(float _delay)
        {
            yield return new WaitForSeconds(_delay);
            Singleton<Controls>.Instance.ToggleOptionMenu();
        }
        private void ClickedGuideOnButton()
        {
            Singleton<Controls>.Instance.ToggleOperationGuide();
            Hide();
        }
        private void ClickedCancelButton()
        {
            // Cancel goes through the inherited PerformBackspacePress rather than a Controls call.
            PerformBackspacePress();
            Hide();
        }
        private void ClickedNextModelButton()
        {
            Singleton<Controls>.Instance.GoToNextModel();
            Hide();
        }
        private void ClickedPrevModelButton()
        {
            Singleton<Controls>.Instance.GoToPrevModel();
            Hide();
        }
    }
}
