/*
 * Drives the model viewer's on-screen UI. It swaps keyboard and controller hint icons depending on
 * joystick detection, opens and closes the light menu, animation list and camera preset canvases,
 * and moves a highlight over five light option cells. ToggleLightMenu refuses while the animation
 * list is open, and ShowAnimationList refuses while the light menu is open. Opening either panel
 * hides the loading time, poly count, format and name texts and switches its UISet arrays; closing
 * restores them. Some methods go through GameController.Instance.uiManager rather than this
 * instance.
 */
using UnityEngine.UI;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.UI;
using System.Collections.Generic;
using SRD.Utils;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using DG.Tweening;

/// <summary>
/// Keyboard/controller hint pairs per action, filled in the Inspector. UpdateLayout shows one half
/// of most of these pairs and hides the other.
/// </summary>
[System.Serializable]
public class UIButtons
{
    public UIButtonPair catalogueScrollPair;
    public UIButtonPair cataloguePagePair;
    public UIButtonPair catalogueSelectPair;
    [Space(10)]
    public UIButtonPair modelViewerChangeLightOptionsPair;
    public UIButtonPair modelViewerSelectPair;
    public UIButtonPair ijklKeys;
    public UIButtonPair arrowKeys;
    public UIButtonPair autoRotate;
    public UIButtonPair backspace;
    public UIButtonPair toggleLightMenuButton;
    public UIButtonPair tab;
    public UIButtonPair r;
    public UIButtonPair zoom;
    public UIButtonPair toggleAnimationList;
    public UIButtonPair moveFrontBack;
    public UIButtonPair animationListScroll;
    public UIButtonPair toggleFloorReflection;
}

public class UiManager : MonoBehaviour
{

    [SerializeField] EventSystem eventSystem;
    /// <summary>
    /// When set, the periodic check skips joystick detection and applies testJoystickUI as the
    /// controller state.
    /// </summary>
    public bool overrideJoystickCheck = false;
    /// <summary>
    /// Forces the controller layout in Awake and keeps the periodic connection check from being
    /// scheduled.
    /// </summary>
    public bool testJoystickUI = false;

    InputSystemUIInputModule pcInputModule;
    SRDStandaloneInputModule srdInputModule;


    #region UI Components
    // World Space UI prefab

    [Space(10)]
    [SerializeField] GameObject loadingWorldSpaceUI;
    [SerializeField] Text loadingTimeWorldSpaceText, polyCountWorldSpaceText, fpsWorldSpaceText;
    [SerializeField] Text ModelFormatWorldSpaceText, ModelNameWorldSpaceText;

    // Screen Space UI prefab
    [Space(5)]
    [SerializeField] GameObject loadingScreenSpaceUI;
    [SerializeField] Text loadingTimeScreenSpaceText, polyCountScreenSpaceText;
    [SerializeField] Text ModelFormatScreenSpaceText, ModelNameScreenSpaceText;

    // Switching UI Mode
    [Space(10)]
    [SerializeField] GameObject[] worldSpaceUIElements;
    [SerializeField] GameObject[] screenSpaceUIElements;

    // Controller mode vs Keyboard mode UI
    [Space(10)]
    [SerializeField] Text rotateBy90ButtonText;
    [SerializeField] Text hudButtonText;

    [SerializeField] GameObject catalogueUIElements;
    [SerializeField] GameObject modelViewerLeftUIElements, lightCanvas, animationCanvas;
    [SerializeField] public GameObject cameraPresetCanvas;
    /// <summary>
    /// Raised each time ToggleCameraPresetList opens the preset canvas; the null-conditional call
    /// allows having no subscribers.
    /// </summary>
    public static Action OncameraPresetLoaded;
    /// <summary>
    /// Its sizeDelta.y plus the list spacing gives the scroll distance per row in
    /// HighlightAnimationInfoUI.
    /// </summary>
    [SerializeField] public RectTransform animationInfoPrefab;
    [SerializeField] VerticalLayoutGroup animationScrollViewContent;
    [SerializeField] GameObject showLightOptionsUI, showAnimationListUIGo;
    [SerializeField] Text showAnimationListUiText;
    /// <summary>
    /// Indexed by currentLightOptionIndex. ScrollCurrentLightOption moves between 0 and 4, so at
    /// least five entries are needed; any index past the end throws.
    /// </summary>
    [SerializeField] Image[] lightOptionsHighlights;

    [Space(10)]


    [SerializeField] bool modelViewerButtonsActive;
    [SerializeField] bool lightMenuActive;
    [SerializeField] bool animationListActive;
    [SerializeField] public bool cameraPresetActive;

    [Space(10)]
    // Model Viewer UI

    [SerializeField] GameObject[] modelViewerUIButtons;


    [Space(10)]
    [SerializeField] UIButtons uIButtons;

    /// <summary>
    /// Tinted grey or white as a group by ShowRootMovesUI.
    /// </summary>
    [SerializeField] GameObject[] rootMotionInactiveSet;

    [Header("UI Sets")]
    [SerializeField] UISet[] onLightMenuActiveSet;
    [SerializeField] UISet[] onLightMenuInactiveSet;
    [SerializeField] UISet[] onAnimationListInactiveSet;

    /// <summary>
    /// Every animation row created by InstantiateAnimationInfoPrefab, kept so Clean can destroy
    /// them.
    /// </summary>
    List<GameObject> instantiatedAnimationInfoGoList = new List<GameObject>();
    public GameObject animationListScrollUI;

    /// <summary>
    /// Direction passed by the four LightOption* methods to ScrollCurrentLightOption.
    /// </summary>
    enum ScrollDir { UP, DOWN, LEFT, RIGHT, NONE }
    #endregion UI Components

    public GameController gameController;

    #region Animation Slider-
    [SerializeField] public Slider animSlider;
    #endregion

    [Space(10)]
    public uint currentLightOptionIndex;
    public GameObject modelViewerRightUIElements;

    /// <summary>
    /// The first layout uses controller icons if any joystick name is reported, even an empty one,
    /// or if testJoystickUI is set. ControllerConnectionCheck then repeats every second, starting
    /// after two seconds, unless testJoystickUI is set. The left viewer UI starts shown; the light,
    /// animation and right panels start hidden.
    /// </summary>
    void Awake()
    {
        pcInputModule = eventSystem.GetComponent<InputSystemUIInputModule>();
        srdInputModule = eventSystem.GetComponent<SRDStandaloneInputModule>();
        if (Input.GetJoystickNames().Length == 0 && !testJoystickUI)
        {
            UpdateLayout(false);
        }else
        {
            UpdateLayout(true);
        }

        if(!testJoystickUI)
            InvokeRepeating(nameof(ControllerConnectionCheck), 2f, 1f);
        else
            UpdateLayout(true);
        modelViewerLeftUIElements.SetActive(true);
        lightCanvas.SetActive(false);
        animationCanvas.SetActive(false);
        modelViewerRightUIElements.SetActive(false);
        // DOTween is set up here, before HighlightAnimationInfoUI starts any tween.
        DOTween.Init();
    }

    /// <summary>
    /// Adds one row under the scroll content, named after the animation. The label must be a Text
    /// on the prefab's third child (index 2); GetChild throws if there are fewer children.
    /// </summary>
    public void InstantiateAnimationInfoPrefab(string animationName)
    {
        GameObject tileCloneGO = Instantiate(animationInfoPrefab.gameObject, animationScrollViewContent.transform);
        tileCloneGO.name = animationName;
        tileCloneGO.transform.GetChild(2).GetComponent<Text>().text = animationName;
        instantiatedAnimationInfoGoList.Add(tileCloneGO);
    }

    /// <summary>
    /// Hides child 0 of every row, then shows it on row i only. Then it tweens the content's local
    /// Y over 0.5 s to i row-steps. Example: rows 40 high with spacing 10 and i = 3 move the
    /// content to Y = 150. With no rows the highlight is skipped but the tween still runs; with
    /// rows, an i outside them throws.
    /// </summary>
    public void HighlightAnimationInfoUI(int i)
    {
        foreach (Transform info in animationScrollViewContent.transform){
            info.GetChild(0).gameObject.SetActive(false);
        }

        if (animationScrollViewContent.transform.childCount > 0)
            animationScrollViewContent.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);

        animationScrollViewContent.transform.DOLocalMoveY((animationInfoPrefab.sizeDelta.y + animationScrollViewContent.spacing) * i, 0.5f);
    }

    /// <summary>
    /// Only the first joystick name is examined, because both branches set i to the array length
    /// and end the loop. A non-empty name selects the controller layout and an empty one the
    /// keyboard layout. If the array is empty, UpdateLayout is not called and the current layout
    /// stays.
    /// </summary>
    void ControllerConnectionCheck()
    {
        if (overrideJoystickCheck)
        {
            UpdateLayout(testJoystickUI);
            return;
        }

        for (int i = 0; i < Input.GetJoystickNames().Length; i++)
        {
            if (!string.IsNullOrEmpty(Input.GetJoystickNames()[i]))
            {
                i = Input.GetJoystickNames().Length; 
                UpdateLayout(true);
            } else
            {
                i = Input.GetJoystickNames().Length;
                UpdateLayout(false);
            }
        }
    }

    void UpdateLayout(bool controllerAttached)
    {
        // Each pair below gets opposite states, so exactly one of its hint objects is active.
        uIButtons.catalogueScrollPair.keyboardUI.SetActive(!controllerAttached);
        uIButtons.catalogueScrollPair.controllerUI.SetActive(controllerAttached);

        uIButtons.cataloguePagePair.keyboardUI.SetActive(!controllerAttached);
        uIButtons.cataloguePagePair.controllerUI.SetActive(controllerAttached);

        uIButtons.catalogueSelectPair.keyboardUI.SetActive(!controllerAttached);
        uIButtons.catalogueSelectPair.controllerUI.SetActive(controllerAttached);

        // Model Viewer
        uIButtons.modelViewerChangeLightOptionsPair.keyboardUI.SetActive(!controllerAttached);
        uIButtons.modelViewerChangeLightOptionsPair.controllerUI.SetActive(controllerAttached);

        uIButtons.modelViewerSelectPair.keyboardUI.SetActive(!controllerAttached);
        uIButtons.modelViewerSelectPair.controllerUI.SetActive(controllerAttached);

        uIButtons.ijklKeys.keyboardUI.SetActive(!controllerAttached);
        uIButtons.ijklKeys.controllerUI.SetActive(controllerAttached);

        uIButtons.arrowKeys.keyboardUI.SetActive(!controllerAttached);
        uIButtons.arrowKeys.controllerUI.SetActive(controllerAttached);

        uIButtons.backspace.keyboardUI.SetActive(!controllerAttached);
        uIButtons.backspace.controllerUI.SetActive(controllerAttached);

        uIButtons.autoRotate.keyboardUI.SetActive(!controllerAttached);
        uIButtons.autoRotate.controllerUI.SetActive(controllerAttached);

        uIButtons.toggleLightMenuButton.keyboardUI.SetActive(!controllerAttached);
        uIButtons.toggleLightMenuButton.controllerUI.SetActive(controllerAttached);

        uIButtons.toggleAnimationList.keyboardUI.SetActive(!controllerAttached);
        uIButtons.toggleAnimationList.controllerUI.SetActive(controllerAttached);

        uIButtons.tab.keyboardUI.SetActive(!controllerAttached);
        uIButtons.tab.controllerUI.SetActive(controllerAttached);

        uIButtons.r.keyboardUI.SetActive(!controllerAttached);
        uIButtons.r.controllerUI.SetActive(controllerAttached);

        uIButtons.zoom.keyboardUI.SetActive(!controllerAttached);
        uIButtons.zoom.controllerUI.SetActive(controllerAttached);

        uIButtons.moveFrontBack.keyboardUI.SetActive(!controllerAttached);
        uIButtons.moveFrontBack.controllerUI.SetActive(controllerAttached);

        uIButtons.animationListScroll.keyboardUI.SetActive(!controllerAttached);
        uIButtons.animationListScroll.controllerUI.SetActive(controllerAttached);
    }

    public bool LightMenuActive
    {
        get => lightMenuActive;
        set => lightMenuActive = value;
    }

    public bool AnimationListActive
    {
        get => animationListActive;
        set => animationListActive = value;
    }

    /// <summary>
    /// Only false has an effect: it closes the light menu. True leaves everything as it is.
    /// </summary>
    internal void ShowCatalogueUI(bool _enabled)
    {
        if (!_enabled)ShowLightMenu(false);
    }

    /// <summary>
    /// Sets every CanvasRenderer under the object, including its own, to white.
    /// GetComponentsInChildren skips inactive children, so they keep their old tint.
    /// </summary>
    internal static void HighlightButton(GameObject _go)
    {
        foreach (CanvasRenderer renderer in _go.GetComponentsInChildren<CanvasRenderer>())
        {
            renderer.SetColor(new Color(1.0f, 1f, 1f, 1f));
        }
    }

    /// <summary>
    /// Dims every active CanvasRenderer under the object to RGB 0.3, fully opaque; HighlightButton
    /// resets them to white.
    /// </summary>
    internal static void DehighlightButton(GameObject _go)
    {
        foreach (CanvasRenderer renderer in _go.GetComponentsInChildren<CanvasRenderer>())
        {
            renderer.SetColor(new Color(0.3f, 0.3f, 0.3f, 1f));
        }
    }

    /// <summary>
    /// True greys out the rootMotionInactiveSet elements with DehighlightButton's tint; false
    /// resets them to white.
    /// </summary>
    internal void ShowRootMovesUI(bool enabled)
    {
        if (enabled)
        {
            foreach (var  element in rootMotionInactiveSet)
            {
                foreach (CanvasRenderer renderer in element.GetComponentsInChildren<CanvasRenderer>())
                {
                    renderer.SetColor(new Color(0.3f, 0.3f, 0.3f, 1f));
                }
            }
        }else
        {
            foreach (var element in rootMotionInactiveSet)
            {
                foreach (CanvasRenderer renderer in element.GetComponentsInChildren<CanvasRenderer>())
                {
                    renderer.SetColor(Color.white);
                }
            }
        }
    }

    /// <summary>
    /// Each of the four directional inputs is ignored unless the light menu is open.
    /// </summary>
    public void LightOptionUp()
    {
        if (!LightMenuActive)
        {
            return;
        }
        ScrollCurrentLightOption(ScrollDir.UP);

    }

    public void LightOptionDown()
    {
        if (!LightMenuActive)
        {
            return;
        }
        ScrollCurrentLightOption(ScrollDir.DOWN);

    }

    public void LightOptionLeft()
    {
        if (!LightMenuActive)
        {
            return;
        }
        ScrollCurrentLightOption(ScrollDir.LEFT);
    }

    public void LightOptionRight()
    {
        if (!LightMenuActive)
        {
            return;
        }
        ScrollCurrentLightOption(ScrollDir.RIGHT);
    }

    /// <summary>
    /// Clears every highlight and then shows the one at currentLightOptionIndex, so at most one is
    /// visible.
    /// </summary>
    internal void LightOptionHighlight()
    {
        foreach (Image image in lightOptionsHighlights)
        {
            image.gameObject.SetActive(false);
        }
        lightOptionsHighlights[currentLightOptionIndex].gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides all option highlights and has the light manager dehighlight its disabled light
    /// buttons. Called when leaving cell 4 and when the light menu closes.
    /// </summary>
    internal void LightOptionDehighlight()
    {
        foreach (Image image in lightOptionsHighlights)
        {
            image.gameObject.SetActive(false);
        }
        GameController.Instance.lightManager.DehighlightAllDisabledLightButton();

    }

    /// <summary>
    /// Reads the light menu state and index from GameController's uiManager, not from this
    /// instance. Select does something only on cell 4 with the light menu open, where it toggles
    /// the current light.
    /// </summary>
    public void LightOptionSelect()
    {
        if (GameController.Instance.uiManager.LightMenuActive && GameController.Instance.uiManager.currentLightOptionIndex == 4)
        {
            GameController.Instance.lightManager.ToggleCurrentLightButton();
            return;
        }

    }

    /// <summary>
    /// Moves: 0 right to 1, 1 left to 0, 0 and 1 down to 2, 2 up to 0 and down to 3, 3 up to 2 and
    /// down to 4, 4 up to 3. Example: from 1, DOWN gives 2, and UP from there gives 0, not 1. Any
    /// other direction keeps the index, and so does an index above 4, since no case matches it. The
    /// highlight is redrawn afterwards in every case.
    /// </summary>
    void ScrollCurrentLightOption(ScrollDir scrollDir)
    {
        switch (currentLightOptionIndex)
        {
            case 0:
                if (scrollDir == ScrollDir.RIGHT)
                {
                    currentLightOptionIndex = 1;
                }
                if(scrollDir == ScrollDir.DOWN)
                {
                    currentLightOptionIndex = 2;
                }
                break;
            case 1:
                if (scrollDir == ScrollDir.LEFT)
                {
                    currentLightOptionIndex = 0;
                }
                if (scrollDir == ScrollDir.DOWN)
                {
                    currentLightOptionIndex = 2;
                }
                break;
            case 2:
                if (scrollDir == ScrollDir.UP)
                {
                    currentLightOptionIndex = 0;
                }
                if (scrollDir == ScrollDir.DOWN)
                {
                    currentLightOptionIndex = 3;
                }
                break;
            case 3:
                if (scrollDir == ScrollDir.UP)
                {
                    currentLightOptionIndex = 2;
                }
                if (scrollDir == ScrollDir.DOWN)
                {
                    currentLightOptionIndex =  4;
                }
                break;
            case 4:
                if(scrollDir == ScrollDir.UP)
                {
                    currentLightOptionIndex = 3;
                    // Leaving the light row clears all highlights, including the light manager's;
                    // the LightOptionHighlight call below then shows cell 3.
                    LightOptionDehighlight();
                    
                }
                // On cell 4, left and right keep the index and move the light manager's hover to
                // the previous or next light.
                if (scrollDir == ScrollDir.LEFT)
                {
                    GameController.Instance.lightManager.HoverOnPreviousLight();
                }
                if (scrollDir == ScrollDir.RIGHT)
                {
                    GameController.Instance.lightManager.HoverOnNextLight();
                }
                break;
        }

        LightOptionHighlight();
    }

    internal void UpdateHudText(string str)
    {
        hudButtonText.text = str;
    }

    internal void UpdateRotateBy90UIText(string str)
    {
        rotateBy90ButtonText.text = str;
    }


    public void SwitchToPCMode()
    {
        foreach (var element in worldSpaceUIElements)
        {
            element.SetActive(false);
        }
        foreach (var element in screenSpaceUIElements)
        {
            element.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the world space elements but leaves the screen space ones as they were.
    /// </summary>
    public void SwitchToSRDMode()
    {
        foreach (var element in worldSpaceUIElements)
        {
            element.SetActive(true);
        }
    }

    /// <summary>
    /// Showing enables only the set that matches GameController.Instance.pcModeEnabled: screen
    /// space texts in PC mode, otherwise world space texts plus the FPS text. Hiding disables both
    /// sets in either mode.
    /// </summary>
    internal void ShowLoadingTimeAndPolycountUI(bool show)
    {
        if(show)
        {
            if (GameController.Instance.pcModeEnabled)
            {
                loadingTimeScreenSpaceText.enabled = true;
                polyCountScreenSpaceText.enabled = true;
                ModelFormatScreenSpaceText.enabled = true;
                ModelNameScreenSpaceText.enabled = true;
            }
            else
            {
                loadingTimeWorldSpaceText.enabled = true;
                polyCountWorldSpaceText.enabled = true;
                ModelFormatWorldSpaceText.enabled = true;
                ModelNameWorldSpaceText.enabled = true;
                fpsWorldSpaceText.enabled = true;
            }
        }
        else
        {
            loadingTimeScreenSpaceText.enabled = false;
            polyCountScreenSpaceText.enabled = false;
            loadingTimeWorldSpaceText.enabled = false;
            polyCountWorldSpaceText.enabled = false;
            fpsWorldSpaceText.enabled = false;
            ModelFormatScreenSpaceText.enabled = false;
            ModelFormatWorldSpaceText.enabled = false;
            ModelNameScreenSpaceText.enabled = false;
            ModelNameWorldSpaceText.enabled = false;
        }
    }

    internal void UpdatePostLoadUIElements(float loadingTime = 0f, uint polygonCount = 0, bool show = false)
    {
    }

    /// <summary>
    /// Sets the index directly, bypassing the grid moves, then redraws; the value must be within
    /// lightOptionsHighlights.
    /// </summary>
    public void HighlightLightOption(uint currentLightOptionIndex)
    {
        this.currentLightOptionIndex = currentLightOptionIndex;
        LightOptionHighlight();
    }

    /// <summary>
    /// Destroys the rows at once with DestroyImmediate, then closes the animation list. If the
    /// light menu is open, ShowAnimationList returns early and the list stays flagged open.
    /// </summary>
    public void Clean()
    {
        foreach (var tiles in instantiatedAnimationInfoGoList)
        {
            DestroyImmediate(tiles);
        }

        ShowAnimationList(false);
    }

    /// <summary>
    /// True dims the second model viewer button and false brightens it; modelViewerUIButtons needs
    /// at least two entries.
    /// </summary>
    public void AutoRotateToggle(bool isON)
    {
        if (isON)
        {
            DehighlightButton(modelViewerUIButtons[1]);
        }else
        {
            HighlightButton(modelViewerUIButtons[1]);
        }
    }

    internal void ShowLoadingUI(bool enabled)
    {
    }

    internal void HighlightAnimationListUI()
    {
    }

    internal void ToggleUI()
    {
        // The viewer buttons stay as they are while the light menu or animation list is open.
        if (lightMenuActive || animationListActive) return;

        if (!modelViewerButtonsActive)
        {
            ShowModelViewerUIButtons();
        } else
        {
            HideModelViewerUIButtons();
        }
    }

    /// <summary>
    /// Flips LightMenuActive and then passes the new value to ShowLightMenu. Opening also calls
    /// SetColorRed on DataManager's light manager when DataManager.instance is present.
    /// </summary>
    internal void ToggleLightMenu()
    {
        if (AnimationListActive)
        {
            return;
        }else
        {
            LightMenuActive = !LightMenuActive;
            if (LightMenuActive)
            {
                ShowLightMenu(true);
                if (DataManager.instance)
                    DataManager.instance.lightManager.SetColorRed();
            }
            else
            {
                ShowLightMenu(false);
            }
        }
    }

    internal void ToggleAnimationList()
    {
    }

    /// <summary>
    /// Camera presets toggle only in the SINGLEVIEW menu category; in any other category the call
    /// is ignored.
    /// </summary>
    internal void TogglePreset()
    {
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.SINGLEVIEW)
        {
            GameController.Instance.uiManager.ToggleCameraPresetList();
        }
    }

    /// <summary>
    /// cameraPresetActive follows the canvas state, and OncameraPresetLoaded fires only when
    /// opening.
    /// </summary>
    internal void ToggleCameraPresetList()
    {
        if (!cameraPresetActive)
        {
            cameraPresetCanvas.SetActive(true);
            cameraPresetActive = true;
            OncameraPresetLoaded?.Invoke();
        }
        else
        {
            cameraPresetCanvas.SetActive(false);
            cameraPresetActive = false;
        }
    }

    /// <summary>
    /// The HUD label changes only in development builds, but the buttons are shown in every build.
    /// </summary>
    internal void ShowModelViewerUIButtons()
    {
        if (Debug.isDebugBuild)
            UpdateHudText("HIDE UI");

        foreach(GameObject go in modelViewerUIButtons)
        {
            go.SetActive(true);
        }
        HighlightAnimationListUI();
        modelViewerButtonsActive = true;

    }

    internal void HideModelViewerUIButtons()
    {
        if (Debug.isDebugBuild)
            UpdateHudText("SHOW UI");

        foreach (GameObject go in modelViewerUIButtons)
        {
            go.SetActive(false);
        }
        modelViewerButtonsActive = false;
    }

    /// <summary>
    /// In development builds the call is dropped while the animation list is open; other builds
    /// carry on. Opening shows the viewer buttons and light canvas, highlights the current option,
    /// hides the animation-list button, refreshes the light UI if a current light exists, and hides
    /// the load info. Closing reverses these steps. Activation runs before deactivation, so a UISet
    /// in both arrays ends up deactivated either way.
    /// </summary>
    internal void ShowLightMenu(bool lightMenuEnabled)
    {
        if(Debug.isDebugBuild && AnimationListActive)
            return;
        LightMenuActive = lightMenuEnabled;
        if (LightMenuActive)
        {
            ShowModelViewerUIButtons();
            lightCanvas.SetActive(true);
            LightOptionHighlight();
            showAnimationListUIGo.SetActive(false);
            if(GameController.Instance.lightManager.currentLight != null)
                GameController.Instance.lightManager.SetLightUI(GameController.Instance.lightManager.currentLight);

            ShowLoadingTimeAndPolycountUI(false);
            foreach (var UISet in onLightMenuActiveSet)
            {
                UISet.Activate();
            }
            foreach (var UISet in onLightMenuInactiveSet)
            {
                UISet.Deactivate();
            }
        }else
        {
            lightCanvas.SetActive(false);
            LightOptionDehighlight();
            showAnimationListUIGo.SetActive(true);
            HighlightAnimationListUI();
            ShowLoadingTimeAndPolycountUI(true);
            foreach (var UISet in onLightMenuInactiveSet)
            {
                UISet.Activate();
            }
            foreach (var UISet in onLightMenuActiveSet)
            {
                UISet.Deactivate();
            }
        }
    }

    /// <summary>
    /// Ignored while the light menu is open. The parameter hides the field of the same name, so the
    /// field is updated only through the property assignment below.
    /// </summary>
    internal void ShowAnimationList(bool animationListActive)
    {
        if (LightMenuActive){ return; }
        else
        {
            AnimationListActive = animationListActive;
            animationCanvas.SetActive(AnimationListActive);

            // Opening hides the light options button, shows the scroll UI and hides the load info;
            // closing undoes each of these.
            if (animationListActive)
            {
                showLightOptionsUI.SetActive(false);
                showLightOptionsUI.SetActive(false);
                showAnimationListUiText.text = "HIDE" + " ANIMATION LIST";
                animationListScrollUI.SetActive(true);
                ShowLoadingTimeAndPolycountUI(false);
                foreach (var UISet in onAnimationListInactiveSet)
                {
                    UISet.Deactivate();
                }
            }
            else
            {
                showLightOptionsUI.SetActive(true);
                showAnimationListUiText.text = "SHOW" + " ANIMATION LIST";
                ShowLoadingTimeAndPolycountUI(true);
                foreach (var UISet in onAnimationListInactiveSet)
                {
                    UISet.Activate();
                }
                animationListScrollUI.SetActive(false);
            }
        }
    }

    #region AnimSlider
    /// <summary>
    /// animSlider accepts input only from AnimSliderEnter until AnimSliderExit.
    /// </summary>
    public void AnimSliderEnter()
    {
        animSlider.interactable = true;
    }

    public void AnimSliderExit()
    {
        animSlider.interactable = false;
    }

    #endregion
    
}
