using System;
using System.Runtime.CompilerServices;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;

public partial class @PlayerInput : IInputActionCollection2, IDisposable
{
    /// <summary>
    /// The asset that owns every map and action cached below; the fields stay valid only while this
    /// asset is alive, and disposing the wrapper is expected to release it.
    /// </summary>
    public InputActionAsset asset { get; }

    /// <summary>
    /// Each map field is followed by its own actions. The action fields are looked up from the map
    /// once, so an action renamed in the asset without changing its lookup leaves the field
    /// unresolved.
    /// </summary>
    private readonly InputActionMap m_Keyboard_Preset1;
    private readonly InputAction m_Keyboard_Preset1_MoveModel;
    private readonly InputAction m_Keyboard_Preset1_RotateModel;
    private readonly InputAction m_Keyboard_Preset1_ZoomIn;
    private readonly InputAction m_Keyboard_Preset1_ZoomOut;
    private readonly InputAction m_Keyboard_Preset1_NavigateLeft;
    private readonly InputAction m_Keyboard_Preset1_NavigateRight;
    private readonly InputAction m_Keyboard_Preset1_NavigateUp;
    private readonly InputAction m_Keyboard_Preset1_NavigateDown;
    private readonly InputAction m_Keyboard_Preset1_Options;
    private readonly InputAction m_Keyboard_Preset1_Back;
    private readonly InputAction m_Keyboard_Preset1_AnimationToggle;
    private readonly InputAction m_Keyboard_Preset1_DemoSettings;
    private readonly InputAction m_Keyboard_Preset1_GlobalMenu;
    private readonly InputAction m_Keyboard_Preset1_Password;
    private readonly InputAction m_Keyboard_Preset1_PasscodeBackKeyboard;
    private readonly InputAction m_Keyboard_Preset1_PasscodeSelect;
    private readonly InputAction m_Keyboard_Preset1_Debug;
    private readonly InputAction m_Keyboard_Preset1_OperationGuide;
    private readonly InputAction m_Keyboard_Preset1_RealScale;
    private readonly InputAction m_Keyboard_Preset1_TrueScale;
    private readonly InputAction m_Keyboard_Preset1_Select;
    /// <summary>
    /// Kept apart from Select so a double tap is reported through its own action rather than as two
    /// Select presses; handlers listening to both should expect each tap of a double tap to also
    /// reach Select.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_DoubleTapSelect;
    private readonly InputAction m_Keyboard_Preset1_PrevModel;
    private readonly InputAction m_Keyboard_Preset1_NextModel;
    private readonly InputAction m_Keyboard_Preset1_PagePrev;
    private readonly InputAction m_Keyboard_Preset1_PageNext;
    private readonly InputAction m_Keyboard_Preset1_PageScroll;
    private readonly InputAction m_Keyboard_Preset1_DioramaModelsSelectPrev;
    private readonly InputAction m_Keyboard_Preset1_DioramaModelsSelectNext;
    private readonly InputAction m_Keyboard_Preset1_DioramaModelsSelectVDParent;
    private readonly InputAction m_Keyboard_Preset1_DioramaModelsSelectVDChild;
    /// <summary>
    /// Preset2 carries the same action set as Preset1, so code that switches presets can treat any
    /// keyboard map alike. Only the field order differs for the diorama selectors, which does not
    /// affect lookup by name.
    /// </summary>
    private readonly InputActionMap m_Keyboard_Preset2;
    private readonly InputAction m_Keyboard_Preset2_MoveModel;
    private readonly InputAction m_Keyboard_Preset2_RotateModel;
    private readonly InputAction m_Keyboard_Preset2_ZoomIn;
    private readonly InputAction m_Keyboard_Preset2_ZoomOut;
    private readonly InputAction m_Keyboard_Preset2_NavigateLeft;
    private readonly InputAction m_Keyboard_Preset2_NavigateRight;
    private readonly InputAction m_Keyboard_Preset2_NavigateUp;
    private readonly InputAction m_Keyboard_Preset2_NavigateDown;
    private readonly InputAction m_Keyboard_Preset2_Options;
    private readonly InputAction m_Keyboard_Preset2_Back;
    private readonly InputAction m_Keyboard_Preset2_AnimationToggle;
    private readonly InputAction m_Keyboard_Preset2_DemoSettings;
    private readonly InputAction m_Keyboard_Preset2_GlobalMenu;
    private readonly InputAction m_Keyboard_Preset2_Password;
    private readonly InputAction m_Keyboard_Preset2_PasscodeBackKeyboard;
    private readonly InputAction m_Keyboard_Preset2_PasscodeSelect;
    private readonly InputAction m_Keyboard_Preset2_Debug;
    private readonly InputAction m_Keyboard_Preset2_OperationGuide;
    private readonly InputAction m_Keyboard_Preset2_RealScale;
    private readonly InputAction m_Keyboard_Preset2_TrueScale;
    private readonly InputAction m_Keyboard_Preset2_Select;
    private readonly InputAction m_Keyboard_Preset2_DoubleTapSelect;
    private readonly InputAction m_Keyboard_Preset2_PrevModel;
    private readonly InputAction m_Keyboard_Preset2_NextModel;
    private readonly InputAction m_Keyboard_Preset2_PagePrev;
    private readonly InputAction m_Keyboard_Preset2_PageNext;
    private readonly InputAction m_Keyboard_Preset2_PageScroll;
    /// <summary>
    /// These four fields are listed in the reverse order of the other presets; lookup goes by
    /// action name, so the order carries no meaning.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset2_DioramaModelsSelectVDChild;
    private readonly InputAction m_Keyboard_Preset2_DioramaModelsSelectVDParent;
    private readonly InputAction m_Keyboard_Preset2_DioramaModelsSelectNext;
    private readonly InputAction m_Keyboard_Preset2_DioramaModelsSelectPrev;
    /// <summary>
    /// Keyboard presets 1 to 4 are parallel layouts of one action set. A new action has to be added
    /// to every preset map, or code that reads it through whichever preset is active will find no
    /// field in the others.
    /// </summary>
    private readonly InputActionMap m_Keyboard_Preset3;
    private readonly InputAction m_Keyboard_Preset3_MoveModel;
    private readonly InputAction m_Keyboard_Preset3_RotateModel;
    private readonly InputAction m_Keyboard_Preset3_ZoomIn;
    private readonly InputAction m_Keyboard_Preset3_ZoomOut;
    private readonly InputAction m_Keyboard_Preset3_NavigateLeft;
    private readonly InputAction m_Keyboard_Preset3_NavigateRight;
    private readonly InputAction m_Keyboard_Preset3_NavigateUp;
    private readonly InputAction m_Keyboard_Preset3_NavigateDown;
    private readonly InputAction m_Keyboard_Preset3_Options;
    private readonly InputAction m_Keyboard_Preset3_Back;
    private readonly InputAction m_Keyboard_Preset3_AnimationToggle;
    private readonly InputAction m_Keyboard_Preset3_DemoSettings;
    private readonly InputAction m_Keyboard_Preset3_GlobalMenu;
    private readonly InputAction m_Keyboard_Preset3_Password;
    private readonly InputAction m_Keyboard_Preset3_PasscodeBackKeyboard;
    private readonly InputAction m_Keyboard_Preset3_PasscodeSelect;
    private readonly InputAction m_Keyboard_Preset3_Debug;
    private readonly InputAction m_Keyboard_Preset3_OperationGuide;
    private readonly InputAction m_Keyboard_Preset3_RealScale;
    private readonly InputAction m_Keyboard_Preset3_TrueScale;
    private readonly InputAction m_Keyboard_Preset3_Select;
    private readonly InputAction m_Keyboard_Preset3_DoubleTapSelect;
    private readonly InputAction m_Keyboard_Preset3_PrevModel;
    private readonly InputAction m_Keyboard_Preset3_NextModel;
    private readonly InputAction m_Keyboard_Preset3_PagePrev;
    private readonly InputAction m_Keyboard_Preset3_PageNext;
    private readonly InputAction m_Keyboard_Preset3_PageScroll;
    private readonly InputAction m_Keyboard_Preset3_DioramaModelsSelectPrev;
    private readonly InputAction m_Keyboard_Preset3_DioramaModelsSelectNext;
    private readonly InputAction m_Keyboard_Preset3_DioramaModelsSelectVDParent;
    private readonly InputAction m_Keyboard_Preset3_DioramaModelsSelectVDChild;
    private readonly InputActionMap m_Keyboard_Preset4;
    private readonly InputAction m_Keyboard_Preset4_MoveModel;
    private readonly InputAction m_Keyboard_Preset4_RotateModel;
    private readonly InputAction m_Keyboard_Preset4_ZoomIn;
    private readonly InputAction m_Keyboard_Preset4_ZoomOut;
    private readonly InputAction m_Keyboard_Preset4_NavigateLeft;
    private readonly InputAction m_Keyboard_Preset4_NavigateRight;
    private readonly InputAction m_Keyboard_Preset4_NavigateUp;
    private readonly InputAction m_Keyboard_Preset4_NavigateDown;
    private readonly InputAction m_Keyboard_Preset4_Options;
    private readonly InputAction m_Keyboard_Preset4_Back;
    private readonly InputAction m_Keyboard_Preset4_AnimationToggle;
    private readonly InputAction m_Keyboard_Preset4_DemoSettings;
    private readonly InputAction m_Keyboard_Preset4_GlobalMenu;
    private readonly InputAction m_Keyboard_Preset4_Password;
    private readonly InputAction m_Keyboard_Preset4_PasscodeBackKeyboard;
    private readonly InputAction m_Keyboard_Preset4_PasscodeSelect;
    private readonly InputAction m_Keyboard_Preset4_Debug;
    private readonly InputAction m_Keyboard_Preset4_OperationGuide;
    private readonly InputAction m_Keyboard_Preset4_RealScale;
    private readonly InputAction m_Keyboard_Preset4_TrueScale;
    private readonly InputAction m_Keyboard_Preset4_Select;
    private readonly InputAction m_Keyboard_Preset4_DoubleTapSelect;
    private readonly InputAction m_Keyboard_Preset4_PrevModel;
    private readonly InputAction m_Keyboard_Preset4_NextModel;
    private readonly InputAction m_Keyboard_Preset4_PagePrev;
    private readonly InputAction m_Keyboard_Preset4_PageNext;
    private readonly InputAction m_Keyboard_Preset4_PageScroll;
    private readonly InputAction m_Keyboard_Preset4_DioramaModelsSelectPrev;
    private readonly InputAction m_Keyboard_Preset4_DioramaModelsSelectNext;
    private readonly InputAction m_Keyboard_Preset4_DioramaModelsSelectVDParent;
    private readonly InputAction m_Keyboard_Preset4_DioramaModelsSelectVDChild;
    /// <summary>
    /// Gamepad maps add a passcode action per digit and use PasscodeBackGamepad where keyboard maps
    /// use PasscodeBackKeyboard. Code shared between device types therefore cannot read the
    /// passcode back action under a single name.
    /// </summary>
    private readonly InputActionMap m_Gamepad_Preset1;
    private readonly InputAction m_Gamepad_Preset1_MoveModel;
    private readonly InputAction m_Gamepad_Preset1_RotateModel;
    private readonly InputAction m_Gamepad_Preset1_ZoomIn;
    private readonly InputAction m_Gamepad_Preset1_ZoomOut;
    private readonly InputAction m_Gamepad_Preset1_NavigateLeft;
    private readonly InputAction m_Gamepad_Preset1_NavigateRight;
    private readonly InputAction m_Gamepad_Preset1_NavigateUp;
    private readonly InputAction m_Gamepad_Preset1_NavigateDown;
    private readonly InputAction m_Gamepad_Preset1_Options;
    private readonly InputAction m_Gamepad_Preset1_Back;
    private readonly InputAction m_Gamepad_Preset1_AnimationToggle;
    private readonly InputAction m_Gamepad_Preset1_DemoSettings;
    private readonly InputAction m_Gamepad_Preset1_GlobalMenu;
    private readonly InputAction m_Gamepad_Preset1_Password;
    /// <summary>
    /// Differs by name from the keyboard PasscodeBackKeyboard action, so each device type needs its
    /// own handler for backing out of passcode entry.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_PasscodeBackGamepad;
    private readonly InputAction m_Gamepad_Preset1_PasscodeSelect;
    /// <summary>
    /// One action per digit because a gamepad has no number keys. Input1 to Input9 come first and
    /// Input0 is last, so index arithmetic over these fields must not assume that digit 0 is first.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput1;
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput2;
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput3;
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput4;
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput5;
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput6;
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput7;
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput8;
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput9;
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput0;
    private readonly InputAction m_Gamepad_Preset1_Debug;
    private readonly InputAction m_Gamepad_Preset1_OperationGuide;
    private readonly InputAction m_Gamepad_Preset1_RealScale;
    private readonly InputAction m_Gamepad_Preset1_TrueScale;
    private readonly InputAction m_Gamepad_Preset1_Select;
    private readonly InputAction m_Gamepad_Preset1_DoubleTapSelect;
    private readonly InputAction m_Gamepad_Preset1_PrevModel;
    private readonly InputAction m_Gamepad_Preset1_NextModel;
    private readonly InputAction m_Gamepad_Preset1_PagePrev;
    private readonly InputAction m_Gamepad_Preset1_PageNext;
    private readonly InputAction m_Gamepad_Preset1_PageScroll;
    private readonly InputAction m_Gamepad_Preset1_DioramaModelsSelectPrev;
    private readonly InputAction m_Gamepad_Preset1_DioramaModelsSelectNext;
    private readonly InputAction m_Gamepad_Preset1_DioramaModelsSelectVDParent;
    private readonly InputAction m_Gamepad_Preset1_DioramaModelsSelectVDChild;
    /// <summary>
    /// Mirrors Gamepad_Preset1 action for action, including the ten digit actions, so the two
    /// gamepad presets can replace each other without any change to the handlers.
    /// </summary>
    private readonly InputActionMap m_Gamepad_Preset2;
    private readonly InputAction m_Gamepad_Preset2_MoveModel;
    private readonly InputAction m_Gamepad_Preset2_RotateModel;
    private readonly InputAction m_Gamepad_Preset2_ZoomIn;
    private readonly InputAction m_Gamepad_Preset2_ZoomOut;
    private readonly InputAction m_Gamepad_Preset2_NavigateLeft;
    private readonly InputAction m_Gamepad_Preset2_NavigateRight;
    private readonly InputAction m_Gamepad_Preset2_NavigateUp;
    private readonly InputAction m_Gamepad_Preset2_NavigateDown;
    private readonly InputAction m_Gamepad_Preset2_Options;
    private readonly InputAction m_Gamepad_Preset2_Back;
    private readonly InputAction m_Gamepad_Preset2_AnimationToggle;
    private readonly InputAction m_Gamepad_Preset2_DemoSettings;
    private readonly InputAction m_Gamepad_Preset2_GlobalMenu;
    private readonly InputAction m_Gamepad_Preset2_Password;
    private readonly InputAction m_Gamepad_Preset2_PasscodeBackGamepad;
    private readonly InputAction m_Gamepad_Preset2_PasscodeSelect;
    private readonly InputAction m_Gamepad_Preset2_PasscodeInput1;
    private readonly InputAction m_Gamepad_Preset2_PasscodeInput2;
    private readonly InputAction m_Gamepad_Preset2_PasscodeInput3;
    private readonly InputAction m_Gamepad_Preset2_PasscodeInput4;
    private readonly InputAction m_Gamepad_Preset2_PasscodeInput5;
    private readonly InputAction m_Gamepad_Preset2_PasscodeInput6;
    private readonly InputAction m_Gamepad_Preset2_PasscodeInput7;
    private readonly InputAction m_Gamepad_Preset2_PasscodeInput8;
    private readonly InputAction m_Gamepad_Preset2_PasscodeInput9;
    private readonly InputAction m_Gamepad_Preset2_PasscodeInput0;
    private readonly InputAction m_Gamepad_Preset2_Debug;
    private readonly InputAction m_Gamepad_Preset2_OperationGuide;
    private readonly InputAction m_Gamepad_Preset2_RealScale;
    private readonly InputAction m_Gamepad_Preset2_TrueScale;
    private readonly InputAction m_Gamepad_Preset2_Select;
    private readonly InputAction m_Gamepad_Preset2_DoubleTapSelect;
    private readonly InputAction m_Gamepad_Preset2_PrevModel;
    private readonly InputAction m_Gamepad_Preset2_NextModel;
    private readonly InputAction m_Gamepad_Preset2_PagePrev;
    private readonly InputAction m_Gamepad_Preset2_PageNext;
    private readonly InputAction m_Gamepad_Preset2_PageScroll;
    private readonly InputAction m_Gamepad_Preset2_DioramaModelsSelectPrev;
    private readonly InputAction m_Gamepad_Preset2_DioramaModelsSelectNext;
    private readonly InputAction m_Gamepad_Preset2_DioramaModelsSelectVDParent;
    private readonly InputAction m_Gamepad_Preset2_DioramaModelsSelectVDChild;
    /// <summary>
    /// Kept in a map separate from the model presets so the theme controllers can be enabled and
    /// disabled on their own, without switching or disturbing the active keyboard or gamepad
    /// preset.
    /// </summary>
    private readonly InputActionMap m_ThemeController_Preset;
    /// <summary>
    /// Four keyboard controller slots and two gamepad controller slots, numbered from 1. A slot
    /// number above the count for its device type has no action here.
    /// </summary>
    private readonly InputAction m_ThemeController_Preset_KeyController1;
    private readonly InputAction m_ThemeController_Preset_KeyController2;
    private readonly InputAction m_ThemeController_Preset_KeyController3;
    private readonly InputAction m_ThemeController_Preset_KeyController4;
    private readonly InputAction m_ThemeController_Preset_GamePadController1;
    private readonly InputAction m_ThemeController_Preset_GamePadController2;
}
