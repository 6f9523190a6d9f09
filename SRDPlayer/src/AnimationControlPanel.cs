/*
 * Keeps the animation transport controls in step with the animation controller. While enabled it
 * subscribes to the controller's static events, swaps the play, repeat and speed icons, moves the
 * seek bar and formats the start, current and end times. OnEnable registers listeners first, then
 * re-applies the repeat flag, refreshes the icons and sets up the start-end double slider.
 * OnDisable unsubscribes and asks the controller to close both sub-panels. Each sub-panel toggle
 * also switches its button's navigation between a copy that can move down into the panel and one
 * that cannot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class AnimationControlPanel : Singleton<AnimationControlPanel>
{
    [Header("Scene components")]
    [SerializeField] private Button playButton;
    [SerializeField] private Button seekButton;
    [SerializeField] private Button repeatButton;
    [SerializeField] private Button speedButton;
    [SerializeField] private Button adjustButton;
    [SerializeField] private Image playButtonImage;
    [SerializeField] private Image repeatButtonImage;
    [SerializeField] private Image speedButtonImage;
    [SerializeField] private TMP_Text startTimeText;
    [SerializeField] private TMP_Text currentTimeText;
    [SerializeField] private TMP_Text endTimeText;
    [SerializeField] private GameObject seekBarParent;
    [SerializeField] private Slider seekBar;

    [Header("Adjust Start-End Point")]
    [SerializeField] public GameObject adjustSeekBarPanel;
    [SerializeField] private TMP_Text adjustStartTimeText;
    [SerializeField] private TMP_Text adjustCurrentTimeText;
    [SerializeField] private TMP_Text adjustEndTimeText;
    [SerializeField] private DoubleSlider _doubleSlider;

    [Space(10)] 
    [Header("Sprite Data")]
    [SerializeField] private Sprite playSprite;
    [SerializeField] private Sprite pauseSprite;
    [SerializeField] private Sprite repeatOffSprite;
    [SerializeField] private Sprite repeatOnSprite;
    [SerializeField] private Sprite speed1Sprite; // 0.5 Sprite
    [SerializeField] private Sprite speed2Sprite; // 1X Sprite
    [SerializeField] private Sprite speed3Sprite; // 1.5X Sprite
    [SerializeField] private Sprite speed4Sprite; // 2X Speed
    /// <summary>
    /// Maps each playback speed to its icon and is built in Awake, once the serialized sprites are
    /// assigned. A speed other than 0.5, 1, 1.5 or 2 has no key, so UpdateUI and OnSpeedChange
    /// throw KeyNotFoundException.
    /// </summary>
    private Dictionary<float, Sprite> speedSpriteMap;

    [SerializeField] public GameObject appliedToDefault_toastMessage;
    [SerializeField] public bool inEditMode; 

    [Header("Navigation")]
    private Navigation adjustButtonNavOn;
    private Navigation adjustButtonNavOff;
    private Navigation seekBarButtonNavOn;
    private Navigation seekBarButtonNavOff;

    private void Awake()
    {
        speedSpriteMap = new Dictionary<float, Sprite>()
        {
            {0.5f, speed1Sprite},
            {1, speed2Sprite},
            {1.5f, speed3Sprite},
            {2, speed4Sprite}
        };

        // Navigation is a struct, so this chained assignment gives two independent copies.
        // Clearing selectOnDown on the Off copy leaves the On copy and the button unchanged until
        // the Off copy is written back below.
        adjustButtonNavOn = adjustButtonNavOff = adjustButton.navigation;
        adjustButtonNavOff.selectOnDown = null;

        seekBarButtonNavOn = seekBarButtonNavOff = seekButton.navigation;
        seekBarButtonNavOff.selectOnDown = null;

        // Both buttons start with Off navigation, matching panels that begin hidden.
        adjustButton.navigation = adjustButtonNavOff;
        seekButton.navigation = seekBarButtonNavOff;
    }

    private void OnEnable() 
    {
        RegisterListeners();
        // Re-applies the stored repeat flag after RegisterListeners. If SetRepeat raises
        // OnSetRepeatEvent, OnToggleRepeat is already subscribed and updates the repeat icon.
        ModelAnimationController.Instance.Data.SetRepeat(ModelAnimationController.Instance.Data.Repeat);

        playButtonImage.sprite = ModelAnimationController.Instance.Data.IsPlaying ? pauseSprite : playSprite;

        UpdateUI();

        // Re-seeds the double slider from the current start and end points each time the panel is
        // shown.
        InitAdjustSeekBarValues();
    }

    private void OnDisable() 
    {
        DeregisterListeners();
        // Runs after DeregisterListeners, so any events fired while the sub-panels close no longer
        // reach this panel's handlers.
        ResetChildPanels();
    }

    private void RegisterListeners()
    {  
        // OnPlayPolledEvent has two handlers: UpdateSeekBar moves the bar and OnPlayPolled shows
        // the pause icon. Every += here needs a matching -= in DeregisterListeners, or the static
        // events keep calling this panel while it is disabled.
        ModelAnimationController.OnPlayPolledEvent += UpdateSeekBar;
        ModelAnimationController.OnCurrentPointChangeEvent += UpdateSeekBar;
        ModelAnimationController.OnStoppedEvent += OnAnimationStopped;
        ModelAnimationController.OnSeekBarToggleEvent += OnSeekBarToggle;
        ModelAnimationController.OnSpeedChangeEvent += OnSpeedChange;
        ModelAnimationController.OnSetRepeatEvent += OnToggleRepeat;
        // The set and toggle repeat events share one handler because both deliver the new flag as
        // their last argument.
        ModelAnimationController.OnToggleRepeatEvent += OnToggleRepeat;

        ModelAnimationController.OnPlayPolledEvent += OnPlayPolled;
        ModelAnimationController.OnPausePolledEvent += OnPausePolled;
    }

    private void DeregisterListeners()
    {
        ModelAnimationController.OnPlayPolledEvent -= UpdateSeekBar;
        ModelAnimationController.OnCurrentPointChangeEvent -= UpdateSeekBar;
        ModelAnimationController.OnStoppedEvent -= OnAnimationStopped;
        ModelAnimationController.OnSeekBarToggleEvent -= OnSeekBarToggle;
        ModelAnimationController.OnSpeedChangeEvent -= OnSpeedChange;
        ModelAnimationController.OnSetRepeatEvent -= OnToggleRepeat;
        ModelAnimationController.OnToggleRepeatEvent -= OnToggleRepeat;

        ModelAnimationController.OnPlayPolledEvent -= OnPlayPolled;
        ModelAnimationController.OnPausePolledEvent -= OnPausePolled;
    }

    private void UpdateUI()
    {
        // Reads the data handler directly and returns early when it does not exist yet, leaving
        // the current icons unchanged.
        var data = ModelAnimationDataHandler.Instance;
        if (data == null)
            return;

        playButtonImage.sprite = data.IsPlaying ? pauseSprite : playSprite;
        repeatButtonImage.sprite = data.Repeat ? repeatOnSprite : repeatOffSprite;
        speedButtonImage.sprite = speedSpriteMap[data.Speed];
    }

    private void OnPlay(AnimationClip clip, string clipName, int clipIndex, float speed)
    {
        playButtonImage.sprite = pauseSprite;
    }

    private void OnPause(AnimationClip clip, string clipName, int clipIndex)
    {
        playButtonImage.sprite = playSprite;
    }

    private void OnAnimationStopped(AnimationClip clip, string clipName, int clipIndex)
    { 
        playButtonImage.sprite = playSprite; 
    }

    private void OnSeekBarToggle(bool value)
    {
        seekBarParent.SetActive(value);

        // Set seek button navigation relative to the SeekBar panel visibility
        seekButton.navigation = value ? seekBarButtonNavOn : seekBarButtonNavOff;

        // Showing the bar adds a listener that sends the slider value to SetCurrentPoint. Hiding
        // removes all runtime listeners, so repeated show and hide cycles do not stack handlers.
        // While the bar is shown, a changed value assigned in UpdateSeekBar also fires this
        // listener and passes the polled point back to SetCurrentPoint.
        if (value) 
        {
            seekBar.onValueChanged.AddListener
            (
                (float x) => ModelAnimationDataHandler.Instance.SetCurrentPoint(x)
            );
        }
        else
        {
            seekBar.onValueChanged.RemoveAllListeners();
        }
    }

    /// <summary>
    /// Runs on each play poll and on current-point changes. The bar's range and value use the point
    /// arguments, and the labels use the time arguments in seconds.
    /// </summary>
    private void UpdateSeekBar(AnimationClip clip, string clipName, int clipIndex, float startPoint, float endPoint, float currentPoint, float startTime, float endTime, float currentTime)
    {
        seekBar.minValue = startPoint;
        seekBar.maxValue = endPoint;
        seekBar.value = currentPoint;

        // The custom format hh:mm:ss turns 3725 seconds into 01:02:05. The hh specifier shows only
        // the hours within a day, so 90000 seconds (25 hours) prints as 01:00:00.
        startTimeText.text = TimeSpan.FromSeconds(startTime).ToString(@"hh\:mm\:ss");
        endTimeText.text = TimeSpan.FromSeconds(endTime).ToString(@"hh\:mm\:ss");
        currentTimeText.text = TimeSpan.FromSeconds(currentTime).ToString(@"hh\:mm\:ss");
    }

    private void OnSpeedChange(AnimationClip clip, string clipName, int clipIndex, float previousSpeed, float currentSpeed, float nextSpeed)
    {
        // currentSpeed must be a key in speedSpriteMap; the previous and next speeds are not used
        // here.
        speedButtonImage.sprite = speedSpriteMap[currentSpeed];
    }

    private void OnToggleRepeat(AnimationClip clip, string clipName, int clipIndex, bool value)
    {
        repeatButtonImage.sprite = value ? repeatOnSprite : repeatOffSprite;
    }

    private void OnPlayPolled(AnimationClip clip, string clipName, int clipIndex, float startPoint, float endPoint, float currentPoint, float startTime, float endTime, float currentTime)
    {
        playButtonImage.sprite = pauseSprite;
    }

    private void OnPausePolled(AnimationClip clip, string clipName, int clipIndex, float startPoint, float endPoint, float currentPoint, float startTime, float endTime, float currentTime)
    {
        playButtonImage.sprite = playSprite;
    }


    public void InitAdjustSeekBarValues()
    {    
        float minRange = 0;
        // The range runs from 0 to just under 1 in steps of 0.03. The start and end points come
        // from the animation data and are passed to Setup as the slider's min and max values.
        float maxRange = 0.99999f;
        float minValue = ModelAnimationController.Instance.Data.GetStartPoint();
        float maxValue = ModelAnimationController.Instance.Data.GetEndPoint();
        float steps = 0.03f;

        _doubleSlider.Setup(minRange, maxRange, minValue, maxValue, steps);
    }

    /// <summary>
    /// Hides the seek bar and restores Off navigation but leaves the bar's listeners in place,
    /// unlike OnSeekBarToggle(false).
    /// </summary>
    public void DisableSeekBarPanel()
    {
        seekBarParent.SetActive(false);
        seekButton.navigation = seekBarButtonNavOff;
    }

    public void DisableAdjustSeekBarPanel()
    {
        adjustSeekBarPanel.SetActive(false);
        adjustButton.navigation = adjustButtonNavOff;
    }

    /// <summary>
    /// Keeps panel visibility and the adjust button's navigation in step, so down leads into the
    /// panel only while it is open.
    /// </summary>
    public void ToggleAdjustSeekBarPanel(bool value)
    {
        adjustSeekBarPanel.SetActive(value);
        adjustButton.navigation = value ? adjustButtonNavOn : adjustButtonNavOff;
    }

    /// <summary>
    /// Called on disable so both sub-panels, their navigation and the controller's toggle states
    /// start closed next time.
    /// </summary>
    public void ResetChildPanels()
    {
        ModelAnimationController.Instance.DisableSeekBarPanel();
        ModelAnimationController.Instance.DisableAdjustSeekBarPanel();
    }
}
