/*
 * Drives three scene lights (sun, focus, candle) from one shared UI panel. The player turns on one
 * light at a time, and the light that is on becomes currentLight, which the color picker, hue
 * slider, intensity slider and rotation slider then edit. Start wires those controls to the
 * OnUpdate handlers. The handlers copy slider values into the current SceneLight, so SetLightUI
 * can restore them when that light is selected again. While the light menu is active, FixedUpdate
 * lets the right stick nudge the control chosen by uiManager.currentLightOptionIndex.
 * ResetAllLightOptions turns the three lights off and restores each one from its
 * DefaultLightValue.
 */
using DG.Tweening;
using HSVPicker;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LightManager : MonoBehaviour
{
    /// <summary>
    /// Passed to the three SceneLights in Start. Together with Debug.isDebugBuild it also gates
    /// several extra steps below, so in a non-debug build those steps never run, whatever this flag
    /// says.
    /// </summary>
    public bool showDebug;

    [Space(10)]
    [Header("                              DEFAULT VALUES")]
    [SerializeField]
    public DefaultLightValue defaultSunLight;
    public DefaultLightValue defaultFocusLight;
    /// <summary>
    /// Its color is also what ResetLightUI gives the picker when the candle is current, in place of
    /// white.
    /// </summary>
    public DefaultLightValue defaultCandleLight;

    [Header("                                   OUTPUT")]
    [SerializeField]
    public SceneLight sunLight;
    [SerializeField]
    public SceneLight focusLight;
    [SerializeField]
    public SceneLight candleLight;

    [Space(10)]
    [SerializeField]
    private Light defaultAmbientLight;
    [SerializeField]
    public Light catalogueFocusLight;

    [Space(10)]
    [SerializeField]
    private Image[] lightButtonImages; // For highlighting

    [SerializeField]
    public SceneLight currentLight;
    [Header("Slider speeds")]
    [SerializeField]
    private float normalSliderSlideSpeed = 0.25f;
    [SerializeField]
    private float colorPickerSlideSpeed = 0.25f;


    [Space(10)]
    public Slider lightIntensitySlider;
    public Slider lightRotateSlider;
    [SerializeField]
    private Text lightIntensityHeader;
    [SerializeField]
    private Text lightRotateHeader;
    [SerializeField]
    private BoxSlider colorPickerBoxSlider;
    [SerializeField]
    private Slider colorPickerHueSlider;
    [SerializeField]
    private ColorPicker colorPicker;

    [Space(10)]
    private int hoverOnLightButtonIndex = 0;
    [Space(10)]
    public float lastBoxSliderVal = -1.0f;
    public float lastBoxSliderValY = -1.0f;
    public float lastHueVal = -1.0f;


    // Start is called before the first frame update
    void Start()
    {
        // Pushes the inspector flag into each light before any UI event can reach them.
        sunLight.SetShowDebug(showDebug);
        focusLight.SetShowDebug(showDebug);
        candleLight.SetShowDebug(showDebug);

        // These listeners are how picker and slider changes reach currentLight. Stick input in
        // FixedUpdate only moves the controls and lets these events apply the values, except the
        // hue case, which also writes the color directly.
        colorPicker.onValueChanged.AddListener(OnUpdateColorSlider);
        colorPickerBoxSlider.onValueChanged.AddListener(OnUpdateBoxSlider);
        colorPickerHueSlider.onValueChanged.AddListener(OnUpdateHueSlider);
        lightIntensitySlider.onValueChanged.AddListener(OnUpdateLightIntensity);
        lightRotateSlider.onValueChanged.AddListener(OnUpdateLightRotation);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        // Stick handling is skipped entirely while the menu is closed, so the sliders keep
        // whatever interactable state they last had.
        if (GameController.Instance.uiManager.LightMenuActive)
        {
            if (currentLight != null && currentLight.light != null)
            {
                lightIntensitySlider.interactable = true;
                // Rotation is enabled here only for the focus light; for other lights it keeps the
                // state SetLightUI gave it.
                if (currentLight.type == SceneLightType.FOCUS)
                {
                    lightRotateSlider.interactable = true;
                }
                colorPickerBoxSlider.interactable = true;
                colorPickerHueSlider.interactable = true;
            }
            else
            {
                lightIntensitySlider.interactable = false;
                lightRotateSlider.interactable = false;
                colorPickerBoxSlider.interactable = false;
                colorPickerHueSlider.interactable = false;
            }

            // The option index picks the control the right stick drives: 0 the saturation/value
            // box, 1 hue, 2 intensity, 3 rotation. Any other value does nothing.
            switch (GameController.Instance.uiManager.currentLightOptionIndex)
            {
                // Light color adjustment
                case 0:
                    // Each axis moves by sign only, so a slight push and a full push give the same
                    // speed; results are clamped to 0..1.
                    if (colorPicker && colorPickerBoxSlider.interactable)
                    {
                        if (Controls.rightStickVec.x > 0.0f)
                        {
                            colorPickerBoxSlider.value = Mathf.Clamp(colorPickerBoxSlider.value + colorPickerSlideSpeed * Time.deltaTime, 0.0f, 1.0f);
                        }
                        else if (Controls.rightStickVec.x < 0.0f)
                        {
                            colorPickerBoxSlider.value = Mathf.Clamp(colorPickerBoxSlider.value - colorPickerSlideSpeed * Time.deltaTime, 0.0f, 1.0f);
                        }
                        if (Controls.rightStickVec.y > 0.0f)
                        {
                            colorPickerBoxSlider.valueY = Mathf.Clamp(colorPickerBoxSlider.valueY + colorPickerSlideSpeed * Time.deltaTime, 0.0f, 1.0f);
                        }
                        else if (Controls.rightStickVec.y < 0.0f)
                        {
                            colorPickerBoxSlider.valueY = Mathf.Clamp(colorPickerBoxSlider.valueY - colorPickerSlideSpeed * Time.deltaTime, 0.0f, 1.0f);
                        }
                    }
                    break;
                // Color selection
                case 1:
                    if (colorPickerHueSlider.interactable)
                    {
                        if (Controls.rightStickVec.y > 0.0f)
                        {
                            colorPickerHueSlider.value = Mathf.Clamp(colorPickerHueSlider.value + normalSliderSlideSpeed * Time.deltaTime, 0.0f, 1.0f);
                            if (currentLight != null)
                            {
                                // The hue slider's own event stores hueValue, but the color is
                                // also copied here from the picker so the light follows the stick.
                                // currentLight.light is non-null here, because the hue slider was
                                // made interactable above only in that case.
                                currentLight.light.color = colorPicker.CurrentColor;
                            }
                        }
                        else if (Controls.rightStickVec.y < 0.0f)
                        {
                            colorPickerHueSlider.value = Mathf.Clamp(colorPickerHueSlider.value - normalSliderSlideSpeed * Time.deltaTime, 0.0f, 1.0f);
                            if (currentLight != null)
                            {
                                currentLight.light.color = colorPicker.CurrentColor;
                            }
                        }
                    }
                    break;
                // Intensity slider
                case 2:
                    if (lightIntensitySlider.interactable)
                    {
                        if (Controls.rightStickVec.x < 0.0f)
                        {
                            // Intensity follows the horizontal axis, while hue uses the vertical
                            // one.
                            lightIntensitySlider.value = Mathf.Clamp(lightIntensitySlider.value - normalSliderSlideSpeed * Time.deltaTime, 0.0f, 1.0f);
                        }
                        else if (Controls.rightStickVec.x > 0.0f)
                        {
                            lightIntensitySlider.value = Mathf.Clamp(lightIntensitySlider.value + normalSliderSlideSpeed * Time.deltaTime, 0.0f, 1.0f);
                        }
                    }
                    break;
                // Angle/Rotation slider
                case 3:
                    if (lightRotateSlider.interactable)
                    {
                        if (Controls.rightStickVec.x < 0.0f)
                        {
                            // The value change raises onValueChanged and reaches
                            // OnUpdateLightRotation, which turns only a focus light.
                            lightRotateSlider.value = Mathf.Clamp(lightRotateSlider.value - normalSliderSlideSpeed * Time.deltaTime, 0.0f, 1.0f);
                        }
                        else if (Controls.rightStickVec.x > 0.0f)
                        {
                            lightRotateSlider.value = Mathf.Clamp(lightRotateSlider.value + normalSliderSlideSpeed * Time.deltaTime, 0.0f, 1.0f);
                        }
                    }
                    break;
            }
        }
    }

    internal void InitializeAllLights()
    {
    }

    internal void SetIntialLight()
    {
        // Makes the focus light current no matter which light is on.
        currentLight = focusLight;
        // intensity = initIntensity * (1 + slider * multiplier * scale), where scale is the last
        // model's X local scale; e.g. initIntensity 2, slider 0.5, multiplier 3, scale 1 gives 2 +
        // 2*0.5*3*1 = 5. Assumes the model list is non-empty.
        currentLight.light.intensity = currentLight.initIntensity + (currentLight.initIntensity * currentLight.intensitySliderValue * currentLight.intensityMultiplication * ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count -1].transform.localScale.x);
    }

    public void SetColorRed()
    {
        // Passes hue 0 and box position (0, 1), following the argument order SetLightUI uses for
        // SetColor.
        colorPickerBoxSlider.gameObject.GetComponent<SVBoxSlider>().SetColor(0f, 0f, 1f);
    }

    private void UpdateLightIntensitySliderValue(float value)
    {
        // Setting value raises onValueChanged when it actually changes, which also runs
        // OnUpdateLightIntensity.
        lightIntensitySlider.value = value;
    }

    private void UpdateLightRotationSliderValue(float value)
    {
        // Moves the slider only in a debug build with showDebug set; otherwise the call has no
        // effect.
        if (Debug.isDebugBuild && showDebug)
        {
            lightRotateSlider.value = value;
        }
    }

    #region Light Actual Functions
    /// <summary>
    /// Turns each light off, deactivates its GameObject and resets its button tint to white.
    /// currentLight is left as is, so callers clear it themselves, as ResetAllLightOptions does.
    /// </summary>
    private void SwitchAllLightsOff()
    {
        sunLight.SetLightOn(false);
        sunLight.go.SetActive(false);
        sunLight.button.image.color = Color.white;

        focusLight.SetLightOn(false);
        focusLight.go.SetActive(false);
        focusLight.button.image.color = Color.white;

        candleLight.SetLightOn(false);
        candleLight.go.SetActive(false);
        candleLight.button.image.color = Color.white;
    }

    internal void EnableDefaultAmbientLight(bool _enabled)
    {
        if (!defaultAmbientLight)
        {
            Debug.LogError("LightManager Failed to find DefaultAmbientLight object");
        }
        else
        {
            defaultAmbientLight.enabled = _enabled;
        }
    }

    void OnUpdateColorSlider (Color color)
    {
        // Ignored while the menu is closed, so picker updates that arrive then leave the light's
        // color unchanged.
        if (GameController.Instance.uiManager.LightMenuActive && currentLight != null && currentLight.light != null)
        {
            currentLight.light.color = color;
        }
    }

    void OnUpdateBoxSlider (float value, float valueY)
    {
        if (GameController.Instance.uiManager.LightMenuActive && currentLight != null)
        {
            // Reads both axes from the slider rather than from the event arguments; SetLightUI and
            // SetColor later push this stored pair back into the box.
            currentLight.boxSliderValue = colorPickerBoxSlider.value ;
            currentLight.boxSliderValueY = colorPickerBoxSlider.valueY ;

            // Moves the menu highlight to option 0 so focus follows the control that was last
            // changed.
            GameController.Instance.uiManager.HighlightLightOption(0);
        }
    }

    void OnUpdateHueSlider (float sliderValue)
    {
        if (GameController.Instance.uiManager.LightMenuActive && currentLight != null)
        {
            // Stored so SetLightUI and SetColor can put the hue slider and box back for this
            // light.
            currentLight.hueValue = sliderValue;

            GameController.Instance.uiManager.HighlightLightOption(1);
        }
    }

    public void OnIntensitySliderSelect()
    {
        GameController.Instance.uiManager.HighlightLightOption(2);
    }

    void OnUpdateLightIntensity (float sliderMultiplication)
    {
        if (currentLight != null && currentLight.light != null)
        {
            // UpdateIntensity applies the factor to the light, and storing it lets SetLightUI
            // restore the slider when this light is selected again. Unlike the color handlers,
            // this one also runs while the menu is closed.
            currentLight.UpdateIntensity(sliderMultiplication);
            currentLight.intensitySliderValue = sliderMultiplication;
        }
    }

    public void OnUpdateLightRotation(float value)
    {
        // Only a focus light is rotated; for the sun or candle the value is not stored.
        if (currentLight != null && currentLight.light != null && currentLight.type == SceneLightType.FOCUS)
        {
            currentLight.UpdateAngle(value);

            if (currentLight.type != SceneLightType.CANDLE)
            {
                currentLight.rotateSliderValue = value;
            }
        }


        // Runs even when no light is current, so ResetAllLightOptions and ResetLightUI also move
        // the highlight to option 3.
        GameController.Instance.uiManager.HighlightLightOption(3);
    }

    public void ResetLightUI()
    {
        if (Debug.isDebugBuild && showDebug)
        {
            if (currentLight != null && currentLight.type == SceneLightType.CANDLE)
                OnUpdateColorSlider(defaultCandleLight.color);
            else
                OnUpdateColorSlider(Color.white);
        }

        // The picker returns to the candle's default color for the candle, and to white for any
        // other light or when none is current.
        if (currentLight != null && currentLight.type == SceneLightType.CANDLE)
            colorPicker.AssignColor(defaultCandleLight.color);
        else
            colorPicker.AssignColor(Color.white);

        // The slider only fires its event when its value changes, so the direct handler call
        // resets the light even if the slider was already at 0.
        lightIntensitySlider.value = 0.0f;
        OnUpdateLightIntensity(0.0f);

        lightRotateSlider.value = 0.0f;
        OnUpdateLightRotation(0.0f);
    }

    public void SaveLastLightSettings()
    {
    }

    public void LoadLastLightSettings()
    {
    }

    internal void SetRotationSliderInteractable()
    {
    }

    #endregion

    #region Light UI Stuff
    // When switching target
    public void SetLightUI(SceneLight sceneLight)
    {
        // Assumes sceneLight and its Light are non-null; sceneLight.light.color is read below
        // without a check.
        currentLight = sceneLight;

        // Sun and candle get a locked slider at 0. Its change event reaches OnUpdateLightRotation,
        // which leaves non-focus lights unturned and only moves the highlight.
        if (sceneLight.type == SceneLightType.CANDLE || sceneLight.type == SceneLightType.SUN)
        {
            lightRotateSlider.interactable = false;
            lightRotateSlider.value = 0.0f;
        }
        else
        {
            lightRotateSlider.interactable = true;
        }

        lastBoxSliderVal = sceneLight.boxSliderValue;
        lastBoxSliderValY = sceneLight.boxSliderValueY;
        lastHueVal = sceneLight.hueValue;

        if (Debug.isDebugBuild && showDebug)
            OnUpdateColorSlider(sceneLight.light.color);

        // Loads the light's actual color into the picker before the hue and box are synced below.
        colorPicker.AssignColor(sceneLight.light.color);

        // Setting the slider and also calling the handler covers the case where the stored value
        // equals the slider's current one and no event fires.
        lightIntensitySlider.value = sceneLight.intensitySliderValue;
        OnUpdateLightIntensity(sceneLight.intensitySliderValue);

        // The candle keeps the 0 set above; the sun also got 0 above but now receives its stored
        // rotateSliderValue.
        if (sceneLight.type != SceneLightType.CANDLE)
        {
            lightRotateSlider.value = sceneLight.rotateSliderValue;
        }

        // The hue slider and SV box are pushed to the stored hue and box position only while the
        // menu is open.
        if (GameController.Instance.uiManager.LightMenuActive && currentLight != null)
        {
            ColorSlider hueSlider = colorPickerHueSlider.gameObject.GetComponent<ColorSlider>();
            hueSlider.SliderChanged(sceneLight.hueValue);

            SVBoxSlider boxSlider = colorPickerBoxSlider.gameObject.GetComponent<SVBoxSlider>();
            boxSlider.SetColor(sceneLight.hueValue, sceneLight.boxSliderValue, sceneLight.boxSliderValueY);
        }
    }

    /// <summary>
    /// Restores the SV box from the first light found on, checking sun, then focus, then candle; if
    /// no light is on, it does nothing.
    /// </summary>
    public void SetColor()
    {
        if (sunLight.IsOn)
        {
            SVBoxSlider boxSlider = colorPickerBoxSlider.gameObject.GetComponent<SVBoxSlider>();
            boxSlider.SetColor(sunLight.hueValue, sunLight.boxSliderValue, sunLight.boxSliderValueY);
        }
        else if (focusLight.IsOn)
        {
            SVBoxSlider boxSlider = colorPickerBoxSlider.gameObject.GetComponent<SVBoxSlider>();
            boxSlider.SetColor(focusLight.hueValue, focusLight.boxSliderValue, focusLight.boxSliderValueY);
        }
        else if (candleLight.IsOn)
        {
            SVBoxSlider boxSlider = colorPickerBoxSlider.gameObject.GetComponent<SVBoxSlider>();
            boxSlider.SetColor(candleLight.hueValue, candleLight.boxSliderValue, candleLight.boxSliderValueY);
        }
    }


    // When switching Light
    public void SaveLightUIValue(SceneLight sceneLight)
    {
    }

    #endregion

    /// <summary>
    /// Builds a light's start state from its defaults relative to a target point. Position is
    /// targetPos plus the reference light's local offset; e.g. target (0,1,0) and offset (2,3,-4)
    /// give (2,4,-4). initDist is measured from the reference light's world position to the target.
    /// </summary>
    private void InitializeSceneLightData(SceneLight sceneLight, DefaultLightValue defaultLightValue, Vector3 targetPos)
    {
        // boxSliderValue is copied only in a debug build with showDebug set; the fields after it
        // are copied in every case.
        if (Debug.isDebugBuild && showDebug)
        {
            sceneLight.boxSliderValue = defaultLightValue.boxSliderValue;
        }
        sceneLight.boxSliderValueY = defaultLightValue.boxSliderValueY;
        sceneLight.hueValue = defaultLightValue.hueValue;

        sceneLight.intensitySliderValue = defaultLightValue.intensitySliderValue;
        sceneLight.rotateSliderValue = defaultLightValue.rotateSliderValue;

        sceneLight.initPos = targetPos + defaultLightValue.light.transform.localPosition;
        sceneLight.currentPos = targetPos + defaultLightValue.light.transform.localPosition;
        sceneLight.initRotation = defaultLightValue.light.transform.localEulerAngles;
        sceneLight.initIntensity = defaultLightValue.intensity;
        sceneLight.intensityMultiplication = defaultLightValue.intensityMultiplication;
        sceneLight.initRange = defaultLightValue.range;

        sceneLight.targetPos = targetPos;
        sceneLight.targetScale = 1.0f;
        sceneLight.initDist = Vector3.Distance(defaultLightValue.light.transform.position, targetPos);
        sceneLight.currentDist = sceneLight.initDist;
        sceneLight.initTargetPos = targetPos;

        sceneLight.initColor = defaultLightValue.color;
    }

    #region Frontend Stuff
    // Initilise all lights to initial state
    internal void ResetAllLightOptions()
    {
        // The index goes to 0 and then 1 before HoverOnLightButton, so after a reset the cursor
        // rests on the focus button, tinted grey.
        hoverOnLightButtonIndex = 0;

        currentLight = null;
        // currentLight is cleared first, so the handlers called below find no light to change.
        SwitchAllLightsOff();

        hoverOnLightButtonIndex = 1;
        HoverOnLightButton();


        // Slider values to 0
        OnUpdateLightRotation(0.0f);

        // Defaults are restored after the rotation reset, and ResetSceneLightData also zeroes each
        // light's angle itself.
        ResetSceneLightData(sunLight, defaultSunLight);
        ResetSceneLightData(focusLight, defaultFocusLight);
        ResetSceneLightData(candleLight, defaultCandleLight);
    }

    // Initilise a light to initial state
    private void ResetSceneLightData(SceneLight sceneLight, DefaultLightValue defaultLightValue)
    {
        // The angle is zeroed first. Then transform, intensity, color and range are written to the
        // Light from the defaults, and chained assignment keeps initIntensity and initColor in
        // step.
        sceneLight.UpdateAngle(0f);
        sceneLight.boxSliderValue = defaultLightValue.boxSliderValue;
        sceneLight.boxSliderValueY = defaultLightValue.boxSliderValueY;
        sceneLight.hueValue = defaultLightValue.hueValue;

        sceneLight.intensitySliderValue = defaultLightValue.intensitySliderValue;
        sceneLight.rotateSliderValue = defaultLightValue.rotateSliderValue;

        sceneLight.light.transform.localPosition = defaultLightValue.lightPos;
        sceneLight.light.transform.localEulerAngles = defaultLightValue.lightRotation;
        sceneLight.initIntensity = sceneLight.light.intensity = defaultLightValue.intensity;
        sceneLight.initColor = sceneLight.light.color = defaultLightValue.color;
        sceneLight.light.range = defaultLightValue.range;
    }
    #endregion

    #region For Catalogue (more of Model Scaling)
    internal void SwitchCatalogueLight(bool enabled)
    {
        // Only activates or deactivates the catalogue light's GameObject; the three scene lights
        // are untouched.
        catalogueFocusLight.gameObject.SetActive(enabled);
    }
    #endregion

    #region For Model Viewer
    internal void ToggleCurrentLightButton()
    {
        // Toggles the hovered light; an index outside 0..2 toggles nothing, but the position
        // update below still runs.
        switch (hoverOnLightButtonIndex)
        {
            case 0:
                ToggleSunLight();
                break;
            case 1:
                ToggleFocusLight();
                break;
            case 2:
                ToggleCandleLight();
                break;
        }

        // Repositions whichever light is now current; if the toggle turned a light off,
        // currentLight is null and nothing moves.
        UpdateCurrentLightPosOnToggle();
    }

    internal void HoverOnNextLight()
    {
        // Stops at the last button; with three images the index stops at 2.
        if (hoverOnLightButtonIndex < (lightButtonImages.Length - 1))
        {
            hoverOnLightButtonIndex += 1;
        }
        // Called even when the index did not change, so the tints are refreshed either way.
        HoverOnLightButton();
    }

    internal void HoverOnPreviousLight()
    {
        if (hoverOnLightButtonIndex > 0)
        {
            hoverOnLightButtonIndex -= 1;
        }
        HoverOnLightButton();
    }

    public void HoverOnLightButton()
    {
        // Tints are set in two passes: lights that are on turn cyan and lights that are off turn
        // white, then the hovered button turns grey, so hover overrides the on tint.
        if (sunLight.IsOn)
        {
            sunLight.button.image.color = Color.cyan;
        }
        else
        {
            sunLight.button.image.color = Color.white;
        }
        if (focusLight.IsOn)
        {
            focusLight.button.image.color = Color.cyan;
        }
        else
        {
            focusLight.button.image.color = Color.white;
        }
        if (candleLight.IsOn)
        {
            candleLight.button.image.color = Color.cyan;
        }
        else
        {
            candleLight.button.image.color = Color.white;
        }


        if (hoverOnLightButtonIndex == 0)
        {
            sunLight.button.image.color = Color.grey;
        }
        if (hoverOnLightButtonIndex == 1)
        {
            focusLight.button.image.color = Color.grey;
        }
        if (hoverOnLightButtonIndex == 2)
        {
            candleLight.button.image.color = Color.grey;
        }
    }

    public void DehighlightAllDisabledLightButton()
    {
        // Same cyan/white rule as the first pass of HoverOnLightButton, but applied to
        // lightButtonImages and without the grey hover tint.
        if (sunLight.IsOn)
        {
            lightButtonImages[0].color = Color.cyan;
        }
        else
        {
            lightButtonImages[0].color = Color.white;
        }
        if (focusLight.IsOn)
        {
            lightButtonImages[1].color = Color.cyan;
        }
        else
        {
            lightButtonImages[1].color = Color.white;
        }
        if (candleLight.IsOn)
        {
            lightButtonImages[2].color = Color.cyan;
        }
        else
        {
            lightButtonImages[2].color = Color.white;
        }
    }

    public void OnGoToModelViewer()
    {
        if (Debug.isDebugBuild && showDebug)
            SetLightUI(focusLight);

        // This flips the light, so entering the viewer while the focus light is already on turns
        // it off and clears currentLight.
        focusLight.ToggleLight();
        if (focusLight.IsOn)
        {
            currentLight = focusLight;
            SetLightUI(focusLight);
            sunLight.SetLightOn(false);
            sunLight.go.SetActive(false);
            sunLight.button.image.color = Color.white;

            candleLight.SetLightOn(false);
            candleLight.go.SetActive(false);
            candleLight.button.image.color = Color.white;
        }
        else
        {
            currentLight = null;
        }
        // Moves the menu highlight to option 4, which falls outside the four slider cases in
        // FixedUpdate's switch.
        GameController.Instance.uiManager.HighlightLightOption(4);
    }

    public void ToggleSunLight()
    {
        // currentLight becomes the sun here only in a debug build with showDebug, but SetLightUI
        // below assigns it anyway.
        sunLight.ToggleLight();

        if (sunLight.IsOn)
        {
            if (Debug.isDebugBuild && showDebug)
                currentLight = sunLight;

            SetLightUI(sunLight);
            focusLight.SetLightOn(false);
            focusLight.go.SetActive(false);
            focusLight.button.image.color = Color.white;

            candleLight.SetLightOn(false);
            candleLight.go.SetActive(false);
            candleLight.button.image.color = Color.white;
        }
        else
        {

            // Resetting the angle on switch-off happens only in a debug build with showDebug.
            if (Debug.isDebugBuild && showDebug)
                sunLight.UpdateAngle(0f);

            currentLight = null;
        }

        GameController.Instance.uiManager.HighlightLightOption(4);
    }

    public void ToggleFocusLight()
    {
        // In a debug build with showDebug, the UI is synced to the focus light before the toggle
        // as well as after it.
        if (Debug.isDebugBuild && showDebug)
            SetLightUI(focusLight);

        focusLight.ToggleLight();
        if (focusLight.IsOn)
        {
            currentLight = focusLight;
            SetLightUI(focusLight);
            sunLight.SetLightOn(false);
            sunLight.go.SetActive(false);
            sunLight.button.image.color = Color.white;

            candleLight.SetLightOn(false);
            candleLight.go.SetActive(false);
            candleLight.button.image.color = Color.white;
        }
        else
        {
            currentLight = null;
        }
        GameController.Instance.uiManager.HighlightLightOption(4);
    }

    public void ToggleCandleLight()
    {
        // Same pattern as the other toggles: when the candle turns on, it becomes current and the
        // sun and focus lights are switched off.
        candleLight.ToggleLight();

        if (candleLight.IsOn)
        {
            currentLight = candleLight;
            SetLightUI(candleLight);
            sunLight.SetLightOn(false);
            sunLight.go.SetActive(false);
            sunLight.button.image.color = Color.white;

            focusLight.SetLightOn(false);
            focusLight.go.SetActive(false);
            focusLight.button.image.color = Color.white;
        }
        else
        {
            currentLight = null;
        }
        GameController.Instance.uiManager.HighlightLightOption(4);
    }

    public void UpdateCurrentLightPosOnToggle()
    {
       if (currentLight != null && currentLight.light != null)
        {
            // Passes the last model's position, its X local scale and the intensity slider value;
            // assumes the model list is non-empty.
            currentLight.UpdateLightPosOnModelScale
            (ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].transform.position, ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].transform.localScale.x
            ,lightIntensitySlider.value);
        }
    }
    #endregion

    /// <summary>
    /// Editor gizmos for the current light: a white sphere at its start position, a green sphere at
    /// its present one, and a 5-unit blue line along its forward direction.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (currentLight != null && currentLight.light != null)
        {
            Gizmos.color = Color.white;
            Gizmos.DrawWireSphere(currentLight.initPos, 1.0f);

            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(currentLight.currentPos, 1.0f);

            Gizmos.color = Color.blue;
            Gizmos.DrawLine(currentLight.currentPos, currentLight.currentPos + currentLight.light.transform.forward * 5.0f);
        }
    }
}
