/*
 * Lets keyboard or gamepad input move between two toggle/slider pairs on the animation control
 * panel. On enable it builds three Navigation values and subscribes to the Controls select and
 * back events; on disable it unsubscribes. Select on a highlighted toggle clears its navigation,
 * hides its highlight object, selects its slider and turns AnimationControlPanel edit mode on.
 * Back on a highlighted slider in edit mode reverses this and restores the toggle's explicit
 * navigation.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationPanelNavigator : MonoBehaviour
{
    [SerializeField]
    private Toggle toggleMin;
    [SerializeField]
    private Toggle toggleMax;

    [SerializeField]
    private GameObject toggleMinHighlight;
    [SerializeField]
    private GameObject toggleMaxHighlight;
    [SerializeField]
    private Slider sliderMin;
    [SerializeField]
    private Slider sliderMax;
    [SerializeField]
    private Button adjustPositionButton;
    [SerializeField]
    private UiElementHighlighter uiElementHighlighter;

    /// <summary>
    /// Only its mode is set, to None; it is put on a toggle when its slider is entered, so the
    /// toggle has no directional neighbours until back restores its explicit navigation.
    /// </summary>
    Navigation customNavNone;
    Navigation customNavToggleMin;
    Navigation customNavToggleMax;

    private void OnEnable()
    {
        // Init runs on each enable, before the handlers are subscribed, and replaces the
        // serialized uiElementHighlighter with whatever FindObjectOfType returns.
        Init();
        Controls.SelectionButtonPressedAction += OnSelectButtonPressed;
        Controls.BackButtonPressedAction += OnBackButtonPressed;
    }

    private void OnDisable()
    {
        // Removing both handlers matches the subscriptions in OnEnable; otherwise a disabled panel
        // would still be reached through the static events.
        Controls.SelectionButtonPressedAction -= OnSelectButtonPressed;
        Controls.BackButtonPressedAction -= OnBackButtonPressed;
    }

    private void Init()
    {
        uiElementHighlighter = FindObjectOfType<UiElementHighlighter>();

        customNavNone.mode = Navigation.Mode.None;

        // Explicit mode uses only the fields set here: from toggleMin, up goes to
        // adjustPositionButton and right to toggleMax, while left and down lead nowhere.
        customNavToggleMin.mode = Navigation.Mode.Explicit;
        customNavToggleMin.selectOnUp = adjustPositionButton;
        customNavToggleMin.selectOnRight = toggleMax;

        customNavToggleMax.mode = Navigation.Mode.Explicit;
        customNavToggleMax.selectOnUp = adjustPositionButton;
        customNavToggleMax.selectOnLeft = toggleMin;
    }

    public void OnSelectButtonPressed()
    {
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.ANIMATIONCONTROLMENU)
        {
            // Checks go by the highlighter's current GameObject; if neither toggle is highlighted,
            // select does nothing.
            if (uiElementHighlighter.m_CurrentHighlightedGameObject == toggleMin.gameObject)
            {
                UpdateDataOnSelectPressed(toggleMin, toggleMinHighlight, sliderMin);
                return;
            }
            if (uiElementHighlighter.m_CurrentHighlightedGameObject == toggleMax.gameObject)
            {
                UpdateDataOnSelectPressed(toggleMax, toggleMaxHighlight, sliderMax);
                return;
            }
        }
    }

    public void OnBackButtonPressed()
    {
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.ANIMATIONCONTROLMENU && Singleton<AnimationControlPanel>.Instance.inEditMode)
        {
            if (uiElementHighlighter.m_CurrentHighlightedGameObject == sliderMin.gameObject)
            {
                UpdateDataOnBackPressed(toggleMin, toggleMinHighlight);
                // This is the only place that gives the toggle back its navigation after
                // UpdateDataOnSelectPressed set it to None.
                toggleMin.navigation = customNavToggleMin;
                return;
            }
          
            if (uiElementHighlighter.m_CurrentHighlightedGameObject == sliderMax.gameObject)
            {
                UpdateDataOnBackPressed(toggleMax, toggleMaxHighlight);
                toggleMax.navigation = customNavToggleMax;
                return;
            }
        }
    }

    public void UpdateDataOnSelectPressed(Selectable toggle, GameObject go_highlight, Selectable slider)
    {
        toggle.navigation = customNavNone;
        go_highlight.SetActive(false);
        slider.Select();
        // Setting inEditMode is what lets OnBackButtonPressed act on the next back press.
        Singleton<AnimationControlPanel>.Instance.inEditMode = true;
    }

    public void UpdateDataOnBackPressed(Selectable toggle, GameObject go_highlight)
    {
        go_highlight.SetActive(false);
        toggle.Select();
        Singleton<AnimationControlPanel>.Instance.inEditMode = false;
    }
}
