/*
 * Routes keyboard, gamepad and mouse-driven calls to the viewer's menus, demo mode, passcode entry
 * and model transforms. One generated PlayerInput holds four keyboard and two gamepad action maps.
 * EnablePresets enables at most one map of each kind, chosen from user settings and saved to
 * PlayerPrefs. Button callbacks first check the loading canvas, sample-asset reimport, the menu
 * category, the scene and the access level, then fire static actions and events or call other
 * singletons directly. Each frame, Update reads the analog move, rotate, zoom and scroll values,
 * preferring the gamepad over the keyboard. A shared isInteractable flag, cleared for a short time
 * by coroutine timers, throttles repeated presses, and a half-second poll tracks the active device
 * type.
 */
using SRD.Core;
using SRD.Utils;
using System.Collections;
using System.Collections.Generic;
using SRDPlayer.SRDSettings;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using Gamepad = UnityEngine.InputSystem.Gamepad;
using UnityEngine.InputSystem.DualShock;
using UnityEngine.InputSystem.Switch;
using UnityEngine.InputSystem.XInput;
using SRDPlayer.MouseSupport;

/// <summary>
/// The public methods let UI buttons and other components reach the same private handlers the input
/// callbacks use. Some input callbacks check isInteractable or other flags before calling those
/// handlers, and the public wrappers skip those checks.
/// </summary>
public class Controls : Singleton<Controls>
{

    /// <summary>
    /// Start and SRTypeCheck pick SR1 only when the SRD manager's Presence x scale is exactly 1.
    /// Any other value, including one off by floating-point rounding, gives SR2.
    /// </summary>
    public enum SRDType { SR1 = 0, SR2 = 1 }

    [SerializeField]
    private OperationsGuideManager OperationsGuideManager;

    [SerializeField]
    private GameObject m_LoadingCanvas;

    public static Vector2 rightStickVec;

    // Keyboard / Controller: Select button action
    public static System.Action SelectionButtonPressedAction;

    // Keyboard / Controller: Double-tap select button action
    public static System.Action DoubleTapSelectionButtonPressedAction;

    // Keyboard / Controller: Option button action
    public static System.Action OptionsButtonPressedAction;

    // Keyboard / Controller: Back button action
    public static System.Action BackButtonPressedAction;

    // Keyboard / Controller: Global menu button action
    public static System.Action ToggleMenuButtonPressedAction;

    // Keyboard / Controller: Up button action
    public static System.Action UpButtonPressedAction;

    // Keyboard / Controller: Down button action
    public static System.Action DownButtonPressedAction;

    // Keyboard / Controller: Left button action
    public static System.Action LeftButtonPressedAction;

    // Keyboard / Controller: Right button action
    public static System.Action RightButtonPressedAction;

    // Event handler for operation guide toggle
    public static event System.Action OnOperationGuideToggle;

    // Event handler for page backward navigation
    public static event System.Action OnPagePrev;

    // Event handler for page forward navigation
    public static event System.Action OnPageNext;

    // Event handler triggered on "Page Scroll Up" or "Page Scroll Down" navigation
    public static event System.Action<float> OnPageScroll;
    /// <summary>
    /// InputDeviceConnectionCheck raises this only when the polled device type differs from the
    /// last stored one, and it does so before storing the new value.
    /// </summary>
    public static event System.Action<ActiveInputDevice> OnInputDeviceChange;
    /// <summary>
    /// InvokeBackspaceEvent sets this to true on every call, even when the loading canvas blocks
    /// the back action, and nothing in this class sets it back to false.
    /// </summary>
    public bool backButtonClicked = false;
    public bool m_mousePointerFlag = true;

    /// <summary>
    /// These are the PlayerPrefs keys that SaveKeyboardPreset and SaveGamepadPreset write the
    /// one-based preset numbers under.
    /// </summary>
    private readonly string keyboardPresetKey = "ActiveKeyboardPreset";
    private readonly string gamepadPresetKey = "ActiveGamepadPreset";

    /// <summary>
    /// OnNavigationStarted looks only at the sign of x and y, so each of these unit vectors selects
    /// exactly one Navigate method.
    /// </summary>
    private readonly Vector3 vectorLeft = new Vector3(-1, 0, 0);
    private readonly Vector3 vectorRight = new Vector3(1, 0, 0);
    private readonly Vector3 vectorUp = new Vector3(0, 1, 0);
    private readonly Vector3 vectorDown = new Vector3(0, -1, 0);

    /// <summary>
    /// This is fetched in Awake so that Start can read the Presence scale and set _srdType.
    /// </summary>
    private SRDManager srdManager;
    /// <summary>
    /// This is found once in Awake. The half-second device poll rewrites its axis and button names
    /// whenever the device type is keyboard, Xbox, Switch Pro or PlayStation.
    /// </summary>
    private SRDStandaloneInputModule mStandaloneInputModule;
    /// <summary>
    /// This is created in Awake before AddListeners, because every preset callback is attached to
    /// its maps. Which callbacks can fire depends only on which maps are enabled.
    /// </summary>
    private PlayerInput input;
    private ActiveInputDevice _activeInputDevice;
    /// <summary>
    /// This holds the latest input-block timer and is overwritten each time a new block starts.
    /// </summary>
    private Coroutine delayedInputBlockCoroutine;
    /// <summary>
    /// Every Impose…InputBlock method clears this, and DelayedInputBlockCoroutine sets it again
    /// after the delay. DisablePlayerInputs and EnablePlayerInputs also set it directly.
    /// Navigation, select, back, options, global menu and manual scrolling all check it.
    /// </summary>
    private bool isInteractable = true;

    // Input Block Delays
    private float navigationDelay = 0.1f;
    /// <summary>
    /// These are block lengths in seconds. Navigation uses 0.1 and select or BlockInput uses 0.5,
    /// while dialog fades use 0.5 and the options menu uses 0.45.
    /// </summary>
    private float modelLoadDelay = 0.5f;
    private float dialogBoxFaderDelay = 0.5f;
    private float optionsMenuDelay = 0.45f;

    #region Device preset control
    /// <summary>
    /// These counts match the number of Keyboard_PresetN and Gamepad_PresetN maps and set the
    /// lengths of the arrays GetPressetArray builds.
    /// </summary>
    private int numberOfKeyboardPresets = 4;
    private int numberOfGamepadPresets = 2;
    /// <summary>
    /// This tracks whether the active maps are enabled. DisableInput clears it and EnableInput sets
    /// it, so repeated disable or enable calls are skipped.
    /// </summary>
    private bool inputEnabled = true;

    /// <summary>
    /// This is the one-based keyboard preset number (1 to 4) once a preset has been enabled, and 0
    /// before the first one.
    /// </summary>
    private int activeKeyboardPreset;

    /// <summary>
    /// This is the one-based gamepad preset number (1 or 2) once a preset has been enabled, and 0
    /// before the first one.
    /// </summary>
    private int activeGamepadPreset;
    #endregion

    #region Device preset Options

    // Input preset for Keyboard - Model/Camera Transformation
    private InputAction moveModelKeyboardInput;
    /// <summary>
    /// Each EnableKeyboardPresetN method repoints these to its own map's actions, so Update reads
    /// the analog bindings of whichever keyboard preset is active.
    /// </summary>
    private InputAction rotateModelKeyboardInput;
    private InputAction zoomInKeyboardInput;
    private InputAction zoomOutKeyboardInput;
    private InputAction pageScrollKeyboardInput;

    // Input preset for Gamepad - Model/Camera Transformation
    private InputAction moveModelGamepadInput;
    /// <summary>
    /// Each EnableGamepadPresetN method repoints these to its own map's actions. The Get… readers
    /// check these first and fall back to the keyboard fields only when the gamepad value is zero.
    /// </summary>
    private InputAction rotateModelGamepadInput;
    private InputAction zoomInGamepadInput;
    private InputAction zoomOutGamepadInput;
    private InputAction pageScrollGamepadInput;
    #endregion

    /// <summary>
    /// This exposes the result of the last half-second poll.
    /// </summary>
    public ActiveInputDevice activeInputDevice => _activeInputDevice;

    // Check Device
    private SRDType _srdType;
    /// <summary>
    /// This is set once in Start, unlike SRTypeCheck, which reads the scale again on every call.
    /// </summary>
    public SRDType srdType => _srdType;
    /// <summary>
    /// The PlayerInput must exist before AddListeners attaches callbacks to its maps. No map is
    /// enabled here; presets are enabled later through SettingsUpdated.
    /// </summary>
    private void Awake()
    {
        srdManager = SRDSceneEnvironment.GetSRDManager();
        mStandaloneInputModule = FindObjectOfType<SRDStandaloneInputModule>();

        input = new PlayerInput();

        AddListeners();

        // The device poll runs immediately and then every 0.5 seconds. Because InvokeRepeating
        // takes the method name as a string, renaming InputDeviceConnectionCheck silently stops
        // the poll.
        InvokeRepeating("InputDeviceConnectionCheck", 0, 0.5f);
    }

    void Start()
    {
        // Example: a Presence x scale of 1 gives SR1, and 1.5 or 0.999 gives SR2.
        _srdType = srdManager.Presence.localScale.x == 1 ? SRDType.SR1 : SRDType.SR2;
    }

    /// <summary>
    /// This static form looks up the SRD manager again on each call, so it works without a Controls
    /// instance but repeats the lookup every time.
    /// </summary>
    public static SRDType SRTypeCheck()
    {
        if( SRDSceneEnvironment.GetSRDManager().Presence.localScale.x == 1 ) return SRDType.SR1;
        else  return SRDType.SR2;
    }

    /// <summary>
    /// This runs once from Awake. All six maps get their callbacks now, and enabling a preset later
    /// only decides which of them can fire.
    /// </summary>
    private void AddListeners()
    {
        // Settings updates are the main way presets get enabled. EnableInput later replays the
        // stored numbers through EnablePresets.
        SettingsPanelController.OnSettingsUpdated += SettingsUpdated;

        AddKeyboardPreset1Listeners();
        AddKeyboardPreset2Listeners();
        AddKeyboardPreset3Listeners();
        AddKeyboardPreset4Listeners();
        AddGamepadPreset1Listeners();
        AddGamepadPreset2Listeners();
    }

    /// <summary>
    /// Every keyboard preset binds the same action names to the same handlers, so presets differ
    /// only in their key bindings inside the generated maps. Keyboard maps have
    /// PasscodeBackKeyboard but no digit actions.
    /// </summary>
    private void AddKeyboardPreset1Listeners()
    {
        // Navigation uses lambdas that pass a fixed direction vector. No reference to the lambdas
        // is kept, so these subscriptions cannot be removed individually later.
        input.Keyboard_Preset1.NavigateLeft.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorLeft); };
        input.Keyboard_Preset1.NavigateRight.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorRight); };
        input.Keyboard_Preset1.NavigateUp.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorUp); };
        input.Keyboard_Preset1.NavigateDown.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorDown); };
        input.Keyboard_Preset1.Options.performed += OnOptionsPerformed;
        input.Keyboard_Preset1.Back.performed += OnBackPerformed;
        input.Keyboard_Preset1.AnimationToggle.performed += OnAnimationTogglePerformed;
        input.Keyboard_Preset1.DemoSettings.performed += OnDemoSettingsPerfomed;
        input.Keyboard_Preset1.GlobalMenu.performed += OnGlobalMenuPerformed;
        input.Keyboard_Preset1.Password.performed += OnPasswordPerformed;
        input.Keyboard_Preset1.PasscodeBackKeyboard.performed += OnPasscodeBackKeyboardPerformed;
        input.Keyboard_Preset1.PasscodeSelect.performed += OnPasscodeSelectPerformed;
        input.Keyboard_Preset1.Debug.performed += OnDebugPerformed;
        input.Keyboard_Preset1.OperationGuide.performed += OnOperationGuidePerformed;
        input.Keyboard_Preset1.RealScale.performed += OnRealScalePerformed;
        input.Keyboard_Preset1.TrueScale.performed += OnTrueScalePerformed;
        input.Keyboard_Preset1.Select.performed += OnSelectPerformed;
        input.Keyboard_Preset1.DoubleTapSelect.performed += OnDoubleTapSelectPerformed;
        input.Keyboard_Preset1.PrevModel.performed += OnPrevModelPerformed;
        input.Keyboard_Preset1.NextModel.performed += OnNextModelPerformed;
        input.Keyboard_Preset1.PagePrev.performed += OnPagePrevPerformed;
        input.Keyboard_Preset1.PageNext.performed += OnPageNextPerformed;
        input.Keyboard_Preset1.DioramaModelsSelectPrev.performed += OnDioramaModelsSelectPrevPerformed;
        input.Keyboard_Preset1.DioramaModelsSelectNext.performed += OnDioramaModelsSelectNextPerformed;
        input.Keyboard_Preset1.DioramaModelsSelectVDParent.performed += OnDioramaModelsSelectVDParentPerformed;
        input.Keyboard_Preset1.DioramaModelsSelectVDChild.performed += OnDioramaModelsSelectVDChildPerformed;
    }

    /// <summary>
    /// This mirrors preset 1 for Keyboard_Preset2. Any new action must be wired in all four
    /// keyboard methods, or it will work only under some presets.
    /// </summary>
    private void AddKeyboardPreset2Listeners()
    {
        input.Keyboard_Preset2.NavigateLeft.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorLeft); };
        input.Keyboard_Preset2.NavigateRight.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorRight); };
        input.Keyboard_Preset2.NavigateUp.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorUp); };
        input.Keyboard_Preset2.NavigateDown.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorDown); };
        input.Keyboard_Preset2.Options.performed += OnOptionsPerformed;
        input.Keyboard_Preset2.Back.performed += OnBackPerformed;
        input.Keyboard_Preset2.AnimationToggle.performed += OnAnimationTogglePerformed;
        input.Keyboard_Preset2.DemoSettings.performed += OnDemoSettingsPerfomed;
        input.Keyboard_Preset2.GlobalMenu.performed += OnGlobalMenuPerformed;
        input.Keyboard_Preset2.Password.performed += OnPasswordPerformed;
        input.Keyboard_Preset2.PasscodeBackKeyboard.performed += OnPasscodeBackKeyboardPerformed;
        input.Keyboard_Preset2.PasscodeSelect.performed += OnPasscodeSelectPerformed;
        input.Keyboard_Preset2.Debug.performed += OnDebugPerformed;
        input.Keyboard_Preset2.OperationGuide.performed += OnOperationGuidePerformed;
        input.Keyboard_Preset2.RealScale.performed += OnRealScalePerformed;
        input.Keyboard_Preset2.TrueScale.performed += OnTrueScalePerformed;
        input.Keyboard_Preset2.Select.performed += OnSelectPerformed;
        input.Keyboard_Preset2.DoubleTapSelect.performed += OnDoubleTapSelectPerformed;
        input.Keyboard_Preset2.PrevModel.performed += OnPrevModelPerformed;
        input.Keyboard_Preset2.NextModel.performed += OnNextModelPerformed;
        input.Keyboard_Preset2.PagePrev.performed += OnPagePrevPerformed;
        input.Keyboard_Preset2.PageNext.performed += OnPageNextPerformed;
        input.Keyboard_Preset2.DioramaModelsSelectPrev.performed += OnDioramaModelsSelectPrevPerformed;
        input.Keyboard_Preset2.DioramaModelsSelectNext.performed += OnDioramaModelsSelectNextPerformed;
        input.Keyboard_Preset2.DioramaModelsSelectVDParent.performed += OnDioramaModelsSelectVDParentPerformed;
        input.Keyboard_Preset2.DioramaModelsSelectVDChild.performed += OnDioramaModelsSelectVDChildPerformed;
    }

    /// <summary>
    /// This mirrors preset 1 for Keyboard_Preset3.
    /// </summary>
    private void AddKeyboardPreset3Listeners()
    {
        input.Keyboard_Preset3.NavigateLeft.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorLeft); };
        input.Keyboard_Preset3.NavigateRight.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorRight); };
        input.Keyboard_Preset3.NavigateUp.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorUp); };
        input.Keyboard_Preset3.NavigateDown.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorDown); };
        input.Keyboard_Preset3.Options.performed += OnOptionsPerformed;
        input.Keyboard_Preset3.Back.performed += OnBackPerformed;
        input.Keyboard_Preset3.AnimationToggle.performed += OnAnimationTogglePerformed;
        input.Keyboard_Preset3.DemoSettings.performed += OnDemoSettingsPerfomed;
        input.Keyboard_Preset3.GlobalMenu.performed += OnGlobalMenuPerformed;
        input.Keyboard_Preset3.Password.performed += OnPasswordPerformed;
        input.Keyboard_Preset3.PasscodeBackKeyboard.performed += OnPasscodeBackKeyboardPerformed;
        input.Keyboard_Preset3.PasscodeSelect.performed += OnPasscodeSelectPerformed;
        input.Keyboard_Preset3.Debug.performed += OnDebugPerformed;
        input.Keyboard_Preset3.OperationGuide.performed += OnOperationGuidePerformed;
        input.Keyboard_Preset3.RealScale.performed += OnRealScalePerformed;
        input.Keyboard_Preset3.TrueScale.performed += OnTrueScalePerformed;
        input.Keyboard_Preset3.Select.performed += OnSelectPerformed;
        input.Keyboard_Preset3.DoubleTapSelect.performed += OnDoubleTapSelectPerformed;
        input.Keyboard_Preset3.PrevModel.performed += OnPrevModelPerformed;
        input.Keyboard_Preset3.NextModel.performed += OnNextModelPerformed;
        input.Keyboard_Preset3.PagePrev.performed += OnPagePrevPerformed;
        input.Keyboard_Preset3.PageNext.performed += OnPageNextPerformed;
        input.Keyboard_Preset3.DioramaModelsSelectPrev.performed += OnDioramaModelsSelectPrevPerformed;
        input.Keyboard_Preset3.DioramaModelsSelectNext.performed += OnDioramaModelsSelectNextPerformed;
        input.Keyboard_Preset3.DioramaModelsSelectVDParent.performed += OnDioramaModelsSelectVDParentPerformed;
        input.Keyboard_Preset3.DioramaModelsSelectVDChild.performed += OnDioramaModelsSelectVDChildPerformed;
    }

    /// <summary>
    /// This mirrors preset 1 for Keyboard_Preset4.
    /// </summary>
    private void AddKeyboardPreset4Listeners()
    {
        input.Keyboard_Preset4.NavigateLeft.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorLeft); };
        input.Keyboard_Preset4.NavigateRight.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorRight); };
        input.Keyboard_Preset4.NavigateUp.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorUp); };
        input.Keyboard_Preset4.NavigateDown.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorDown); };
        input.Keyboard_Preset4.Options.performed += OnOptionsPerformed;
        input.Keyboard_Preset4.Back.performed += OnBackPerformed;
        input.Keyboard_Preset4.AnimationToggle.performed += OnAnimationTogglePerformed;
        input.Keyboard_Preset4.DemoSettings.performed += OnDemoSettingsPerfomed;
        input.Keyboard_Preset4.GlobalMenu.performed += OnGlobalMenuPerformed;
        input.Keyboard_Preset4.Password.performed += OnPasswordPerformed;
        input.Keyboard_Preset4.PasscodeBackKeyboard.performed += OnPasscodeBackKeyboardPerformed;
        input.Keyboard_Preset4.PasscodeSelect.performed += OnPasscodeSelectPerformed;
        input.Keyboard_Preset4.Debug.performed += OnDebugPerformed;
        input.Keyboard_Preset4.OperationGuide.performed += OnOperationGuidePerformed;
        input.Keyboard_Preset4.RealScale.performed += OnRealScalePerformed;
        input.Keyboard_Preset4.TrueScale.performed += OnTrueScalePerformed;
        input.Keyboard_Preset4.Select.performed += OnSelectPerformed;
        input.Keyboard_Preset4.DoubleTapSelect.performed += OnDoubleTapSelectPerformed;
        input.Keyboard_Preset4.PrevModel.performed += OnPrevModelPerformed;
        input.Keyboard_Preset4.NextModel.performed += OnNextModelPerformed;
        input.Keyboard_Preset4.PagePrev.performed += OnPagePrevPerformed;
        input.Keyboard_Preset4.PageNext.performed += OnPageNextPerformed;
        input.Keyboard_Preset4.DioramaModelsSelectPrev.performed += OnDioramaModelsSelectPrevPerformed;
        input.Keyboard_Preset4.DioramaModelsSelectNext.performed += OnDioramaModelsSelectNextPerformed;
        input.Keyboard_Preset4.DioramaModelsSelectVDParent.performed += OnDioramaModelsSelectVDParentPerformed;
        input.Keyboard_Preset4.DioramaModelsSelectVDChild.performed += OnDioramaModelsSelectVDChildPerformed;
    }

    /// <summary>
    /// Gamepad maps differ from keyboard maps: they use PasscodeBackGamepad and add ten digit
    /// actions for passcode entry, since a controller has no number keys.
    /// </summary>
    private void AddGamepadPreset1Listeners()
    {
        input.Gamepad_Preset1.NavigateLeft.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorLeft); };
        input.Gamepad_Preset1.NavigateRight.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorRight); };
        input.Gamepad_Preset1.NavigateUp.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorUp); };
        input.Gamepad_Preset1.NavigateDown.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorDown); };
        input.Gamepad_Preset1.Options.performed += OnOptionsPerformed;
        input.Gamepad_Preset1.Back.performed += OnBackPerformed;
        input.Gamepad_Preset1.AnimationToggle.performed += OnAnimationTogglePerformed;
        input.Gamepad_Preset1.DemoSettings.performed += OnDemoSettingsPerfomed;
        input.Gamepad_Preset1.GlobalMenu.performed += OnGlobalMenuPerformed;
        input.Gamepad_Preset1.Password.performed += OnPasswordPerformed;
        input.Gamepad_Preset1.PasscodeBackGamepad.performed += OnPasscodeBackGamepadPerformed;
        input.Gamepad_Preset1.PasscodeSelect.performed += OnPasscodeSelectPerformed;
        // Each digit action passes its own fixed digit, which OnPasscodeNumberPerformed appends to
        // the passcode field for the current menu.
        input.Gamepad_Preset1.PasscodeInput1.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(1); };
        input.Gamepad_Preset1.PasscodeInput2.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(2); };
        input.Gamepad_Preset1.PasscodeInput3.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(3); };
        input.Gamepad_Preset1.PasscodeInput4.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(4); };
        input.Gamepad_Preset1.PasscodeInput5.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(5); };
        input.Gamepad_Preset1.PasscodeInput6.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(6); };
        input.Gamepad_Preset1.PasscodeInput7.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(7); };
        input.Gamepad_Preset1.PasscodeInput8.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(8); };
        input.Gamepad_Preset1.PasscodeInput9.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(9); };
        input.Gamepad_Preset1.PasscodeInput0.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(0); };
        input.Gamepad_Preset1.Debug.performed += OnDebugPerformed;
        input.Gamepad_Preset1.OperationGuide.performed += OnOperationGuidePerformed;
        input.Gamepad_Preset1.RealScale.performed += OnRealScalePerformed;
        input.Gamepad_Preset1.TrueScale.performed += OnTrueScalePerformed;
        input.Gamepad_Preset1.Select.performed += OnSelectPerformed;
        input.Gamepad_Preset1.DoubleTapSelect.performed += OnDoubleTapSelectPerformed;
        input.Gamepad_Preset1.PrevModel.performed += OnPrevModelPerformed;
        input.Gamepad_Preset1.NextModel.performed += OnNextModelPerformed;
        input.Gamepad_Preset1.PagePrev.performed += OnPagePrevPerformed;
        input.Gamepad_Preset1.PageNext.performed += OnPageNextPerformed;
        input.Gamepad_Preset1.DioramaModelsSelectPrev.performed += OnDioramaModelsSelectPrevPerformed;
        input.Gamepad_Preset1.DioramaModelsSelectNext.performed += OnDioramaModelsSelectNextPerformed;
        input.Gamepad_Preset1.DioramaModelsSelectVDParent.performed += OnDioramaModelsSelectVDParentPerformed;
        input.Gamepad_Preset1.DioramaModelsSelectVDChild.performed += OnDioramaModelsSelectVDChildPerformed;
    }

    /// <summary>
    /// This mirrors gamepad preset 1 for Gamepad_Preset2, including the ten passcode digit lambdas.
    /// Keep both gamepad methods in step.
    /// </summary>
    private void AddGamepadPreset2Listeners()
    {
        input.Gamepad_Preset2.NavigateLeft.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorLeft); };
        input.Gamepad_Preset2.NavigateRight.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorRight); };
        input.Gamepad_Preset2.NavigateUp.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorUp); };
        input.Gamepad_Preset2.NavigateDown.performed
            += (InputAction.CallbackContext _) => { OnNavigationStarted(vectorDown); };
        input.Gamepad_Preset2.Options.performed += OnOptionsPerformed;
        input.Gamepad_Preset2.Back.performed += OnBackPerformed;
        input.Gamepad_Preset2.AnimationToggle.performed += OnAnimationTogglePerformed;
        input.Gamepad_Preset2.DemoSettings.performed += OnDemoSettingsPerfomed;
        input.Gamepad_Preset2.GlobalMenu.performed += OnGlobalMenuPerformed;
        input.Gamepad_Preset2.Password.performed += OnPasswordPerformed;
        input.Gamepad_Preset2.PasscodeBackGamepad.performed += OnPasscodeBackGamepadPerformed;
        input.Gamepad_Preset2.PasscodeSelect.performed += OnPasscodeSelectPerformed;
        input.Gamepad_Preset2.PasscodeInput1.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(1); };
        input.Gamepad_Preset2.PasscodeInput2.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(2); };
        input.Gamepad_Preset2.PasscodeInput3.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(3); };
        input.Gamepad_Preset2.PasscodeInput4.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(4); };
        input.Gamepad_Preset2.PasscodeInput5.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(5); };
        input.Gamepad_Preset2.PasscodeInput6.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(6); };
        input.Gamepad_Preset2.PasscodeInput7.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(7); };
        input.Gamepad_Preset2.PasscodeInput8.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(8); };
        input.Gamepad_Preset2.PasscodeInput9.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(9); };
        input.Gamepad_Preset2.PasscodeInput0.performed += (InputAction.CallbackContext _) => { OnPasscodeNumberPerformed(0); };
        input.Gamepad_Preset2.Debug.performed += OnDebugPerformed;
        input.Gamepad_Preset2.OperationGuide.performed += OnOperationGuidePerformed;
        input.Gamepad_Preset2.RealScale.performed += OnRealScalePerformed;
        input.Gamepad_Preset2.TrueScale.performed += OnTrueScalePerformed;
        input.Gamepad_Preset2.Select.performed += OnSelectPerformed;
        input.Gamepad_Preset2.DoubleTapSelect.performed += OnDoubleTapSelectPerformed;
        input.Gamepad_Preset2.PrevModel.performed += OnPrevModelPerformed;
        input.Gamepad_Preset2.NextModel.performed += OnNextModelPerformed;
        input.Gamepad_Preset2.PagePrev.performed += OnPagePrevPerformed;
        input.Gamepad_Preset2.PageNext.performed += OnPageNextPerformed;
        input.Gamepad_Preset2.DioramaModelsSelectPrev.performed += OnDioramaModelsSelectPrevPerformed;
        input.Gamepad_Preset2.DioramaModelsSelectNext.performed += OnDioramaModelsSelectNextPerformed;
        input.Gamepad_Preset2.DioramaModelsSelectVDParent.performed += OnDioramaModelsSelectVDParentPerformed;
        input.Gamepad_Preset2.DioramaModelsSelectVDChild.performed += OnDioramaModelsSelectVDChildPerformed;
    }

    // Input device recognition.
    void InputDeviceConnectionCheck()
    {
        // Last Check == current status
        ActiveInputDevice currentCheck = GetActiveInputDevice();

        // Subscribers run before _activeInputDevice is updated, so any handler that reads
        // activeInputDevice during the event still sees the previous device.
        if (_activeInputDevice != currentCheck)
        {
            OnInputDeviceChange?.Invoke(currentCheck);
        }

        _activeInputDevice = currentCheck;

        // The MOUSE result falls to the default branch and returns, so the input module keeps
        // whatever axis names were last set.
        switch (currentCheck)
        {
            default: return;

            case ActiveInputDevice.KEYBOARD:
            case ActiveInputDevice.XBOX:
            case ActiveInputDevice.SWITCH_PRO:
                // Keyboard, Xbox and Switch Pro share the default axis and button names.
                mStandaloneInputModule.verticalAxis = "Vertical";
                mStandaloneInputModule.horizontalAxis = "Horizontal";
                mStandaloneInputModule.submitButton = "Submit";
                mStandaloneInputModule.cancelButton = "Cancel";
                return;

            case ActiveInputDevice.PLAYSTATION:
                // A PlayStation controller switches the module to its own PS5-prefixed axis and
                // button names.
                mStandaloneInputModule.verticalAxis = "PS5Vertical";
                mStandaloneInputModule.horizontalAxis = "PS5Horizontal";
                mStandaloneInputModule.submitButton = "PS5Submit";
                mStandaloneInputModule.cancelButton = "PS5Cancel";
                return;
        }
    }

    // Return active input device.
    ActiveInputDevice GetActiveInputDevice()
    {
        ActiveInputDevice activeInputDevice;

        // The Input System's Gamepad.current is the gamepad most recently used or connected, or
        // null when there is none.
        Gamepad currController = Gamepad.current;

        // No gamepad detected.
        if (currController == null)
        {
            activeInputDevice = ActiveInputDevice.KEYBOARD;
        }

        // XBOX Controller
        else if (currController is XInputController)
        {
            activeInputDevice = ActiveInputDevice.XBOX;
        }

        // Playstation Controller
        else if (currController is DualShockGamepad)
        {
            activeInputDevice = ActiveInputDevice.PLAYSTATION;
        }

        // Nintendo Switch Pro
        else if (currController is SwitchProControllerHID)
        {
            activeInputDevice = ActiveInputDevice.SWITCH_PRO;
        }

        else
        {
            // A connected gamepad of any other type is treated like no gamepad. The result can
            // still become MOUSE below.
            activeInputDevice = ActiveInputDevice.KEYBOARD;
        }

        // A recognised controller returns at once, so mouse activity never overrides an Xbox,
        // PlayStation or Switch Pro result.
        if (activeInputDevice == ActiveInputDevice.XBOX
               || activeInputDevice == ActiveInputDevice.PLAYSTATION
               || activeInputDevice == ActiveInputDevice.SWITCH_PRO)
        {
            return activeInputDevice;
        }

        // Example: with no gamepad and MouseIdleDetector reporting the mouse active, the result is
        // MOUSE; once the mouse is idle, it returns to KEYBOARD.
        if (MouseIdleDetector.isMouseActive)
        {
            activeInputDevice = ActiveInputDevice.MOUSE;
            return activeInputDevice;
        }

        activeInputDevice = ActiveInputDevice.KEYBOARD;

        return activeInputDevice;

    }

    /// <summary>
    /// Only the static settings subscription is removed, because that event outlives this object.
    /// </summary>
    private void OnDestroy()
    {
        // Unsubscribe event if parent destroys
        SettingsPanelController.OnSettingsUpdated -= SettingsUpdated;
    }

    /// <summary>
    /// The settings hold one-based preset numbers, which pass straight through to EnablePresets.
    /// </summary>
    private void SettingsUpdated(UserSettings _settings)
    {
        EnablePresets(_settings.controller.keyboard.preset, _settings.controller.gamepad.preset);
    }

    /// <summary>
    /// The guide gets zero-based indices. Example: keyboard preset 3 and gamepad preset 1 give
    /// PresetSelection(2, 0). The values passed are the stored active numbers, not the arguments,
    /// which matters when an argument matched no preset.
    /// </summary>
    private void EnablePresets(int _keyboardPreset, int _gamepadPreset)
    {
        EnableKeyboardPreset(_keyboardPreset);
        EnableGamepadPreset(_gamepadPreset);

        OperationsGuideManager.PresetSelection(activeKeyboardPreset - 1, activeGamepadPreset - 1);
    }

    /// <summary>
    /// All four keyboard maps are disabled first so that at most one stays enabled. A number
    /// outside 1 to 4 leaves every keyboard map disabled, keeps activeKeyboardPreset unchanged, and
    /// saves that old value again.
    /// </summary>
    private void EnableKeyboardPreset(int _number)
    {
        DisableKeyboardPresets();

        switch (_number)
        {
            case 1:
                EnableKeyboardPreset1();
                break;
            case 2:
                EnableKeyboardPreset2();
                break;
            case 3:
                EnableKeyboardPreset3();
                break;
            case 4:
                EnableKeyboardPreset4();
                break;
        }

        SaveKeyboardPreset();
    }

    /// <summary>
    /// This works the same way for the two gamepad maps. A number other than 1 or 2 leaves both
    /// maps disabled and keeps the previous activeGamepadPreset.
    /// </summary>
    private void EnableGamepadPreset(int _number)
    {
        DisableGamepadPresets();

        switch (_number)
        {
            case 1:
                EnableGamepadPreset1();
                break;
            case 2:
                EnableGamepadPreset2();
                break;
        }

        SaveGamepadPreset();
    }

    /// <summary>
    /// Enabling the map lets its button callbacks fire. Repointing the five analog fields makes
    /// Update read this preset's bindings.
    /// </summary>
    private void EnableKeyboardPreset1()
    {
        activeKeyboardPreset = 1;
        input.Keyboard_Preset1.Enable();

        moveModelKeyboardInput = input.Keyboard_Preset1.MoveModel;
        rotateModelKeyboardInput = input.Keyboard_Preset1.RotateModel;
        zoomInKeyboardInput = input.Keyboard_Preset1.ZoomIn;
        zoomOutKeyboardInput = input.Keyboard_Preset1.ZoomOut;
        pageScrollKeyboardInput = input.Keyboard_Preset1.PageScroll;
    }

    private void EnableKeyboardPreset2()
    {
        activeKeyboardPreset = 2;
        input.Keyboard_Preset2.Enable();

        moveModelKeyboardInput = input.Keyboard_Preset2.MoveModel;
        rotateModelKeyboardInput = input.Keyboard_Preset2.RotateModel;
        zoomInKeyboardInput = input.Keyboard_Preset2.ZoomIn;
        zoomOutKeyboardInput = input.Keyboard_Preset2.ZoomOut;
        pageScrollKeyboardInput = input.Keyboard_Preset2.PageScroll;
    }

    private void EnableKeyboardPreset3()
    {
        activeKeyboardPreset = 3;
        input.Keyboard_Preset3.Enable();

        moveModelKeyboardInput = input.Keyboard_Preset3.MoveModel;
        rotateModelKeyboardInput = input.Keyboard_Preset3.RotateModel;
        zoomInKeyboardInput = input.Keyboard_Preset3.ZoomIn;
        zoomOutKeyboardInput = input.Keyboard_Preset3.ZoomOut;
        pageScrollKeyboardInput = input.Keyboard_Preset3.PageScroll;
    }

    private void EnableKeyboardPreset4()
    {
        activeKeyboardPreset = 4;
        input.Keyboard_Preset4.Enable();

        moveModelKeyboardInput = input.Keyboard_Preset4.MoveModel;
        rotateModelKeyboardInput = input.Keyboard_Preset4.RotateModel;
        zoomInKeyboardInput = input.Keyboard_Preset4.ZoomIn;
        zoomOutKeyboardInput = input.Keyboard_Preset4.ZoomOut;
        pageScrollKeyboardInput = input.Keyboard_Preset4.PageScroll;
    }

    private void EnableGamepadPreset1()
    {
        activeGamepadPreset = 1;
        input.Gamepad_Preset1.Enable();

        moveModelGamepadInput = input.Gamepad_Preset1.MoveModel;
        rotateModelGamepadInput = input.Gamepad_Preset1.RotateModel;
        zoomInGamepadInput = input.Gamepad_Preset1.ZoomIn;
        zoomOutGamepadInput = input.Gamepad_Preset1.ZoomOut;
        pageScrollGamepadInput = input.Gamepad_Preset1.PageScroll;
    }

    private void EnableGamepadPreset2()
    {
        activeGamepadPreset = 2;
        input.Gamepad_Preset2.Enable();

        moveModelGamepadInput = input.Gamepad_Preset2.MoveModel;
        rotateModelGamepadInput = input.Gamepad_Preset2.RotateModel;
        zoomInGamepadInput = input.Gamepad_Preset2.ZoomIn;
        zoomOutGamepadInput = input.Gamepad_Preset2.ZoomOut;
        pageScrollGamepadInput = input.Gamepad_Preset2.PageScroll;
    }

    /// <summary>
    /// Each call disables every keyboard map, not just the active one. The DisableActive… methods
    /// below disable only the map for the stored number.
    /// </summary>
    private void DisableKeyboardPresets()
    {
        input.Keyboard_Preset1.Disable();
        input.Keyboard_Preset2.Disable();
        input.Keyboard_Preset3.Disable();
        input.Keyboard_Preset4.Disable();
    }

    private void DisableGamepadPresets()
    {
        input.Gamepad_Preset1.Disable();
        input.Gamepad_Preset2.Disable();
    }

    /// <summary>
    /// Checks which presets are active and then
    /// assigns Toggles accordingly in both dimension
    /// </summary>
    /// <param name="_keyboard"> keyboard preset </param>
    /// <param name="_gamepad"> gamepad preset </param>
    private void GetPressetArray(out bool[] _keyboard, out bool[] _gamepad)
    {
        List<bool> presetList = new List<bool>();

        // Entry i is true when i equals the stored preset number. For example,
        // activeKeyboardPreset 2 gives false, false, true, false.
        for (int keyboardIndex = 0; keyboardIndex < numberOfKeyboardPresets; keyboardIndex++)
        {
            presetList.Add(keyboardIndex == activeKeyboardPreset);
        }
        _keyboard = presetList.ToArray();

        // The same list is reused for the gamepad array after clearing. ToArray has already copied
        // the keyboard values into _keyboard.
        presetList.Clear();

        for (int gamepadIndex = 0; gamepadIndex < numberOfGamepadPresets; gamepadIndex++)
        {
            presetList.Add(gamepadIndex == activeGamepadPreset);
        }
        _gamepad = presetList.ToArray();
    }

    /// <summary>
    /// PlayerPrefs.Save writes the value to storage now, rather than waiting for the application to
    /// quit.
    /// </summary>
    private void SaveKeyboardPreset()
    {
        PlayerPrefs.SetInt(keyboardPresetKey, activeKeyboardPreset);
        PlayerPrefs.Save();
    }

    private void SaveGamepadPreset()
    {
        PlayerPrefs.SetInt(gamepadPresetKey, activeGamepadPreset);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// All four navigation actions of every preset arrive here with a fixed unit vector.
    /// </summary>
    private void OnNavigationStarted(Vector3 _direction)
    {
        // While the demo name field or the diorama name field has focus, navigation keys are
        // ignored, so typing does not also move the UI selection.
        if (Singleton<DemoModeSerializer>.Instance.inputField.isFocused
            || Singleton<Diorama_UI>.Instance.inputFieldDioramaName.isFocused) return;

        // While an input-block timer is running, navigation presses are dropped rather than
        // queued.
        if (isInteractable == false)
        {
            return;
        }

        // Each of these vectors has exactly one non-zero component, so exactly one Navigate method
        // runs per press.
        if (_direction.x > 0) NavigateRight();
        if (_direction.x < 0) NavigateLeft();
        if (_direction.y > 0) NavigateUp();
        if (_direction.y < 0) NavigateDown();
    }

    /// <summary>
    /// Caution: This function is also called by UI buttons to navigate
    /// </summary>
    private void NavigateLeft()
    {
        // The UI move event is sent before the guard below, so the EventSystem selection can still
        // move while the loading canvas is shown. Only the static action and the delay depend on
        // the guard.
        InvokeAxesEvent(MoveDirection.Left);

        // When the guard passes, the action fires and input is blocked for navigationDelay.
        // Example: a press at time t blocks further navigation until about t + 0.1 seconds.
        if (!m_LoadingCanvas.activeSelf && !LayoutDataHandler.m_ReImportingSampleAssets && isInteractable)
        {
            LeftButtonPressedAction?.Invoke();
            ImposeNavigationDelayInputBlock();
        }
        
    }

    /// <summary>
    /// Caution: This function is also called by UI buttons to navigate
    /// </summary>
    private void NavigateRight()
    {
        // This is the same flow as NavigateLeft: a UI move event, then the guarded action and a
        // 0.1-second block.
        InvokeAxesEvent(MoveDirection.Right);

        if (!m_LoadingCanvas.activeSelf && !LayoutDataHandler.m_ReImportingSampleAssets && isInteractable)
        {
            RightButtonPressedAction?.Invoke();
            ImposeNavigationDelayInputBlock();
        }
    }

    /// <summary>
    /// Caution: This function is also called by UI buttons to navigate
    /// </summary>
    private void NavigateUp()
    {
        // This is the same flow as NavigateLeft, using the Up direction and UpButtonPressedAction.
        InvokeAxesEvent(MoveDirection.Up);

        if (!m_LoadingCanvas.activeSelf && !LayoutDataHandler.m_ReImportingSampleAssets && isInteractable)
        {
            UpButtonPressedAction?.Invoke();
            ImposeNavigationDelayInputBlock();
        }
    }

    /// <summary>
    /// Caution: This function is also called by UI buttons to navigate
    /// </summary>
    private void NavigateDown()
    {
        // This is the same flow as NavigateLeft, using the Down direction and
        // DownButtonPressedAction.
        InvokeAxesEvent(MoveDirection.Down);

        if (!m_LoadingCanvas.activeSelf && !LayoutDataHandler.m_ReImportingSampleAssets && isInteractable)
        {
            DownButtonPressedAction?.Invoke();
            ImposeNavigationDelayInputBlock();
        }
    }

    /// <summary>
    /// Sends a move event to the currently selected UI object
    /// </summary>
    void InvokeAxesEvent(MoveDirection direction)
    {
        // This builds the move event by hand and sends it to the currently selected object's
        // IMoveHandler, the interface UI Selectables implement for navigation.
        AxisEventData data = new AxisEventData(EventSystem.current);
        data.moveDir = direction;
        data.selectedObject = EventSystem.current.currentSelectedGameObject;

        ExecuteEvents.Execute<IMoveHandler>(data.selectedObject, data, ExecuteEvents.moveHandler);
    }

    void InvokeSubmitEvent()
    {
        // A PointerEventData serves as the base event data that ISubmitHandler expects. It targets
        // whatever the EventSystem currently has selected.
        PointerEventData pointerData = new PointerEventData(EventSystem.current);

        ExecuteEvents.Execute<ISubmitHandler>(EventSystem.current.currentSelectedGameObject, pointerData, ExecuteEvents.submitHandler);
    }

    private void OnOptionsPerformed(InputAction.CallbackContext obj)
    {
        // The options menu does not open while the create-diorama panel is visible or an input
        // block is running.
        if (isInteractable
            && !Singleton<Diorama_UI>.Instance.createDioramaPanel.m_Panel.activeSelf)
        {
            InvokeOptionMenuEvent();
        }
    }

    private void InvokeOptionMenuEvent()
    {
        // This has no loading-canvas check. Mini menus are hidden each time, whether or not
        // anything subscribes to the action.
        OptionsButtonPressedAction?.Invoke();

        MiniMenuController.HideAll();
    }

    private void OnBackPerformed(InputAction.CallbackContext obj)
    {
        // During an input block the press is dropped, and backButtonClicked stays unchanged.
        if (isInteractable == false)
        {
            return;
        }

        InvokeBackspaceEvent();
    }

    private void InvokeBackspaceEvent()
    {
        backButtonClicked = true;

        // The loading canvas and sample-asset reimport block only the action; the flag above is
        // set either way.
        if (!m_LoadingCanvas.activeSelf && !LayoutDataHandler.m_ReImportingSampleAssets)
        {
            BackButtonPressedAction?.Invoke();
        }
    }

    private void OnAnimationTogglePerformed(InputAction.CallbackContext obj)
    {
        // This has no isInteractable check, so the animation can be toggled during an input block.
        ToggleAnimation();
    }

    /// <summary>
    /// Caution: This function is also called by UI buttons to navigate
    /// </summary>
    private void ToggleAnimation()
    {
        // MenuCategory == Demo Play / Preview
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.DEMOPLAY || Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.DEMOPREVIEW)
        {
            // In demo play or preview, only Access2 and Access4 may toggle playback. Other access
            // levels fall through to the single-view check, which cannot match the same category.
            if (Singleton<AccessLevelManager>.Instance.m_CurrentAccessLevel == AccessLevels.Access2 ||
                Singleton<AccessLevelManager>.Instance.m_CurrentAccessLevel == AccessLevels.Access4)
            {
                // Playback toggles only when the current model has animation data with an
                // animation component. Otherwise the press has no effect.
                if (Singleton<ModelAnimationController>.Instance.Data != null && Singleton<ModelAnimationController>.Instance.Data.AnimationComponent != null)
                {
                    Singleton<ModelAnimationController>.Instance.TogglePlayPause();
                    // Returning here keeps a demo-mode toggle from reaching the single-view branch
                    // below.
                    return;
                }
            }

        }

        // MenuCategory == Exploring
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.SINGLEVIEW)
        {
            // If current Model has animation data
            if (Singleton<ModelAnimationController>.Instance.Data != null && Singleton<ModelAnimationController>.Instance.Data.AnimationComponent != null)
            {
                // In single view, any access level can toggle playback as long as animation data
                // is present.
                Singleton<ModelAnimationController>.Instance.TogglePlayPause();
            }
        }
    }

    private void OnDemoSettingsPerfomed(InputAction.CallbackContext obj)
    {
        // One button does a different job in each menu category. Categories not listed here ignore
        // it.
        switch (Singleton<MenuController>.Instance.ActiveMenuCategory)
        {
            // If MenuCategory == Demo Play
            case MenuCategory.DEMOPLAY:
                // In demo play, the button resets the running demo.
                Singleton<DemoPlay>.Instance.ResetDemoPlay();
                break;

            // If MenuCategory == Demo Creation
            case MenuCategory.DEMOCREATION:
                // In demo creation with the edit flag set, the code leaves for the explore menu,
                // discards the set being built, and reloads the highlighted saved set for editing.
                if (Singleton<DynamicDemoSetList>.Instance.EditButtonPress == true)
                {
                    Singleton<MenuController>.Instance.GoToExploreMenu();
                    Singleton<CreateDemo>.Instance.DestroyDemoSet();
                    // The demo model list is cleared before it is refilled below, so models from
                    // the discarded set are not mixed into the reloaded one.
                    Singleton<DemoPlay>.Instance.m_DemoModels.Clear();
                    Singleton<DemoListReorder>.Instance.ClearDemoReorderData();
                    // The highlighted index is treated as one-based: a highlighted index of 3
                    // refills and selects saved set 2. An index of 0 would address set -1.
                    Singleton<DemoModeSerializer>.Instance.RefillDemoData(Singleton<DynamicDemoSetList>.Instance.selectedHighlightedIndex - 1);
                    Singleton<DemoPlay>.Instance.m_CurrentDemoSet = Singleton<DemoModeSerializer>.Instance.demoSets.Sets[Singleton<DynamicDemoSetList>.Instance.selectedHighlightedIndex - 1];
                    // The demo model list is rebuilt from the reloaded set's selected models, in
                    // their stored order.
                    foreach (SelectedModelsForDemo item in Singleton<DemoPlay>.Instance.m_CurrentDemoSet.selectedModels)
                    {
                        Singleton<DemoPlay>.Instance.m_DemoModels.Add(item.selectedModel);
                    }
                    // The reorder list is deactivated before the model info list is created.
                    Singleton<MenuController>.Instance.m_DemoReorderList.Activate(false);
                    Singleton<DemoListReorder>.Instance.CreateDemoModelInfoList();
                    return;
                }
                else
                {
                    // Outside edit mode, the demo settings open instead.
                    Singleton<DemoSettings>.Instance.OpenDemoSettings();
                    return;
                }

            // If MenuCategory == Demo Reorder
            case MenuCategory.DEMOREORDER:
                // Delete mode - reorder deletion
                if (Singleton<DemoListReorder>.Instance.DeleteMode)
                {
                    // Delete mode is checked first, so when both modes are set the delete dialog
                    // wins over finalising the reorder.
                    Singleton<DemoListReorder>.Instance.EnableDeleteDialogCanavas();
                }

                // Finalization mode
                else if (Singleton<DemoListReorder>.Instance.reOrderMode)
                {
                    Singleton<DemoListReorder>.Instance.ReorderFinalList();
                }

                break;
        }
    }

    private void OnGlobalMenuPerformed(InputAction.CallbackContext obj)
    {
        // The global menu does not toggle during an input block or while a diorama is being
        // edited.
        if (isInteractable
            && !Singleton<MenuController>.Instance.flag_EditDiorama)
        {
            InvokeGlobalMenuEvent();
        }
    }

    private void InvokeGlobalMenuEvent()
    {
        // Only the action is blocked by the loading canvas or reimport; mini menus are hidden
        // either way.
        if (!m_LoadingCanvas.activeSelf && !LayoutDataHandler.m_ReImportingSampleAssets)
        {
            ToggleMenuButtonPressedAction?.Invoke();
        }

        MiniMenuController.HideAll();
    }

    private void OnPasswordPerformed(InputAction.CallbackContext obj)
    {
    }

    /// <summary>
    /// Keyboard and gamepad back presses call different KeylockController methods. Select calls
    /// OnEnterPressed for both device types.
    /// </summary>
    private void OnPasscodeBackKeyboardPerformed(InputAction.CallbackContext obj)
    {
        Singleton<KeylockController>.Instance.OnKeyboardBackButtonPresed();
    }

    private void OnPasscodeBackGamepadPerformed(InputAction.CallbackContext obj)
    {
        Singleton<KeylockController>.Instance.OnControllerBackButtonPresed();
    }

    private void OnPasscodeSelectPerformed(InputAction.CallbackContext obj)
    {
        Singleton<KeylockController>.Instance.OnEnterPressed();
    }

    private void OnPasscodeNumberPerformed(int _number)
    {
        // Stays null in every menu category except the three passcode menus, and a null field
        // means the digit is ignored.
        PasscodeInputFieldHandler _selectedField = null;

        // Each passcode menu (current, new or retype) writes into its own input field on
        // KeylockController.
        switch (Singleton<MenuController>.Instance.ActiveMenuCategory)
        {
            case MenuCategory.PASSWORDMENU:
                _selectedField = Singleton<KeylockController>.Instance.current_passwordInputField.GetComponent<PasscodeInputFieldHandler>();
                break;
            case MenuCategory.NEWPASSWORDMENU:
                _selectedField = Singleton<KeylockController>.Instance.new_passwordInputField.GetComponent<PasscodeInputFieldHandler>();
                break;
            case MenuCategory.RETYPENEWPASSWORDMENU:
                _selectedField = Singleton<KeylockController>.Instance.retype_passwordInputField.GetComponent<PasscodeInputFieldHandler>();
                break;
        }

        // The Unity object check also treats a destroyed component as absent. The field holds at
        // most four digits. Example: "12" plus 7 becomes "127", and once the field reads "1234",
        // further digits are ignored.
        if (_selectedField && _selectedField.text.Length < 4)
        {
            _selectedField.text = _selectedField.text + _number;
        }
    }

    /// <summary>
    /// Select always sends a UI submit event first; only the static action and the half-second
    /// block are guarded.
    /// </summary>
    private void OnSelectPerformed(InputAction.CallbackContext obj)
    {
        InvokeSubmitEvent();

        // If loading canvas not active 
        if (!m_LoadingCanvas.activeSelf && !LayoutDataHandler.m_ReImportingSampleAssets && isInteractable)
        {
            SelectionButtonPressedAction?.Invoke();
            // The 0.5-second block after select keeps rapid presses from firing the action again
            // while the selection is handled.
            ImposeModelLoadDelayInputBlock();
        }
    }

    /// <summary>
    /// This has no isInteractable check, so a double tap still fires during the block that the
    /// first select started.
    /// </summary>
    private void OnDoubleTapSelectPerformed(InputAction.CallbackContext obj)
    {
        // If loading canvas not active 
        if (!m_LoadingCanvas.activeSelf && !LayoutDataHandler.m_ReImportingSampleAssets)
        {
            DoubleTapSelectionButtonPressedAction?.Invoke();
        }
    }

    private void OnDebugPerformed(InputAction.CallbackContext obj)
    {
    }

    private void OnOperationGuidePerformed(InputAction.CallbackContext obj)
    {
        // The guide toggles with no guard, even during loading or an input block.
        InvokeOperationGuideToggleEvent();
    }

    private void InvokeOperationGuideToggleEvent()
    {
        OnOperationGuideToggle?.Invoke();
    }

    private void OnRealScalePerformed(InputAction.CallbackContext obj)
    {
        // Real scale switches only in single view, in the single-view scene, and outside diorama
        // mode.
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.SINGLEVIEW
            && Singleton<MenuController>.Instance.ActiveScene == ActiveScene.SINGLEVIEW
            && !Singleton<MenuController>.Instance.check_DioramaMode())
        {
            Singleton<ViewerDisplayParent>.Instance.SwitchRealScale();
        }
    }

    private void OnTrueScalePerformed(InputAction.CallbackContext obj)
    {
    }

    private void OnPrevModelPerformed(InputAction.CallbackContext obj)
    {
        // This has no isInteractable or loading check.
        LoadPrevModel();
    }

    /// <summary>
    /// Caution: This function is also called by UI buttons to navigate
    /// </summary>
    private void LoadPrevModel()
    {
        // MenuCategory == Demo Play / Preview
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.DEMOPLAY || Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.DEMOPREVIEW)
        {
            // Changing models in demo play or preview needs Access3 or Access4. This differs from
            // animation toggling, which needs Access2 or Access4.
            if (Singleton<AccessLevelManager>.Instance.m_CurrentAccessLevel == AccessLevels.Access3 ||
                Singleton<AccessLevelManager>.Instance.m_CurrentAccessLevel == AccessLevels.Access4)
            {
                // The trigger flag is set before the call, so DemoPlay can see that the change
                // came from the mouse or keyboard.
                Singleton<DemoPlay>.Instance.isMouseOrKeyTiggerd = true;
                Singleton<DemoPlay>.Instance.GoToPreviousModel();
            }
        }

        // MenuCategory == Exploring
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.SINGLEVIEW
            && Singleton<MenuController>.Instance.ActiveScene == ActiveScene.SINGLEVIEW
            && !Singleton<MenuController>.Instance.flag_EditDiorama)
        {
            // In the single-view scene, the model changes unless a diorama is being edited.
            Singleton<SingleViewScroll>.Instance.GoToPreviousModel();
        }
    }

    private void OnNextModelPerformed(InputAction.CallbackContext obj)
    {
        LoadNextModel();
    }

    /// <summary>
    /// Caution: This function is also called by UI buttons to navigate
    /// </summary>
    private void LoadNextModel()
    {
        // MenuCategory == Demo Play / Preview
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.DEMOPLAY || Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.DEMOPREVIEW)
        {
            // This matches LoadPrevModel: demo modes need Access3 or Access4, and single view is
            // skipped while a diorama is being edited.
            if (Singleton<AccessLevelManager>.Instance.m_CurrentAccessLevel == AccessLevels.Access3 ||
                Singleton<AccessLevelManager>.Instance.m_CurrentAccessLevel == AccessLevels.Access4)
            {
                Singleton<DemoPlay>.Instance.isMouseOrKeyTiggerd = true;
                Singleton<DemoPlay>.Instance.GoToNextModel();
            }
        }

        // MenuCategory == Exploring
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.SINGLEVIEW
            && Singleton<MenuController>.Instance.ActiveScene == ActiveScene.SINGLEVIEW
            && !Singleton<MenuController>.Instance.flag_EditDiorama)
        {
            Singleton<SingleViewScroll>.Instance.GoToNextModel();
        }
    }

    private void OnPagePrevPerformed(InputAction.CallbackContext obj)
    {
        // Page events reach subscribers only while the manual menu is open; other menus ignore
        // these buttons.
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.MANUALMENU)
        {
            OnPagePrev?.Invoke();
        }
    }

    private void OnPageNextPerformed(InputAction.CallbackContext obj)
    {
        // Page-next reaches subscribers only while the manual menu is open.
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.MANUALMENU)
        {
            OnPageNext?.Invoke();
        }
    }

    /// <summary>
    /// This runs each frame. Maps are disabled first, then the analog values are read and routed.
    /// </summary>
    void Update()
    {
        HandleInputActivation();
        HandleModelTransformation();
        HandleManualScroll();
    }

    /// <summary>
    /// This only ever disables input. Once the loading canvas or reimport has turned input off, it
    /// stays off until EnablePlayerInputs is called, even after loading ends.
    /// </summary>
    private void HandleInputActivation()
    {
        if (m_LoadingCanvas.activeSelf || LayoutDataHandler.m_ReImportingSampleAssets)
        {
            if (inputEnabled == false)
            {
                return;
            }
            // Reaching here means the maps are still enabled, so they are disabled once and later
            // frames return early.
            DisableInput();
        }
    }

    /// <summary>
    /// Only the maps for the stored preset numbers are disabled. With a stored number of 0, there
    /// is nothing to disable.
    /// </summary>
    private void DisableInput()
    {
        inputEnabled = false;

        DisableActiveKeyboardPreset(activeKeyboardPreset);
        DisableActiveGamepadPreset(activeGamepadPreset);
    }

    /// <summary>
    /// The switch maps a one-based preset number to its map. Any other number does nothing.
    /// </summary>
    private void DisableActiveKeyboardPreset(int _number)
    {
        switch (_number)
        {
            case 1:
                input.Keyboard_Preset1.Disable();
                break;
            case 2:
                input.Keyboard_Preset2.Disable();
                break;
            case 3:
                input.Keyboard_Preset3.Disable();
                break;
            case 4:
                input.Keyboard_Preset4.Disable();
                break;
        }
    }

    private void DisableActiveGamepadPreset(int _number)
    {
        switch (_number)
        {
            case 1:
                input.Gamepad_Preset1.Disable();
                break;
            case 2:
                input.Gamepad_Preset2.Disable();
                break;
        }
    }

    /// <summary>
    /// Going through EnablePresets also saves both preset numbers to PlayerPrefs again and updates
    /// the operations guide.
    /// </summary>
    private void EnableInput()
    {
        inputEnabled = true;

        EnablePresets(activeKeyboardPreset, activeGamepadPreset);
    }

    /// <summary>
    /// The analog values are read every frame, whether or not a transform mode applies.
    /// </summary>
    private void HandleModelTransformation()
    {
        Vector3 moveVec = GetMoveVector();
        // The reverse multipliers come from the same device whose rotate value is returned.
        Vector3 rotateVec = GetRotateVector(out Vector3 reverseRotateVec);

        float zoomIn = GetZoomInValue();
        float zoomOut = GetZoomOutValue();

        // Input is performed during Single View with no diorama edit mode OR DEMOPREVIEW OR DEMOPLAY && (Access2 or Access4)
        // This checks for handling translation, rotation, and scale of a model
        bool isUsingTRS = (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.SINGLEVIEW && !Singleton<Diorama_UI>.Instance.createDioramaPanel.m_Panel.activeSelf)
                          || Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.DEMOPREVIEW
                          || (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.DEMOPLAY
                              && (Singleton<AccessLevelManager>.Instance.m_CurrentAccessLevel == AccessLevels.Access2 ||
                               Singleton<AccessLevelManager>.Instance.m_CurrentAccessLevel == AccessLevels.Access4));

        // The branches below exclude each other. TRS mode wins first, then position adjustment,
        // then scale adjustment, and any other category ignores the analog input.
        bool isUsingMove = Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.ADJUSTORIENTATION_ADJUSTPOSITION;
        bool isUsingScale = Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.ADJUSTORIENTATION_ADJUSTSCALE;

        // If input Keyboard / Gamepad uses model transformation
        if (isUsingTRS)  HandleTRS(moveVec, rotateVec, reverseRotateVec, zoomIn, zoomOut, false);
        else if (isUsingMove) HandleMove(moveVec, false);
        else if (isUsingScale) HandleScale(zoomIn, zoomOut, false);
    }

    /// <summary>
    /// Get the move Vector
    /// </summary>
    /// <returns> _move Vector </returns>
    private Vector3 GetMoveVector()
    {
        // Gamepad input takes priority. Example: a gamepad vector of (0,0,0) falls back to the
        // keyboard, while (0.2,0,0) is returned even if keys are held.
        Vector3 gamepad = moveModelGamepadInput.ReadValue<Vector3>();
        if (gamepad.sqrMagnitude != 0)
        {
            return gamepad;
        }
        else
        {
            return moveModelKeyboardInput.ReadValue<Vector3>();
        }
    }

    /// <summary>
    /// Get the rotate Vector
    /// </summary>
    /// <param name="_reverseRotate"> reverse rotation multipliers </param>
    /// <returns> rotate Vector </returns>
    private Vector3 GetRotateVector(out Vector3 _reverseRotate)
    {

        // This uses the same priority as GetMoveVector, except that the reverse settings of the
        // winning device are also returned.
        Vector3 gamepad = rotateModelGamepadInput.ReadValue<Vector3>();
        if (gamepad.sqrMagnitude != 0)
        {
            // Each reversed axis becomes -1 and each other axis 1, while z is always 1. Example:
            // reverseRotateX on and reverseRotateY off give (-1, 1, 1).
            _reverseRotate = new Vector3(
                SettingsPanelController.settings.controller.gamepad.reverseRotateX ? (-1) : 1,
                (SettingsPanelController.settings.controller.gamepad.reverseRotateY ? (-1) : 1),
                1);

            return gamepad;
        }
        else
        {
            _reverseRotate = new Vector3(
                SettingsPanelController.settings.controller.keyboard.reverseRotateX ? (-1) : 1,
                (SettingsPanelController.settings.controller.keyboard.reverseRotateY ? (-1) : 1),
                1);

            return rotateModelKeyboardInput.ReadValue<Vector3>();
        }
    }

    private int GetZoomInValue()
    {
        // Casting to int truncates the value. A gamepad reading of 0.6 becomes 0 and falls through
        // to the keyboard, and only a full reading of 1 counts as a gamepad zoom.
        int gamepad = (int)zoomInGamepadInput.ReadValue<float>();
        if (gamepad != 0)
        {
            return gamepad;
        }
        else
        {
            return (int)zoomInKeyboardInput.ReadValue<float>();
        }
    }

    private int GetZoomOutValue()
    {
        // Truncation works the same way as in GetZoomInValue: partial analog values count as zero.
        int gamepad = (int)zoomOutGamepadInput.ReadValue<float>();
        if (gamepad != 0)
        {
            return gamepad;
        }
        else
        {
            return (int)zoomOutKeyboardInput.ReadValue<float>();
        }
    }

    private void HandleTRS(Vector3 _move, Vector3 _rotate, Vector3 _reverseRotate, float _zoomIn, float _zoomOut, bool _controllingByMouse)
    {
        // With no transformation handler in the scene, nothing is moved.
        if (ModelTransformationHandler.Instance == null)
        {
            return;
        }

        ModelTransformationHandler.Instance.Move(_move, _controllingByMouse);
        ModelTransformationHandler.Instance.Rotate(_rotate, _reverseRotate, _controllingByMouse);
        // Scale receives in minus out. Both held gives 0, in only gives 1, and out only gives -1.
        ModelTransformationHandler.Instance.Scale(_zoomIn - _zoomOut, _controllingByMouse);
    }

    private void HandleMove(Vector3 _move, bool _controllingByMouse)
    {
        // In position-adjust mode, only translation is forwarded, and only to
        // ModelOrientationHandler's static event.
        ModelOrientationHandler.OnTranslateInputEvent?.Invoke(_move, _controllingByMouse);
    }

    private void HandleScale(float _zoomIn, float _zoomOut, bool _controllingByMouse)
    {
        // Scale up and scale down go out as separate events rather than as one difference.
        ModelOrientationHandler.OnScaleUpInputEvent?.Invoke(_zoomIn, _controllingByMouse);
        ModelOrientationHandler.OnScaleDownInputEvent?.Invoke(_zoomOut, _controllingByMouse);
    }

    private void HandleManualScroll()
    {
        // Scroll values are read only while the manual menu is open and no input block is running.
        if (Singleton<MenuController>.Instance.ActiveMenuCategory != MenuCategory.MANUALMENU)
        {
            return;
        }
        if (isInteractable == false)
        {
            return;
        }

        // The gamepad value wins unless it is exactly 0. The event fires every frame, including
        // with 0, so subscribers see a stop when the input is released.
        float gamepad = pageScrollGamepadInput.ReadValue<float>();
        if (gamepad == 0)
        {
            gamepad = pageScrollKeyboardInput.ReadValue<float>();
        }

        OnPageScroll?.Invoke(gamepad);
    }

    /// <summary>
    /// Input is null only before Awake has run. The active maps are disabled, and isInteractable
    /// stays false until EnablePlayerInputs or a running block timer sets it again.
    /// </summary>
    public void DisablePlayerInputs()
    {
        if (input == null)
        {
            return;
        }

        // This avoids running DisableInput twice. HandleInputActivation may already have disabled
        // the maps.
        if (inputEnabled)
        {
            DisableInput();
        }

        isInteractable = false;
    }

    /// <summary>
    /// This is the only path in this class that turns maps back on after DisableInput.
    /// </summary>
    public void EnablePlayerInputs()
    {
        if (input == null)
        {
            return;
        }

        // Re-enabling goes through EnableInput, which re-applies the stored preset numbers.
        if (!inputEnabled)
        {
            EnableInput();
        }

        isInteractable = true;
    }

    /// <summary>
    /// This timer restores interactivity after the given number of seconds.
    /// </summary>
    private IEnumerator DelayedInputBlockCoroutine(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        // Setting this true also ends any earlier manual block from DisablePlayerInputs.
        isInteractable = true;

        StopCoroutine(delayedInputBlockCoroutine);
    }

    /// <summary>
    /// A block starts only when input is currently interactable. Presses during a running block
    /// neither start a new timer nor extend the current one.
    /// </summary>
    private void ImposeNavigationDelayInputBlock()
    {
        if (isInteractable)
        {
            isInteractable = false;

            delayedInputBlockCoroutine = StartCoroutine(DelayedInputBlockCoroutine(navigationDelay));
        }
    }

    /// <summary>
    /// This uses the same pattern for 0.5 seconds. It is started by select and by the public
    /// BlockInput.
    /// </summary>
    private void ImposeModelLoadDelayInputBlock()
    {
        if (isInteractable)
        {
            isInteractable = false;

            delayedInputBlockCoroutine = StartCoroutine(DelayedInputBlockCoroutine(modelLoadDelay));
        }
    }

    /// <summary>
    /// Unlike the other blocks, this one replaces any running block. It stops the current timer and
    /// starts a fresh 0.5-second one, so a dialog fade always gets its full delay.
    /// </summary>
    public void ImposeDialogBoxFaderDelayInputBlock()
    {
        if (!isInteractable)
        {
            isInteractable = true;
            StopCoroutine(delayedInputBlockCoroutine);
        }

        if (isInteractable)
        {
            isInteractable = false;

            delayedInputBlockCoroutine = StartCoroutine(DelayedInputBlockCoroutine(dialogBoxFaderDelay));
        }
    }

    /// <summary>
    /// This uses the same pattern for 0.45 seconds, and an already running block is not replaced.
    /// </summary>
    public void ImposeOptionMenuDelayInputBlock()
    {
        if (isInteractable)
        {
            isInteractable = false;

            delayedInputBlockCoroutine = StartCoroutine(DelayedInputBlockCoroutine(optionsMenuDelay));
        }
    }

    /// <summary>
    /// This wrapper skips the isInteractable and diorama-edit checks that the global menu input
    /// callback applies.
    /// </summary>
    public void ToggleGlobalMenu()
    {
        InvokeGlobalMenuEvent();
    }

    /// <summary>
    /// This wrapper skips the isInteractable and diorama-panel checks that the options input
    /// callback applies.
    /// </summary>
    public void ToggleOptionMenu()
    { 
        InvokeOptionMenuEvent();
    }

    public void ToggleOperationGuide()
    {
        InvokeOperationGuideToggleEvent();
    }

    public void ToggleAnimationPlay()
    {
        ToggleAnimation();
    }

    /// <summary>
    /// This is the entry point for mouse-driven transforms. All calls below pass true for
    /// _controllingByMouse.
    /// </summary>
    public void MoveRotateScaleModel(Vector3 _move, Vector3 _rotate, float _zoom)
    {
        // Unlike HandleModelTransformation, TRS mode here is chosen from the active scene rather
        // than the menu category. Any single-view scene qualifies, even when the create-diorama
        // panel is open.
        bool isUsingTRS = Singleton<MenuController>.Instance.ActiveScene == ActiveScene.SINGLEVIEW
                          || (Singleton<MenuController>.Instance.ActiveScene == ActiveScene.DEMOPLAY
                              && (Singleton<AccessLevelManager>.Instance.m_CurrentAccessLevel == AccessLevels.Access2 ||
                               Singleton<AccessLevelManager>.Instance.m_CurrentAccessLevel == AccessLevels.Access4));

        bool isUsingMove = Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.ADJUSTORIENTATION_ADJUSTPOSITION;
        bool isUsingScale = Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.ADJUSTORIENTATION_ADJUSTSCALE;


        if (isUsingTRS)
        {
            // Mouse rotation always uses multipliers of 1, so the reverse-rotate settings do not
            // apply. The signed zoom is split: 0.3 becomes in 0.3 and out 0, and -0.3 becomes in 0
            // and out 0.3.
            HandleTRS(_move, _rotate, Vector3.one, (_zoom > 0) ? _zoom : 0, ((_zoom < 0)? Mathf.Abs(_zoom) : 0), true);
        }
        else if (isUsingMove)
        {
            HandleMove(_move, true);
        }
        else if (isUsingScale)
        {
            // In scale-adjust mode, the same sign split feeds the separate scale up and scale down
            // events.
            HandleScale((_zoom > 0) ? _zoom : 0, ((_zoom < 0) ? Mathf.Abs(_zoom) : 0), true);
        }
    }

    /// <summary>
    /// This wrapper reaches LoadPrevModel, which has no isInteractable check on either path.
    /// </summary>
    public void GoToPrevModel()
    {
        LoadPrevModel();
    }

    public void GoToNextModel()
    {
        LoadNextModel();
    }

    /// <summary>
    /// This bypasses OnBackPerformed's isInteractable check but keeps the loading guard inside
    /// InvokeBackspaceEvent.
    /// </summary>
    public void PerformBackspacePress() => InvokeBackspaceEvent();

    /// <summary>
    /// This opens demo settings directly, without the menu-category switch in
    /// OnDemoSettingsPerfomed.
    /// </summary>
    public void OpenDemoSettingsFromCreateDemo()
    {
        Singleton<DemoSettings>.Instance.OpenDemoSettings();
    }

    /// <summary>
    /// This starts the 0.5-second block, which does nothing while another block is already running.
    /// </summary>
    public void BlockInput()
    {
        ImposeModelLoadDelayInputBlock();
    }

    private void OnDioramaModelsSelectPrevPerformed(InputAction.CallbackContext obj)
    {
        SelectModelPrev();
    }
    /// <summary>
    /// Stepping through diorama models needs single view, the single-view scene, diorama mode, a
    /// closed create panel, and flag_SelectVDP unset.
    /// </summary>
    private void SelectModelPrev()
    {
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.SINGLEVIEW
            && Singleton<MenuController>.Instance.ActiveScene == ActiveScene.SINGLEVIEW
            && Singleton<MenuController>.Instance.check_DioramaMode()
            && !Singleton<Diorama_UI>.Instance.createDioramaPanel.m_Panel.activeSelf
            && !Singleton<ViewerDisplayParent>.Instance.flag_SelectVDP)
        {
            Singleton<ViewerDisplayParent>.Instance.SelectPrevModelInDiorama();

            // Unity appends "(Clone)" to instantiated objects' names. Example: "RotateTrex(Clone)"
            // becomes "RotateTrex" before the mapping below.
            string selectedModelName = Singleton<ViewerDisplayParent>.Instance.SelectedGameObject.Replace("(Clone)", "");
            // A few internal object names are mapped to the display names shown in the toast, and
            // any other name is shown as is.
            switch (selectedModelName)
            {
                case "RotateTrex":
                    selectedModelName = "Trex";
                    break;
                case "RotateEV Car":
                    selectedModelName = "EV Car";
                    break;
                case "KartonCity":
                    selectedModelName = "City";
                    break;
            }
            // The toast shows the name of the newly selected model.
            Singleton<ScaleSizeToastMessages>.Instance.EnableToastMessages(ScaleSizeToast.SELECT_MODEL, selectedModelName);
        }
    }

    private void OnDioramaModelsSelectNextPerformed(InputAction.CallbackContext obj)
    {
        SelectModelNext();
    }
    /// <summary>
    /// This mirrors SelectModelPrev, but steps forward through the diorama models.
    /// </summary>
    private void SelectModelNext()
    {
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.SINGLEVIEW
            && Singleton<MenuController>.Instance.ActiveScene == ActiveScene.SINGLEVIEW
            && Singleton<MenuController>.Instance.check_DioramaMode()
            && !Singleton<Diorama_UI>.Instance.createDioramaPanel.m_Panel.activeSelf
            && !Singleton<ViewerDisplayParent>.Instance.flag_SelectVDP)
        {
            Singleton<ViewerDisplayParent>.Instance.SelectNextModelInDiorama();

            string selectedModelName = Singleton<ViewerDisplayParent>.Instance.SelectedGameObject.Replace("(Clone)", "");
            switch (selectedModelName)
            {
                case "RotateTrex":
                    selectedModelName = "Trex";
                    break;
                case "RotateEV Car":
                    selectedModelName = "EV Car";
                    break;
                case "KartonCity":
                    selectedModelName = "City";
                    break;
            }
            Singleton<ScaleSizeToastMessages>.Instance.EnableToastMessages(ScaleSizeToast.SELECT_MODEL, selectedModelName);
        }
    }

    private void OnDioramaModelsSelectVDParentPerformed(InputAction.CallbackContext obj)
    {
        SelectVDParent();
    }
    /// <summary>
    /// Parent selection depends on flag_EditDiorama rather than diorama mode, and the toast shows
    /// the diorama's name instead of a model name.
    /// </summary>
    private void SelectVDParent()
    {
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.SINGLEVIEW
            && Singleton<MenuController>.Instance.ActiveScene == ActiveScene.SINGLEVIEW
            && Singleton<MenuController>.Instance.flag_EditDiorama)
        {
            Singleton<ViewerDisplayParent>.Instance.SelectVDParentInDiorama();
            Singleton<ScaleSizeToastMessages>.Instance.EnableToastMessages(ScaleSizeToast.SELECT_MODEL, Singleton<MenuController>.Instance.now_DioramaName);
        }
    }

    private void OnDioramaModelsSelectVDChildPerformed(InputAction.CallbackContext obj)
    {
        SelectVDChild();
    }
    /// <summary>
    /// Child selection uses the same conditions as parent selection. The toast shows
    /// SelectedGameObject unchanged, without stripping "(Clone)" or mapping names.
    /// </summary>
    private void SelectVDChild()
    {
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.SINGLEVIEW
            && Singleton<MenuController>.Instance.ActiveScene == ActiveScene.SINGLEVIEW
            && Singleton<MenuController>.Instance.flag_EditDiorama)
        {
            Singleton<ViewerDisplayParent>.Instance.SelectVDChildInDiorama();
            Singleton<ScaleSizeToastMessages>.Instance.EnableToastMessages(ScaleSizeToast.SELECT_MODEL, Singleton<ViewerDisplayParent>.Instance.SelectedGameObject);
        }
    }
}
