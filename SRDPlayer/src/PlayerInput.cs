/*
 * Wraps one Unity Input System action asset, built from JSON embedded in the constructor, that
 * holds four keyboard preset maps, two gamepad preset maps and a theme-controller map. The
 * constructor parses that JSON and then resolves every map and action by name into readonly
 * fields, throwing if any name is absent. The preset maps declare the same actions and differ
 * mainly in which keys or sticks feed them. Many single controls feed several actions, both within
 * a map and across maps. Enable, Disable, bindingMask, devices and the search methods act on the
 * whole asset, while the per-map properties create a new accessor around this wrapper on each
 * read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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
    /// <summary>
    /// Reads as a Vector3 from a 3DVector composite. W and S drive y, D and A drive x, and E and Q
    /// drive z, with the second key of each pair giving the negative side. Holding W alone gives
    /// positive y. Holding W and S together cancels y to zero, so opposite keys pressed at once
    /// leave that axis still.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_MoveModel;
    /// <summary>
    /// Same composite shape as MoveModel, on I/K for y, L/J for x and O/U for z. MoveModel uses
    /// WASD/QE in this preset, so the two actions never share a key here. Both can report non-zero
    /// values in the same frame when a key from each set is held.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_RotateModel;
    /// <summary>
    /// A Value action bound to the equals key alone. It reads 1 while the key is held and 0 once it
    /// is released, with nothing in between. The gamepad maps feed the same action from a trigger,
    /// which can report partial values.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_ZoomIn;
    /// <summary>
    /// Bound to the minus key. ZoomIn and ZoomOut are two one-sided actions rather than one signed
    /// axis, so net zoom comes from reading both and subtracting. With both keys held each reads 1,
    /// and the difference is 0.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_ZoomOut;
    /// <summary>
    /// Left arrow. The ThemeController_Preset map also reads this key as the negative side of
    /// KeyController1. With both maps enabled, one press performs this action and drives that axis
    /// to -1.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_NavigateLeft;
    /// <summary>
    /// Right arrow, also the positive side of KeyController1 in the theme map, where a press alone
    /// reads +1.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_NavigateRight;
    /// <summary>
    /// Up arrow. The navigation actions are Button type, so each performs once when its key crosses
    /// the press point and does not perform again while the key stays held. Any repeat while held
    /// has to be produced by whatever handles the callback.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_NavigateUp;
    /// <summary>
    /// Down arrow. The up and down arrows are bound only within the keyboard presets. The left and
    /// right arrows, by contrast, also feed the theme map.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_NavigateDown;
    /// <summary>
    /// Tab key. All four keyboard presets bind this action to the same key. They differ from each
    /// other only in the keys behind MoveModel and RotateModel.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_Options;
    /// <summary>
    /// Escape key. Leaving a screen and deleting a passcode digit use different keys on a keyboard,
    /// Escape and Backspace. In the gamepad maps Back and PasscodeBackGamepad share the east face
    /// button and fire together.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_Back;
    /// <summary>
    /// Space bar. Being a Button action, it performs once per press and keeps no on/off state of
    /// its own. Whatever handles the performed callback tracks the toggled state.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_AnimationToggle;
    /// <summary>
    /// F2. In the gamepad maps this action shares the select button with Password, so one press
    /// performs both. On a keyboard they sit on separate keys, F2 and F3.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_DemoSettings;
    /// <summary>
    /// F1. The gamepad maps put this action on the start button together with PasscodeSelect. On a
    /// keyboard it has a key to itself.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_GlobalMenu;
    /// <summary>
    /// F3, the keyboard key for the action that the gamepad maps place on the select button beside
    /// DemoSettings.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_Password;
    /// <summary>
    /// Backspace. Unlike the gamepad maps, the keyboard maps define no per-digit passcode actions.
    /// Within this map only backing out with Backspace and confirming with Enter belong to passcode
    /// entry.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_PasscodeBackKeyboard;
    /// <summary>
    /// Enter, the same key as Select and DoubleTapSelect. One Enter press performs PasscodeSelect
    /// and Select together, and a quick second press also performs DoubleTapSelect. A handler
    /// acting on Select while a passcode is being confirmed therefore receives that press as well.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_PasscodeSelect;
    /// <summary>
    /// F7 in all four keyboard presets. The gamepad maps put Debug on the right stick press, which
    /// there also enters passcode digit 0 and feeds RotateModel's backward part.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_Debug;
    /// <summary>
    /// H key. The gamepad equivalent is the left stick press, which there also enters passcode
    /// digit 9 and feeds RotateModel's forward part.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_OperationGuide;
    /// <summary>
    /// R key. Neither scale action carries an interaction, so each performs exactly once per press.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_RealScale;
    /// <summary>
    /// T key, a separate action from RealScale with its own key in every keyboard preset.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_TrueScale;
    /// <summary>
    /// Enter with no interaction, so it performs on every press, including each press of a double
    /// tap. Two quick presses perform this action twice, while DoubleTapSelect performs once, on
    /// the second press.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_Select;
    /// <summary>
    /// Kept apart from Select so a double tap is reported through its own action rather than as two
    /// Select presses; handlers listening to both should expect each tap of a double tap to also
    /// reach Select.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_DoubleTapSelect;
    /// <summary>
    /// Comma key. On a keyboard PrevModel and NextModel are kept apart from PagePrev and PageNext.
    /// The gamepad maps put both pairs on the shoulder buttons, so there one press performs both.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_PrevModel;
    /// <summary>
    /// Period key, the counterpart of PrevModel on comma.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_NextModel;
    /// <summary>
    /// Page Up. A Button action, separate from the PageScroll axis, which uses Home and End
    /// instead.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_PagePrev;
    /// <summary>
    /// Page Down, the counterpart of PagePrev.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_PageNext;
    /// <summary>
    /// A 1DAxis composite with End as the negative side and Home as the positive side. Home alone
    /// reads +1 and End alone reads -1. Both held, or neither, reads 0.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_PageScroll;
    /// <summary>
    /// Left bracket key. On a keyboard the four diorama selectors have keys of their own. The
    /// gamepad maps place them on the d-pad, together with navigation and passcode digits.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_DioramaModelsSelectPrev;
    /// <summary>
    /// Right bracket key, the counterpart of DioramaModelsSelectPrev.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_DioramaModelsSelectNext;
    /// <summary>
    /// V key. Neither V nor C is bound to any other action in the keyboard presets or the theme
    /// map, so these two selectors fire on their own.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_DioramaModelsSelectVDParent;
    /// <summary>
    /// C key, paired with DioramaModelsSelectVDParent on V.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset1_DioramaModelsSelectVDChild;
    /// <summary>
    /// Preset2 carries the same action set as Preset1, so code that switches presets can treat any
    /// keyboard map alike. Only the field order differs for the diorama selectors, which does not
    /// affect lookup by name.
    /// </summary>
    private readonly InputActionMap m_Keyboard_Preset2;
    private readonly InputAction m_Keyboard_Preset2_MoveModel;
    /// <summary>
    /// WASD/QE composite. In this preset W rotates the model, whereas Preset1 and Preset4 use W to
    /// move it.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset2_RotateModel;
    /// <summary>
    /// From ZoomIn onward, every binding in this map matches Preset1 key for key.
    /// </summary>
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
    /// <summary>
    /// Preset3 moves the model with the numeric keypad: 8 and 2 drive y, 6 and 4 drive x, and 9 and
    /// 7 drive z. Numpad 8 alone gives positive y, numpad 7 alone gives negative z, and 8 with 2
    /// held together leaves y at zero.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset3_MoveModel;
    /// <summary>
    /// WASD/QE rotates in this preset, as in Preset2. The I, J, K, L, O and U keys have no binding
    /// at all in Preset3.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset3_RotateModel;
    /// <summary>
    /// From ZoomIn onward every binding here matches Preset1.
    /// </summary>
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
    /// <summary>
    /// Preset4 mirrors Preset3 with the two hands swapped, in the same way that Preset2 mirrors
    /// Preset1.
    /// </summary>
    private readonly InputActionMap m_Keyboard_Preset4;
    /// <summary>
    /// WASD/QE moves the model, exactly as in Preset1.
    /// </summary>
    private readonly InputAction m_Keyboard_Preset4_MoveModel;
    /// <summary>
    /// The numeric keypad rotates: numpad 8/2 for y, 6/4 for x and 9/7 for z. Numpad 4 and 6 are
    /// also the two sides of KeyController4 in the theme map. With that map enabled, numpad 4
    /// rotates the model here and drives KeyController4 to -1 at the same time.
    /// </summary>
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
    /// <summary>
    /// Left stick directions feed y and x, and the shoulder buttons feed z. The left shoulder is
    /// forward (positive z) and the right shoulder backward (negative z). Each stick direction is a
    /// separate composite part, so pushing the stick straight up gives positive y with x at zero.
    /// The stick's horizontal movement also feeds GamePadController2 in the theme map.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_MoveModel;
    /// <summary>
    /// Right stick feeds y and x. Pressing the left stick gives forward (positive z) and pressing
    /// the right stick gives backward (negative z). Those stick presses also perform OperationGuide
    /// and Debug and enter passcode digits 9 and 0, so a rotation along z arrives together with
    /// those actions.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_RotateModel;
    /// <summary>
    /// Right trigger, an analog control. A fully pulled trigger reads 1 and a partly pulled one
    /// reads a value between 0 and 1, unlike the keyboard's equals key, which gives only 0 or 1.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_ZoomIn;
    /// <summary>
    /// Left trigger, read the same way as the right trigger on ZoomIn, with the same 0 to 1 range.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_ZoomOut;
    /// <summary>
    /// D-pad left. In this map it also performs PasscodeInput4 and DioramaModelsSelectPrev. In the
    /// theme map it drives GamePadController1 to -1.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_NavigateLeft;
    /// <summary>
    /// D-pad right. It also performs PasscodeInput2 and DioramaModelsSelectNext, and it is the
    /// positive side of GamePadController1.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_NavigateRight;
    /// <summary>
    /// D-pad up, shared with PasscodeInput1 and DioramaModelsSelectVDParent.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_NavigateUp;
    /// <summary>
    /// D-pad down, shared with PasscodeInput3 and DioramaModelsSelectVDChild. With the map enabled,
    /// one d-pad press performs three actions at once. Which of them has an effect is decided by
    /// the handlers, not by this map.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_NavigateDown;
    /// <summary>
    /// North face button, also bound to PasscodeInput5 and TrueScale.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_Options;
    /// <summary>
    /// East face button, also bound to PasscodeBackGamepad, so leaving a screen and deleting a
    /// passcode digit fire from the same press.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_Back;
    /// <summary>
    /// West face button, also bound to PasscodeInput6 and RealScale.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_AnimationToggle;
    /// <summary>
    /// Select button, shared with Password. One press performs both actions.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_DemoSettings;
    /// <summary>
    /// Start button, shared with PasscodeSelect.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_GlobalMenu;
    /// <summary>
    /// Select button, the same control as DemoSettings.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_Password;
    /// <summary>
    /// Differs by name from the keyboard PasscodeBackKeyboard action, so each device type needs its
    /// own handler for backing out of passcode entry.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_PasscodeBackGamepad;
    /// <summary>
    /// Start button. Confirming a passcode and opening the global menu come from the same press.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_PasscodeSelect;
    /// <summary>
    /// One action per digit because a gamepad has no number keys. Input1 to Input9 come first and
    /// Input0 is last, so index arithmetic over these fields must not assume that digit 0 is first.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput1;
    /// <summary>
    /// Digit 2, on d-pad right. The digits are laid out as 1 up, 2 right, 3 down and 4 left on the
    /// d-pad; 5 north and 6 west on the face buttons; 7 and 8 on the left and right shoulders; 9
    /// and 0 on the left and right stick presses. Entering 1, 2, 3, 4 is therefore up, right, down,
    /// left on the d-pad.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput2;
    /// <summary>
    /// Digit 3 on d-pad down, which also performs NavigateDown and DioramaModelsSelectVDChild.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput3;
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput4;
    /// <summary>
    /// Digit 5 uses the north face button, the same control as Options and TrueScale. The south
    /// face button carries no digit, so Select stays separate from digit entry.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput5;
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput6;
    /// <summary>
    /// Digit 7 on the left shoulder. In this map that shoulder also feeds MoveModel's forward part,
    /// PrevModel and PagePrev.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput7;
    /// <summary>
    /// Digit 8 on the right shoulder, shared with MoveModel's backward part, NextModel and
    /// PageNext.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput8;
    /// <summary>
    /// Digit 9 on the left stick press, shared with OperationGuide and RotateModel's forward part.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput9;
    /// <summary>
    /// Digit 0 on the right stick press, shared with Debug and RotateModel's backward part.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_PasscodeInput0;
    /// <summary>
    /// Right stick press, shared with PasscodeInput0 and the backward part of RotateModel. While it
    /// is held, rotation also reads negative z.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_Debug;
    /// <summary>
    /// Left stick press, shared with PasscodeInput9 and RotateModel's forward part.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_OperationGuide;
    /// <summary>
    /// West face button, the same control as AnimationToggle and PasscodeInput6.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_RealScale;
    /// <summary>
    /// North face button, the same control as Options and PasscodeInput5.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_TrueScale;
    /// <summary>
    /// South face button. In the gamepad maps only Select and DoubleTapSelect use it.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_Select;
    /// <summary>
    /// South face button with the MultiTap interaction at its default count of two taps. It
    /// performs once, when the second tap lands within the tap delay after the first.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_DoubleTapSelect;
    /// <summary>
    /// Left shoulder, also bound to PagePrev, PasscodeInput7 and MoveModel's forward part. One
    /// press can step the model list, turn a page and push the model along positive z in the same
    /// frame.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_PrevModel;
    /// <summary>
    /// Right shoulder, the counterpart of PrevModel. It is shared with PageNext, PasscodeInput8 and
    /// MoveModel's backward part.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_NextModel;
    private readonly InputAction m_Gamepad_Preset1_PagePrev;
    private readonly InputAction m_Gamepad_Preset1_PageNext;
    /// <summary>
    /// A 1DAxis over the right stick, with up as positive and down as negative. A full push up
    /// reads +1, a partial push reads a value between 0 and 1, and a full push down reads -1. In
    /// this preset the right stick also rotates the model, so a vertical push scrolls and rotates
    /// together.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_PageScroll;
    /// <summary>
    /// D-pad left, the same control as NavigateLeft and PasscodeInput4.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_DioramaModelsSelectPrev;
    private readonly InputAction m_Gamepad_Preset1_DioramaModelsSelectNext;
    /// <summary>
    /// D-pad up, the same control as NavigateUp and PasscodeInput1.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset1_DioramaModelsSelectVDParent;
    private readonly InputAction m_Gamepad_Preset1_DioramaModelsSelectVDChild;
    /// <summary>
    /// Mirrors Gamepad_Preset1 action for action, including the ten digit actions, so the two
    /// gamepad presets can replace each other without any change to the handlers.
    /// </summary>
    private readonly InputActionMap m_Gamepad_Preset2;
    /// <summary>
    /// Gamepad_Preset2 swaps the sticks. The right stick drives MoveModel's y and x, while the
    /// shoulders keep z exactly as in Gamepad_Preset1.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset2_MoveModel;
    /// <summary>
    /// The left stick drives rotation in this preset. The stick presses keep their forward and
    /// backward roles on z.
    /// </summary>
    private readonly InputAction m_Gamepad_Preset2_RotateModel;
    /// <summary>
    /// Every binding from ZoomIn onward matches Gamepad_Preset1, including the digit layout.
    /// </summary>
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
    /// <summary>
    /// Still on the right stick in this preset. Here that stick moves the model rather than
    /// rotating it, so a vertical push scrolls and moves together.
    /// </summary>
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
    /// <summary>
    /// A and D. These are the x keys of MoveModel in Keyboard presets 1 and 4, and of RotateModel
    /// in presets 2 and 3. A alone reads -1 and D alone +1. Both held, or neither, reads 0.
    /// </summary>
    private readonly InputAction m_ThemeController_Preset_KeyController2;
    /// <summary>
    /// J and L. These are RotateModel's x keys in Keyboard_Preset1 and MoveModel's x keys in
    /// Keyboard_Preset2. Preset3 and Preset4 leave them unbound.
    /// </summary>
    private readonly InputAction m_ThemeController_Preset_KeyController3;
    /// <summary>
    /// Numpad 4 and 6. They drive MoveModel's x in Keyboard_Preset3 and RotateModel's x in
    /// Keyboard_Preset4.
    /// </summary>
    private readonly InputAction m_ThemeController_Preset_KeyController4;
    /// <summary>
    /// D-pad left and right, read as one axis: left gives -1 and right gives +1. In both gamepad
    /// presets the same presses also navigate, step the diorama selection and enter passcode digits
    /// 4 and 2.
    /// </summary>
    private readonly InputAction m_ThemeController_Preset_GamePadController1;
    /// <summary>
    /// Left stick horizontal. A full push left reads -1, and a partial push reads a value between 0
    /// and -1. The same stick moves the model in Gamepad_Preset1 and rotates it in Gamepad_Preset2.
    /// </summary>
    private readonly InputAction m_ThemeController_Preset_GamePadController2;

    /// <summary>
    /// Builds the asset and fills every map and action field in one pass. FindActionMap and
    /// FindAction with throwIfNotFound set to true raise an exception instead of returning null. A
    /// name missing from the JSON therefore stops construction rather than leaving a null field
    /// behind. The actions created here start disabled, so nothing fires until the asset or a map
    /// is enabled.
    /// </summary>
    public @PlayerInput()
    {
        // Parses the embedded JSON into a new asset for each wrapper. Two PlayerInput instances
        // therefore own separate maps, actions, enable states and binding overrides, and enabling
        // one does not enable the other.
        asset = InputActionAsset.FromJson(@"{
  ""name"": ""PlayerInput"",
  ""maps"": [
    {
      ""name"": ""Keyboard_Preset1"",
      ""actions"": [
        {""name"": ""MoveModel"", ""type"": ""Value"", ""expectedControlType"": ""Vector3""},
        {""name"": ""RotateModel"", ""type"": ""Value"", ""expectedControlType"": ""Vector3""},
        {""name"": ""ZoomIn"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""ZoomOut"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""NavigateLeft"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateRight"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateUp"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateDown"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Options"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Back"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""AnimationToggle"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DemoSettings"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""GlobalMenu"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Password"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeBackKeyboard"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeSelect"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Debug"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""OperationGuide"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""RealScale"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""TrueScale"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Select"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DoubleTapSelect"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PrevModel"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NextModel"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PagePrev"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PageNext"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PageScroll"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""DioramaModelsSelectPrev"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectNext"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectVDParent"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectVDChild"", ""type"": ""Button"", ""expectedControlType"": ""Button""}
      ],
      ""bindings"": [
        {""name"": ""3DVector"", ""path"": ""3DVector"", ""action"": ""MoveModel"", ""isComposite"": true},
        {""name"": ""up"", ""path"": ""<Keyboard>/w"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""down"", ""path"": ""<Keyboard>/s"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""left"", ""path"": ""<Keyboard>/a"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""right"", ""path"": ""<Keyboard>/d"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""forward"", ""path"": ""<Keyboard>/e"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""backward"", ""path"": ""<Keyboard>/q"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""3DVector"", ""path"": ""3DVector"", ""action"": ""RotateModel"", ""isComposite"": true},
        {""name"": ""up"", ""path"": ""<Keyboard>/i"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""down"", ""path"": ""<Keyboard>/k"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""left"", ""path"": ""<Keyboard>/j"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""right"", ""path"": ""<Keyboard>/l"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""forward"", ""path"": ""<Keyboard>/o"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""backward"", ""path"": ""<Keyboard>/u"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""path"": ""<Keyboard>/equals"", ""action"": ""ZoomIn""},
        {""path"": ""<Keyboard>/minus"", ""action"": ""ZoomOut""},
        {""path"": ""<Keyboard>/leftArrow"", ""action"": ""NavigateLeft""},
        {""path"": ""<Keyboard>/rightArrow"", ""action"": ""NavigateRight""},
        {""path"": ""<Keyboard>/upArrow"", ""action"": ""NavigateUp""},
        {""path"": ""<Keyboard>/downArrow"", ""action"": ""NavigateDown""},
        {""path"": ""<Keyboard>/tab"", ""action"": ""Options""},
        {""path"": ""<Keyboard>/escape"", ""action"": ""Back""},
        {""path"": ""<Keyboard>/space"", ""action"": ""AnimationToggle""},
        {""path"": ""<Keyboard>/f2"", ""action"": ""DemoSettings""},
        {""path"": ""<Keyboard>/f1"", ""action"": ""GlobalMenu""},
        {""path"": ""<Keyboard>/f3"", ""action"": ""Password""},
        {""path"": ""<Keyboard>/backspace"", ""action"": ""PasscodeBackKeyboard""},
        {""path"": ""<Keyboard>/enter"", ""action"": ""PasscodeSelect""},
        {""path"": ""<Keyboard>/f7"", ""action"": ""Debug""},
        {""path"": ""<Keyboard>/h"", ""action"": ""OperationGuide""},
        {""path"": ""<Keyboard>/r"", ""action"": ""RealScale""},
        {""path"": ""<Keyboard>/t"", ""action"": ""TrueScale""},
        {""path"": ""<Keyboard>/enter"", ""action"": ""Select""},
        {""path"": ""<Keyboard>/enter"", ""action"": ""DoubleTapSelect"", ""interactions"": ""MultiTap""},
        {""path"": ""<Keyboard>/comma"", ""action"": ""PrevModel""},
        {""path"": ""<Keyboard>/period"", ""action"": ""NextModel""},
        {""path"": ""<Keyboard>/pageUp"", ""action"": ""PagePrev""},
        {""path"": ""<Keyboard>/pageDown"", ""action"": ""PageNext""},
        {""name"": ""1DAxis"", ""path"": ""1DAxis"", ""action"": ""PageScroll"", ""isComposite"": true},
        {""name"": ""negative"", ""path"": ""<Keyboard>/end"", ""action"": ""PageScroll"", ""isPartOfComposite"": true},
        {""name"": ""positive"", ""path"": ""<Keyboard>/home"", ""action"": ""PageScroll"", ""isPartOfComposite"": true},
        {""path"": ""<Keyboard>/leftBracket"", ""action"": ""DioramaModelsSelectPrev""},
        {""path"": ""<Keyboard>/rightBracket"", ""action"": ""DioramaModelsSelectNext""},
        {""path"": ""<Keyboard>/v"", ""action"": ""DioramaModelsSelectVDParent""},
        {""path"": ""<Keyboard>/c"", ""action"": ""DioramaModelsSelectVDChild""}
      ]
    },
    {
      ""name"": ""Keyboard_Preset2"",
      ""actions"": [
        {""name"": ""MoveModel"", ""type"": ""Value"", ""expectedControlType"": ""Vector3""},
        {""name"": ""RotateModel"", ""type"": ""Value"", ""expectedControlType"": ""Vector3""},
        {""name"": ""ZoomIn"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""ZoomOut"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""NavigateLeft"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateRight"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateUp"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateDown"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Options"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Back"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""AnimationToggle"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DemoSettings"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""GlobalMenu"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Password"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeBackKeyboard"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeSelect"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Debug"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""OperationGuide"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""RealScale"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""TrueScale"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Select"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DoubleTapSelect"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PrevModel"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NextModel"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PagePrev"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PageNext"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PageScroll"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""DioramaModelsSelectPrev"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectNext"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectVDParent"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectVDChild"", ""type"": ""Button"", ""expectedControlType"": ""Button""}
      ],
      ""bindings"": [
        {""name"": ""3DVector"", ""path"": ""3DVector"", ""action"": ""MoveModel"", ""isComposite"": true},
        {""name"": ""up"", ""path"": ""<Keyboard>/i"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""down"", ""path"": ""<Keyboard>/k"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""left"", ""path"": ""<Keyboard>/j"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""right"", ""path"": ""<Keyboard>/l"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""forward"", ""path"": ""<Keyboard>/o"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""backward"", ""path"": ""<Keyboard>/u"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""3DVector"", ""path"": ""3DVector"", ""action"": ""RotateModel"", ""isComposite"": true},
        {""name"": ""up"", ""path"": ""<Keyboard>/w"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""down"", ""path"": ""<Keyboard>/s"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""left"", ""path"": ""<Keyboard>/a"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""right"", ""path"": ""<Keyboard>/d"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""forward"", ""path"": ""<Keyboard>/e"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""backward"", ""path"": ""<Keyboard>/q"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""path"": ""<Keyboard>/equals"", ""action"": ""ZoomIn""},
        {""path"": ""<Keyboard>/minus"", ""action"": ""ZoomOut""},
        {""path"": ""<Keyboard>/leftArrow"", ""action"": ""NavigateLeft""},
        {""path"": ""<Keyboard>/rightArrow"", ""action"": ""NavigateRight""},
        {""path"": ""<Keyboard>/upArrow"", ""action"": ""NavigateUp""},
        {""path"": ""<Keyboard>/downArrow"", ""action"": ""NavigateDown""},
        {""path"": ""<Keyboard>/tab"", ""action"": ""Options""},
        {""path"": ""<Keyboard>/escape"", ""action"": ""Back""},
        {""path"": ""<Keyboard>/space"", ""action"": ""AnimationToggle""},
        {""path"": ""<Keyboard>/f2"", ""action"": ""DemoSettings""},
        {""path"": ""<Keyboard>/f1"", ""action"": ""GlobalMenu""},
        {""path"": ""<Keyboard>/f3"", ""action"": ""Password""},
        {""path"": ""<Keyboard>/backspace"", ""action"": ""PasscodeBackKeyboard""},
        {""path"": ""<Keyboard>/enter"", ""action"": ""PasscodeSelect""},
        {""path"": ""<Keyboard>/f7"", ""action"": ""Debug""},
        {""path"": ""<Keyboard>/h"", ""action"": ""OperationGuide""},
        {""path"": ""<Keyboard>/r"", ""action"": ""RealScale""},
        {""path"": ""<Keyboard>/t"", ""action"": ""TrueScale""},
        {""path"": ""<Keyboard>/enter"", ""action"": ""Select""},
        {""path"": ""<Keyboard>/enter"", ""action"": ""DoubleTapSelect"", ""interactions"": ""MultiTap""},
        {""path"": ""<Keyboard>/comma"", ""action"": ""PrevModel""},
        {""path"": ""<Keyboard>/period"", ""action"": ""NextModel""},
        {""path"": ""<Keyboard>/pageUp"", ""action"": ""PagePrev""},
        {""path"": ""<Keyboard>/pageDown"", ""action"": ""PageNext""},
        {""name"": ""1DAxis"", ""path"": ""1DAxis"", ""action"": ""PageScroll"", ""isComposite"": true},
        {""name"": ""negative"", ""path"": ""<Keyboard>/end"", ""action"": ""PageScroll"", ""isPartOfComposite"": true},
        {""name"": ""positive"", ""path"": ""<Keyboard>/home"", ""action"": ""PageScroll"", ""isPartOfComposite"": true},
        {""path"": ""<Keyboard>/leftBracket"", ""action"": ""DioramaModelsSelectPrev""},
        {""path"": ""<Keyboard>/rightBracket"", ""action"": ""DioramaModelsSelectNext""},
        {""path"": ""<Keyboard>/v"", ""action"": ""DioramaModelsSelectVDParent""},
        {""path"": ""<Keyboard>/c"", ""action"": ""DioramaModelsSelectVDChild""}
      ]
    },
    {
      ""name"": ""Keyboard_Preset3"",
      ""actions"": [
        {""name"": ""MoveModel"", ""type"": ""Value"", ""expectedControlType"": ""Vector3""},
        {""name"": ""RotateModel"", ""type"": ""Value"", ""expectedControlType"": ""Vector3""},
        {""name"": ""ZoomIn"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""ZoomOut"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""NavigateLeft"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateRight"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateUp"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateDown"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Options"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Back"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""AnimationToggle"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DemoSettings"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""GlobalMenu"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Password"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeBackKeyboard"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeSelect"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Debug"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""OperationGuide"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""RealScale"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""TrueScale"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Select"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DoubleTapSelect"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PrevModel"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NextModel"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PagePrev"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PageNext"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PageScroll"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""DioramaModelsSelectPrev"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectNext"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectVDParent"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectVDChild"", ""type"": ""Button"", ""expectedControlType"": ""Button""}
      ],
      ""bindings"": [
        {""name"": ""3DVector"", ""path"": ""3DVector"", ""action"": ""MoveModel"", ""isComposite"": true},
        {""name"": ""up"", ""path"": ""<Keyboard>/numpad8"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""down"", ""path"": ""<Keyboard>/numpad2"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""left"", ""path"": ""<Keyboard>/numpad4"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""right"", ""path"": ""<Keyboard>/numpad6"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""forward"", ""path"": ""<Keyboard>/numpad9"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""backward"", ""path"": ""<Keyboard>/numpad7"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""3DVector"", ""path"": ""3DVector"", ""action"": ""RotateModel"", ""isComposite"": true},
        {""name"": ""up"", ""path"": ""<Keyboard>/w"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""down"", ""path"": ""<Keyboard>/s"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""left"", ""path"": ""<Keyboard>/a"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""right"", ""path"": ""<Keyboard>/d"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""forward"", ""path"": ""<Keyboard>/e"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""backward"", ""path"": ""<Keyboard>/q"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""path"": ""<Keyboard>/equals"", ""action"": ""ZoomIn""},
        {""path"": ""<Keyboard>/minus"", ""action"": ""ZoomOut""},
        {""path"": ""<Keyboard>/leftArrow"", ""action"": ""NavigateLeft""},
        {""path"": ""<Keyboard>/rightArrow"", ""action"": ""NavigateRight""},
        {""path"": ""<Keyboard>/upArrow"", ""action"": ""NavigateUp""},
        {""path"": ""<Keyboard>/downArrow"", ""action"": ""NavigateDown""},
        {""path"": ""<Keyboard>/tab"", ""action"": ""Options""},
        {""path"": ""<Keyboard>/escape"", ""action"": ""Back""},
        {""path"": ""<Keyboard>/space"", ""action"": ""AnimationToggle""},
        {""path"": ""<Keyboard>/f2"", ""action"": ""DemoSettings""},
        {""path"": ""<Keyboard>/f1"", ""action"": ""GlobalMenu""},
        {""path"": ""<Keyboard>/f3"", ""action"": ""Password""},
        {""path"": ""<Keyboard>/backspace"", ""action"": ""PasscodeBackKeyboard""},
        {""path"": ""<Keyboard>/enter"", ""action"": ""PasscodeSelect""},
        {""path"": ""<Keyboard>/f7"", ""action"": ""Debug""},
        {""path"": ""<Keyboard>/h"", ""action"": ""OperationGuide""},
        {""path"": ""<Keyboard>/r"", ""action"": ""RealScale""},
        {""path"": ""<Keyboard>/t"", ""action"": ""TrueScale""},
        {""path"": ""<Keyboard>/enter"", ""action"": ""Select""},
        {""path"": ""<Keyboard>/enter"", ""action"": ""DoubleTapSelect"", ""interactions"": ""MultiTap""},
        {""path"": ""<Keyboard>/comma"", ""action"": ""PrevModel""},
        {""path"": ""<Keyboard>/period"", ""action"": ""NextModel""},
        {""path"": ""<Keyboard>/pageUp"", ""action"": ""PagePrev""},
        {""path"": ""<Keyboard>/pageDown"", ""action"": ""PageNext""},
        {""name"": ""1DAxis"", ""path"": ""1DAxis"", ""action"": ""PageScroll"", ""isComposite"": true},
        {""name"": ""negative"", ""path"": ""<Keyboard>/end"", ""action"": ""PageScroll"", ""isPartOfComposite"": true},
        {""name"": ""positive"", ""path"": ""<Keyboard>/home"", ""action"": ""PageScroll"", ""isPartOfComposite"": true},
        {""path"": ""<Keyboard>/leftBracket"", ""action"": ""DioramaModelsSelectPrev""},
        {""path"": ""<Keyboard>/rightBracket"", ""action"": ""DioramaModelsSelectNext""},
        {""path"": ""<Keyboard>/v"", ""action"": ""DioramaModelsSelectVDParent""},
        {""path"": ""<Keyboard>/c"", ""action"": ""DioramaModelsSelectVDChild""}
      ]
    },
    {
      ""name"": ""Keyboard_Preset4"",
      ""actions"": [
        {""name"": ""MoveModel"", ""type"": ""Value"", ""expectedControlType"": ""Vector3""},
        {""name"": ""RotateModel"", ""type"": ""Value"", ""expectedControlType"": ""Vector3""},
        {""name"": ""ZoomIn"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""ZoomOut"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""NavigateLeft"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateRight"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateUp"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateDown"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Options"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Back"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""AnimationToggle"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DemoSettings"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""GlobalMenu"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Password"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeBackKeyboard"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeSelect"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Debug"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""OperationGuide"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""RealScale"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""TrueScale"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Select"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DoubleTapSelect"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PrevModel"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NextModel"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PagePrev"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PageNext"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PageScroll"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""DioramaModelsSelectPrev"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectNext"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectVDParent"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectVDChild"", ""type"": ""Button"", ""expectedControlType"": ""Button""}
      ],
      ""bindings"": [
        {""name"": ""3DVector"", ""path"": ""3DVector"", ""action"": ""MoveModel"", ""isComposite"": true},
        {""name"": ""up"", ""path"": ""<Keyboard>/w"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""down"", ""path"": ""<Keyboard>/s"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""left"", ""path"": ""<Keyboard>/a"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""right"", ""path"": ""<Keyboard>/d"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""forward"", ""path"": ""<Keyboard>/e"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""backward"", ""path"": ""<Keyboard>/q"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""3DVector"", ""path"": ""3DVector"", ""action"": ""RotateModel"", ""isComposite"": true},
        {""name"": ""up"", ""path"": ""<Keyboard>/numpad8"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""down"", ""path"": ""<Keyboard>/numpad2"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""left"", ""path"": ""<Keyboard>/numpad4"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""right"", ""path"": ""<Keyboard>/numpad6"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""forward"", ""path"": ""<Keyboard>/numpad9"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""backward"", ""path"": ""<Keyboard>/numpad7"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""path"": ""<Keyboard>/equals"", ""action"": ""ZoomIn""},
        {""path"": ""<Keyboard>/minus"", ""action"": ""ZoomOut""},
        {""path"": ""<Keyboard>/leftArrow"", ""action"": ""NavigateLeft""},
        {""path"": ""<Keyboard>/rightArrow"", ""action"": ""NavigateRight""},
        {""path"": ""<Keyboard>/upArrow"", ""action"": ""NavigateUp""},
        {""path"": ""<Keyboard>/downArrow"", ""action"": ""NavigateDown""},
        {""path"": ""<Keyboard>/tab"", ""action"": ""Options""},
        {""path"": ""<Keyboard>/escape"", ""action"": ""Back""},
        {""path"": ""<Keyboard>/space"", ""action"": ""AnimationToggle""},
        {""path"": ""<Keyboard>/f2"", ""action"": ""DemoSettings""},
        {""path"": ""<Keyboard>/f1"", ""action"": ""GlobalMenu""},
        {""path"": ""<Keyboard>/f3"", ""action"": ""Password""},
        {""path"": ""<Keyboard>/backspace"", ""action"": ""PasscodeBackKeyboard""},
        {""path"": ""<Keyboard>/enter"", ""action"": ""PasscodeSelect""},
        {""path"": ""<Keyboard>/f7"", ""action"": ""Debug""},
        {""path"": ""<Keyboard>/h"", ""action"": ""OperationGuide""},
        {""path"": ""<Keyboard>/r"", ""action"": ""RealScale""},
        {""path"": ""<Keyboard>/t"", ""action"": ""TrueScale""},
        {""path"": ""<Keyboard>/enter"", ""action"": ""Select""},
        {""path"": ""<Keyboard>/enter"", ""action"": ""DoubleTapSelect"", ""interactions"": ""MultiTap""},
        {""path"": ""<Keyboard>/comma"", ""action"": ""PrevModel""},
        {""path"": ""<Keyboard>/period"", ""action"": ""NextModel""},
        {""path"": ""<Keyboard>/pageUp"", ""action"": ""PagePrev""},
        {""path"": ""<Keyboard>/pageDown"", ""action"": ""PageNext""},
        {""name"": ""1DAxis"", ""path"": ""1DAxis"", ""action"": ""PageScroll"", ""isComposite"": true},
        {""name"": ""negative"", ""path"": ""<Keyboard>/end"", ""action"": ""PageScroll"", ""isPartOfComposite"": true},
        {""name"": ""positive"", ""path"": ""<Keyboard>/home"", ""action"": ""PageScroll"", ""isPartOfComposite"": true},
        {""path"": ""<Keyboard>/leftBracket"", ""action"": ""DioramaModelsSelectPrev""},
        {""path"": ""<Keyboard>/rightBracket"", ""action"": ""DioramaModelsSelectNext""},
        {""path"": ""<Keyboard>/v"", ""action"": ""DioramaModelsSelectVDParent""},
        {""path"": ""<Keyboard>/c"", ""action"": ""DioramaModelsSelectVDChild""}
      ]
    },
    {
      ""name"": ""Gamepad_Preset1"",
      ""actions"": [
        {""name"": ""MoveModel"", ""type"": ""Value"", ""expectedControlType"": ""Vector3""},
        {""name"": ""RotateModel"", ""type"": ""Value"", ""expectedControlType"": ""Vector3""},
        {""name"": ""ZoomIn"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""ZoomOut"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""NavigateLeft"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateRight"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateUp"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateDown"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Options"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Back"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""AnimationToggle"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DemoSettings"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""GlobalMenu"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Password"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeBackGamepad"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeSelect"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput1"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput2"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput3"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput4"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput5"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput6"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput7"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput8"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput9"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput0"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Debug"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""OperationGuide"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""RealScale"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""TrueScale"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Select"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DoubleTapSelect"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PrevModel"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NextModel"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PagePrev"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PageNext"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PageScroll"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""DioramaModelsSelectPrev"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectNext"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectVDParent"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectVDChild"", ""type"": ""Button"", ""expectedControlType"": ""Button""}
      ],
      ""bindings"": [
        {""name"": ""3DVector"", ""path"": ""3DVector"", ""action"": ""MoveModel"", ""isComposite"": true},
        {""name"": ""up"", ""path"": ""<Gamepad>/leftStick/up"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""down"", ""path"": ""<Gamepad>/leftStick/down"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""left"", ""path"": ""<Gamepad>/leftStick/left"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""right"", ""path"": ""<Gamepad>/leftStick/right"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""forward"", ""path"": ""<Gamepad>/leftShoulder"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""backward"", ""path"": ""<Gamepad>/rightShoulder"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""3DVector"", ""path"": ""3DVector"", ""action"": ""RotateModel"", ""isComposite"": true},
        {""name"": ""up"", ""path"": ""<Gamepad>/rightStick/up"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""down"", ""path"": ""<Gamepad>/rightStick/down"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""left"", ""path"": ""<Gamepad>/rightStick/left"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""right"", ""path"": ""<Gamepad>/rightStick/right"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""forward"", ""path"": ""<Gamepad>/leftStickPress"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""backward"", ""path"": ""<Gamepad>/rightStickPress"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""path"": ""<Gamepad>/rightTrigger"", ""action"": ""ZoomIn""},
        {""path"": ""<Gamepad>/leftTrigger"", ""action"": ""ZoomOut""},
        {""path"": ""<Gamepad>/dpad/left"", ""action"": ""NavigateLeft""},
        {""path"": ""<Gamepad>/dpad/right"", ""action"": ""NavigateRight""},
        {""path"": ""<Gamepad>/dpad/up"", ""action"": ""NavigateUp""},
        {""path"": ""<Gamepad>/dpad/down"", ""action"": ""NavigateDown""},
        {""path"": ""<Gamepad>/buttonNorth"", ""action"": ""Options""},
        {""path"": ""<Gamepad>/buttonEast"", ""action"": ""Back""},
        {""path"": ""<Gamepad>/buttonWest"", ""action"": ""AnimationToggle""},
        {""path"": ""<Gamepad>/select"", ""action"": ""DemoSettings""},
        {""path"": ""<Gamepad>/start"", ""action"": ""GlobalMenu""},
        {""path"": ""<Gamepad>/select"", ""action"": ""Password""},
        {""path"": ""<Gamepad>/buttonEast"", ""action"": ""PasscodeBackGamepad""},
        {""path"": ""<Gamepad>/start"", ""action"": ""PasscodeSelect""},
        {""path"": ""<Gamepad>/dpad/up"", ""action"": ""PasscodeInput1""},
        {""path"": ""<Gamepad>/dpad/right"", ""action"": ""PasscodeInput2""},
        {""path"": ""<Gamepad>/dpad/down"", ""action"": ""PasscodeInput3""},
        {""path"": ""<Gamepad>/dpad/left"", ""action"": ""PasscodeInput4""},
        {""path"": ""<Gamepad>/buttonNorth"", ""action"": ""PasscodeInput5""},
        {""path"": ""<Gamepad>/buttonWest"", ""action"": ""PasscodeInput6""},
        {""path"": ""<Gamepad>/leftShoulder"", ""action"": ""PasscodeInput7""},
        {""path"": ""<Gamepad>/rightShoulder"", ""action"": ""PasscodeInput8""},
        {""path"": ""<Gamepad>/leftStickPress"", ""action"": ""PasscodeInput9""},
        {""path"": ""<Gamepad>/rightStickPress"", ""action"": ""PasscodeInput0""},
        {""path"": ""<Gamepad>/rightStickPress"", ""action"": ""Debug""},
        {""path"": ""<Gamepad>/leftStickPress"", ""action"": ""OperationGuide""},
        {""path"": ""<Gamepad>/buttonWest"", ""action"": ""RealScale""},
        {""path"": ""<Gamepad>/buttonNorth"", ""action"": ""TrueScale""},
        {""path"": ""<Gamepad>/buttonSouth"", ""action"": ""Select""},
        {""path"": ""<Gamepad>/buttonSouth"", ""action"": ""DoubleTapSelect"", ""interactions"": ""MultiTap""},
        {""path"": ""<Gamepad>/leftShoulder"", ""action"": ""PrevModel""},
        {""path"": ""<Gamepad>/rightShoulder"", ""action"": ""NextModel""},
        {""path"": ""<Gamepad>/leftShoulder"", ""action"": ""PagePrev""},
        {""path"": ""<Gamepad>/rightShoulder"", ""action"": ""PageNext""},
        {""name"": ""1DAxis"", ""path"": ""1DAxis"", ""action"": ""PageScroll"", ""isComposite"": true},
        {""name"": ""negative"", ""path"": ""<Gamepad>/rightStick/down"", ""action"": ""PageScroll"", ""isPartOfComposite"": true},
        {""name"": ""positive"", ""path"": ""<Gamepad>/rightStick/up"", ""action"": ""PageScroll"", ""isPartOfComposite"": true},
        {""path"": ""<Gamepad>/dpad/left"", ""action"": ""DioramaModelsSelectPrev""},
        {""path"": ""<Gamepad>/dpad/right"", ""action"": ""DioramaModelsSelectNext""},
        {""path"": ""<Gamepad>/dpad/up"", ""action"": ""DioramaModelsSelectVDParent""},
        {""path"": ""<Gamepad>/dpad/down"", ""action"": ""DioramaModelsSelectVDChild""}
      ]
    },
    {
      ""name"": ""Gamepad_Preset2"",
      ""actions"": [
        {""name"": ""MoveModel"", ""type"": ""Value"", ""expectedControlType"": ""Vector3""},
        {""name"": ""RotateModel"", ""type"": ""Value"", ""expectedControlType"": ""Vector3""},
        {""name"": ""ZoomIn"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""ZoomOut"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""NavigateLeft"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateRight"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateUp"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NavigateDown"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Options"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Back"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""AnimationToggle"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DemoSettings"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""GlobalMenu"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Password"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeBackGamepad"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeSelect"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput1"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput2"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput3"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput4"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput5"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput6"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput7"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput8"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput9"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PasscodeInput0"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Debug"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""OperationGuide"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""RealScale"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""TrueScale"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""Select"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DoubleTapSelect"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PrevModel"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""NextModel"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PagePrev"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PageNext"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""PageScroll"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""DioramaModelsSelectPrev"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectNext"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectVDParent"", ""type"": ""Button"", ""expectedControlType"": ""Button""},
        {""name"": ""DioramaModelsSelectVDChild"", ""type"": ""Button"", ""expectedControlType"": ""Button""}
      ],
      ""bindings"": [
        {""name"": ""3DVector"", ""path"": ""3DVector"", ""action"": ""MoveModel"", ""isComposite"": true},
        {""name"": ""up"", ""path"": ""<Gamepad>/rightStick/up"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""down"", ""path"": ""<Gamepad>/rightStick/down"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""left"", ""path"": ""<Gamepad>/rightStick/left"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""right"", ""path"": ""<Gamepad>/rightStick/right"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""forward"", ""path"": ""<Gamepad>/leftShoulder"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""backward"", ""path"": ""<Gamepad>/rightShoulder"", ""action"": ""MoveModel"", ""isPartOfComposite"": true},
        {""name"": ""3DVector"", ""path"": ""3DVector"", ""action"": ""RotateModel"", ""isComposite"": true},
        {""name"": ""up"", ""path"": ""<Gamepad>/leftStick/up"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""down"", ""path"": ""<Gamepad>/leftStick/down"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""left"", ""path"": ""<Gamepad>/leftStick/left"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""right"", ""path"": ""<Gamepad>/leftStick/right"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""forward"", ""path"": ""<Gamepad>/leftStickPress"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""name"": ""backward"", ""path"": ""<Gamepad>/rightStickPress"", ""action"": ""RotateModel"", ""isPartOfComposite"": true},
        {""path"": ""<Gamepad>/rightTrigger"", ""action"": ""ZoomIn""},
        {""path"": ""<Gamepad>/leftTrigger"", ""action"": ""ZoomOut""},
        {""path"": ""<Gamepad>/dpad/left"", ""action"": ""NavigateLeft""},
        {""path"": ""<Gamepad>/dpad/right"", ""action"": ""NavigateRight""},
        {""path"": ""<Gamepad>/dpad/up"", ""action"": ""NavigateUp""},
        {""path"": ""<Gamepad>/dpad/down"", ""action"": ""NavigateDown""},
        {""path"": ""<Gamepad>/buttonNorth"", ""action"": ""Options""},
        {""path"": ""<Gamepad>/buttonEast"", ""action"": ""Back""},
        {""path"": ""<Gamepad>/buttonWest"", ""action"": ""AnimationToggle""},
        {""path"": ""<Gamepad>/select"", ""action"": ""DemoSettings""},
        {""path"": ""<Gamepad>/start"", ""action"": ""GlobalMenu""},
        {""path"": ""<Gamepad>/select"", ""action"": ""Password""},
        {""path"": ""<Gamepad>/buttonEast"", ""action"": ""PasscodeBackGamepad""},
        {""path"": ""<Gamepad>/start"", ""action"": ""PasscodeSelect""},
        {""path"": ""<Gamepad>/dpad/up"", ""action"": ""PasscodeInput1""},
        {""path"": ""<Gamepad>/dpad/right"", ""action"": ""PasscodeInput2""},
        {""path"": ""<Gamepad>/dpad/down"", ""action"": ""PasscodeInput3""},
        {""path"": ""<Gamepad>/dpad/left"", ""action"": ""PasscodeInput4""},
        {""path"": ""<Gamepad>/buttonNorth"", ""action"": ""PasscodeInput5""},
        {""path"": ""<Gamepad>/buttonWest"", ""action"": ""PasscodeInput6""},
        {""path"": ""<Gamepad>/leftShoulder"", ""action"": ""PasscodeInput7""},
        {""path"": ""<Gamepad>/rightShoulder"", ""action"": ""PasscodeInput8""},
        {""path"": ""<Gamepad>/leftStickPress"", ""action"": ""PasscodeInput9""},
        {""path"": ""<Gamepad>/rightStickPress"", ""action"": ""PasscodeInput0""},
        {""path"": ""<Gamepad>/rightStickPress"", ""action"": ""Debug""},
        {""path"": ""<Gamepad>/leftStickPress"", ""action"": ""OperationGuide""},
        {""path"": ""<Gamepad>/buttonWest"", ""action"": ""RealScale""},
        {""path"": ""<Gamepad>/buttonNorth"", ""action"": ""TrueScale""},
        {""path"": ""<Gamepad>/buttonSouth"", ""action"": ""Select""},
        {""path"": ""<Gamepad>/buttonSouth"", ""action"": ""DoubleTapSelect"", ""interactions"": ""MultiTap""},
        {""path"": ""<Gamepad>/leftShoulder"", ""action"": ""PrevModel""},
        {""path"": ""<Gamepad>/rightShoulder"", ""action"": ""NextModel""},
        {""path"": ""<Gamepad>/leftShoulder"", ""action"": ""PagePrev""},
        {""path"": ""<Gamepad>/rightShoulder"", ""action"": ""PageNext""},
        {""name"": ""1DAxis"", ""path"": ""1DAxis"", ""action"": ""PageScroll"", ""isComposite"": true},
        {""name"": ""negative"", ""path"": ""<Gamepad>/rightStick/down"", ""action"": ""PageScroll"", ""isPartOfComposite"": true},
        {""name"": ""positive"", ""path"": ""<Gamepad>/rightStick/up"", ""action"": ""PageScroll"", ""isPartOfComposite"": true},
        {""path"": ""<Gamepad>/dpad/left"", ""action"": ""DioramaModelsSelectPrev""},
        {""path"": ""<Gamepad>/dpad/right"", ""action"": ""DioramaModelsSelectNext""},
        {""path"": ""<Gamepad>/dpad/up"", ""action"": ""DioramaModelsSelectVDParent""},
        {""path"": ""<Gamepad>/dpad/down"", ""action"": ""DioramaModelsSelectVDChild""}
      ]
    },
    {
      ""name"": ""ThemeController_Preset"",
      ""actions"": [
        {""name"": ""KeyController1"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""KeyController2"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""KeyController3"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""KeyController4"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""GamePadController1"", ""type"": ""Value"", ""expectedControlType"": ""Axis""},
        {""name"": ""GamePadController2"", ""type"": ""Value"", ""expectedControlType"": ""Axis""}
      ],
      ""bindings"": [
        {""name"": ""1DAxis"", ""path"": ""1DAxis"", ""action"": ""KeyController1"", ""isComposite"": true},
        {""name"": ""negative"", ""path"": ""<Keyboard>/leftArrow"", ""action"": ""KeyController1"", ""isPartOfComposite"": true},
        {""name"": ""positive"", ""path"": ""<Keyboard>/rightArrow"", ""action"": ""KeyController1"", ""isPartOfComposite"": true},
        {""name"": ""1DAxis"", ""path"": ""1DAxis"", ""action"": ""KeyController2"", ""isComposite"": true},
        {""name"": ""negative"", ""path"": ""<Keyboard>/a"", ""action"": ""KeyController2"", ""isPartOfComposite"": true},
        {""name"": ""positive"", ""path"": ""<Keyboard>/d"", ""action"": ""KeyController2"", ""isPartOfComposite"": true},
        {""name"": ""1DAxis"", ""path"": ""1DAxis"", ""action"": ""KeyController3"", ""isComposite"": true},
        {""name"": ""negative"", ""path"": ""<Keyboard>/j"", ""action"": ""KeyController3"", ""isPartOfComposite"": true},
        {""name"": ""positive"", ""path"": ""<Keyboard>/l"", ""action"": ""KeyController3"", ""isPartOfComposite"": true},
        {""name"": ""1DAxis"", ""path"": ""1DAxis"", ""action"": ""KeyController4"", ""isComposite"": true},
        {""name"": ""negative"", ""path"": ""<Keyboard>/numpad4"", ""action"": ""KeyController4"", ""isPartOfComposite"": true},
        {""name"": ""positive"", ""path"": ""<Keyboard>/numpad6"", ""action"": ""KeyController4"", ""isPartOfComposite"": true},
        {""name"": ""1DAxis"", ""path"": ""1DAxis"", ""action"": ""GamePadController1"", ""isComposite"": true},
        {""name"": ""negative"", ""path"": ""<Gamepad>/dpad/left"", ""action"": ""GamePadController1"", ""isPartOfComposite"": true},
        {""name"": ""positive"", ""path"": ""<Gamepad>/dpad/right"", ""action"": ""GamePadController1"", ""isPartOfComposite"": true},
        {""name"": ""1DAxis"", ""path"": ""1DAxis"", ""action"": ""GamePadController2"", ""isComposite"": true},
        {""name"": ""negative"", ""path"": ""<Gamepad>/leftStick/left"", ""action"": ""GamePadController2"", ""isPartOfComposite"": true},
        {""name"": ""positive"", ""path"": ""<Gamepad>/leftStick/right"", ""action"": ""GamePadController2"", ""isPartOfComposite"": true}
      ]
    }
  ],
  ""controlSchemes"": []
}");
        // Keyboard_Preset1
        m_Keyboard_Preset1 = asset.FindActionMap("Keyboard_Preset1", throwIfNotFound: true);
        // Each action lookup runs on the map resolved just before it, so a map must be found
        // before its actions. The same name, such as MoveModel, resolves to a different action
        // object in each preset map.
        m_Keyboard_Preset1_MoveModel = m_Keyboard_Preset1.FindAction("MoveModel", throwIfNotFound: true);
        m_Keyboard_Preset1_RotateModel = m_Keyboard_Preset1.FindAction("RotateModel", throwIfNotFound: true);
        m_Keyboard_Preset1_ZoomIn = m_Keyboard_Preset1.FindAction("ZoomIn", throwIfNotFound: true);
        m_Keyboard_Preset1_ZoomOut = m_Keyboard_Preset1.FindAction("ZoomOut", throwIfNotFound: true);
        m_Keyboard_Preset1_NavigateLeft = m_Keyboard_Preset1.FindAction("NavigateLeft", throwIfNotFound: true);
        m_Keyboard_Preset1_NavigateRight = m_Keyboard_Preset1.FindAction("NavigateRight", throwIfNotFound: true);
        m_Keyboard_Preset1_NavigateUp = m_Keyboard_Preset1.FindAction("NavigateUp", throwIfNotFound: true);
        m_Keyboard_Preset1_NavigateDown = m_Keyboard_Preset1.FindAction("NavigateDown", throwIfNotFound: true);
        m_Keyboard_Preset1_Options = m_Keyboard_Preset1.FindAction("Options", throwIfNotFound: true);
        m_Keyboard_Preset1_Back = m_Keyboard_Preset1.FindAction("Back", throwIfNotFound: true);
        m_Keyboard_Preset1_AnimationToggle = m_Keyboard_Preset1.FindAction("AnimationToggle", throwIfNotFound: true);
        m_Keyboard_Preset1_DemoSettings = m_Keyboard_Preset1.FindAction("DemoSettings", throwIfNotFound: true);
        m_Keyboard_Preset1_GlobalMenu = m_Keyboard_Preset1.FindAction("GlobalMenu", throwIfNotFound: true);
        m_Keyboard_Preset1_Password = m_Keyboard_Preset1.FindAction("Password", throwIfNotFound: true);
        m_Keyboard_Preset1_PasscodeBackKeyboard = m_Keyboard_Preset1.FindAction("PasscodeBackKeyboard", throwIfNotFound: true);
        m_Keyboard_Preset1_PasscodeSelect = m_Keyboard_Preset1.FindAction("PasscodeSelect", throwIfNotFound: true);
        m_Keyboard_Preset1_Debug = m_Keyboard_Preset1.FindAction("Debug", throwIfNotFound: true);
        m_Keyboard_Preset1_OperationGuide = m_Keyboard_Preset1.FindAction("OperationGuide", throwIfNotFound: true);
        m_Keyboard_Preset1_RealScale = m_Keyboard_Preset1.FindAction("RealScale", throwIfNotFound: true);
        m_Keyboard_Preset1_TrueScale = m_Keyboard_Preset1.FindAction("TrueScale", throwIfNotFound: true);
        m_Keyboard_Preset1_Select = m_Keyboard_Preset1.FindAction("Select", throwIfNotFound: true);
        m_Keyboard_Preset1_DoubleTapSelect = m_Keyboard_Preset1.FindAction("DoubleTapSelect", throwIfNotFound: true);
        m_Keyboard_Preset1_PrevModel = m_Keyboard_Preset1.FindAction("PrevModel", throwIfNotFound: true);
        m_Keyboard_Preset1_NextModel = m_Keyboard_Preset1.FindAction("NextModel", throwIfNotFound: true);
        m_Keyboard_Preset1_PagePrev = m_Keyboard_Preset1.FindAction("PagePrev", throwIfNotFound: true);
        m_Keyboard_Preset1_PageNext = m_Keyboard_Preset1.FindAction("PageNext", throwIfNotFound: true);
        m_Keyboard_Preset1_PageScroll = m_Keyboard_Preset1.FindAction("PageScroll", throwIfNotFound: true);
        m_Keyboard_Preset1_DioramaModelsSelectPrev = m_Keyboard_Preset1.FindAction("DioramaModelsSelectPrev", throwIfNotFound: true);
        m_Keyboard_Preset1_DioramaModelsSelectNext = m_Keyboard_Preset1.FindAction("DioramaModelsSelectNext", throwIfNotFound: true);
        m_Keyboard_Preset1_DioramaModelsSelectVDParent = m_Keyboard_Preset1.FindAction("DioramaModelsSelectVDParent", throwIfNotFound: true);
        m_Keyboard_Preset1_DioramaModelsSelectVDChild = m_Keyboard_Preset1.FindAction("DioramaModelsSelectVDChild", throwIfNotFound: true);
        // Keyboard_Preset2
        m_Keyboard_Preset2 = asset.FindActionMap("Keyboard_Preset2", throwIfNotFound: true);
        // Names are resolved inside Keyboard_Preset2 only. These fields hold Preset2's own action
        // objects, even though the names match Preset1's.
        m_Keyboard_Preset2_MoveModel = m_Keyboard_Preset2.FindAction("MoveModel", throwIfNotFound: true);
        m_Keyboard_Preset2_RotateModel = m_Keyboard_Preset2.FindAction("RotateModel", throwIfNotFound: true);
        m_Keyboard_Preset2_ZoomIn = m_Keyboard_Preset2.FindAction("ZoomIn", throwIfNotFound: true);
        m_Keyboard_Preset2_ZoomOut = m_Keyboard_Preset2.FindAction("ZoomOut", throwIfNotFound: true);
        m_Keyboard_Preset2_NavigateLeft = m_Keyboard_Preset2.FindAction("NavigateLeft", throwIfNotFound: true);
        m_Keyboard_Preset2_NavigateRight = m_Keyboard_Preset2.FindAction("NavigateRight", throwIfNotFound: true);
        m_Keyboard_Preset2_NavigateUp = m_Keyboard_Preset2.FindAction("NavigateUp", throwIfNotFound: true);
        m_Keyboard_Preset2_NavigateDown = m_Keyboard_Preset2.FindAction("NavigateDown", throwIfNotFound: true);
        m_Keyboard_Preset2_Options = m_Keyboard_Preset2.FindAction("Options", throwIfNotFound: true);
        m_Keyboard_Preset2_Back = m_Keyboard_Preset2.FindAction("Back", throwIfNotFound: true);
        m_Keyboard_Preset2_AnimationToggle = m_Keyboard_Preset2.FindAction("AnimationToggle", throwIfNotFound: true);
        m_Keyboard_Preset2_DemoSettings = m_Keyboard_Preset2.FindAction("DemoSettings", throwIfNotFound: true);
        m_Keyboard_Preset2_GlobalMenu = m_Keyboard_Preset2.FindAction("GlobalMenu", throwIfNotFound: true);
        m_Keyboard_Preset2_Password = m_Keyboard_Preset2.FindAction("Password", throwIfNotFound: true);
        m_Keyboard_Preset2_PasscodeBackKeyboard = m_Keyboard_Preset2.FindAction("PasscodeBackKeyboard", throwIfNotFound: true);
        m_Keyboard_Preset2_PasscodeSelect = m_Keyboard_Preset2.FindAction("PasscodeSelect", throwIfNotFound: true);
        m_Keyboard_Preset2_Debug = m_Keyboard_Preset2.FindAction("Debug", throwIfNotFound: true);
        m_Keyboard_Preset2_OperationGuide = m_Keyboard_Preset2.FindAction("OperationGuide", throwIfNotFound: true);
        m_Keyboard_Preset2_RealScale = m_Keyboard_Preset2.FindAction("RealScale", throwIfNotFound: true);
        m_Keyboard_Preset2_TrueScale = m_Keyboard_Preset2.FindAction("TrueScale", throwIfNotFound: true);
        m_Keyboard_Preset2_Select = m_Keyboard_Preset2.FindAction("Select", throwIfNotFound: true);
        m_Keyboard_Preset2_DoubleTapSelect = m_Keyboard_Preset2.FindAction("DoubleTapSelect", throwIfNotFound: true);
        m_Keyboard_Preset2_PrevModel = m_Keyboard_Preset2.FindAction("PrevModel", throwIfNotFound: true);
        m_Keyboard_Preset2_NextModel = m_Keyboard_Preset2.FindAction("NextModel", throwIfNotFound: true);
        m_Keyboard_Preset2_PagePrev = m_Keyboard_Preset2.FindAction("PagePrev", throwIfNotFound: true);
        m_Keyboard_Preset2_PageNext = m_Keyboard_Preset2.FindAction("PageNext", throwIfNotFound: true);
        m_Keyboard_Preset2_PageScroll = m_Keyboard_Preset2.FindAction("PageScroll", throwIfNotFound: true);
        m_Keyboard_Preset2_DioramaModelsSelectPrev = m_Keyboard_Preset2.FindAction("DioramaModelsSelectPrev", throwIfNotFound: true);
        m_Keyboard_Preset2_DioramaModelsSelectNext = m_Keyboard_Preset2.FindAction("DioramaModelsSelectNext", throwIfNotFound: true);
        m_Keyboard_Preset2_DioramaModelsSelectVDParent = m_Keyboard_Preset2.FindAction("DioramaModelsSelectVDParent", throwIfNotFound: true);
        m_Keyboard_Preset2_DioramaModelsSelectVDChild = m_Keyboard_Preset2.FindAction("DioramaModelsSelectVDChild", throwIfNotFound: true);
        // Keyboard_Preset3
        m_Keyboard_Preset3 = asset.FindActionMap("Keyboard_Preset3", throwIfNotFound: true);
        // Preset3's MoveModel, bound to the numeric keypad.
        m_Keyboard_Preset3_MoveModel = m_Keyboard_Preset3.FindAction("MoveModel", throwIfNotFound: true);
        m_Keyboard_Preset3_RotateModel = m_Keyboard_Preset3.FindAction("RotateModel", throwIfNotFound: true);
        m_Keyboard_Preset3_ZoomIn = m_Keyboard_Preset3.FindAction("ZoomIn", throwIfNotFound: true);
        m_Keyboard_Preset3_ZoomOut = m_Keyboard_Preset3.FindAction("ZoomOut", throwIfNotFound: true);
        m_Keyboard_Preset3_NavigateLeft = m_Keyboard_Preset3.FindAction("NavigateLeft", throwIfNotFound: true);
        m_Keyboard_Preset3_NavigateRight = m_Keyboard_Preset3.FindAction("NavigateRight", throwIfNotFound: true);
        m_Keyboard_Preset3_NavigateUp = m_Keyboard_Preset3.FindAction("NavigateUp", throwIfNotFound: true);
        m_Keyboard_Preset3_NavigateDown = m_Keyboard_Preset3.FindAction("NavigateDown", throwIfNotFound: true);
        m_Keyboard_Preset3_Options = m_Keyboard_Preset3.FindAction("Options", throwIfNotFound: true);
        m_Keyboard_Preset3_Back = m_Keyboard_Preset3.FindAction("Back", throwIfNotFound: true);
        m_Keyboard_Preset3_AnimationToggle = m_Keyboard_Preset3.FindAction("AnimationToggle", throwIfNotFound: true);
        m_Keyboard_Preset3_DemoSettings = m_Keyboard_Preset3.FindAction("DemoSettings", throwIfNotFound: true);
        m_Keyboard_Preset3_GlobalMenu = m_Keyboard_Preset3.FindAction("GlobalMenu", throwIfNotFound: true);
        m_Keyboard_Preset3_Password = m_Keyboard_Preset3.FindAction("Password", throwIfNotFound: true);
        m_Keyboard_Preset3_PasscodeBackKeyboard = m_Keyboard_Preset3.FindAction("PasscodeBackKeyboard", throwIfNotFound: true);
        m_Keyboard_Preset3_PasscodeSelect = m_Keyboard_Preset3.FindAction("PasscodeSelect", throwIfNotFound: true);
        m_Keyboard_Preset3_Debug = m_Keyboard_Preset3.FindAction("Debug", throwIfNotFound: true);
        m_Keyboard_Preset3_OperationGuide = m_Keyboard_Preset3.FindAction("OperationGuide", throwIfNotFound: true);
        m_Keyboard_Preset3_RealScale = m_Keyboard_Preset3.FindAction("RealScale", throwIfNotFound: true);
        m_Keyboard_Preset3_TrueScale = m_Keyboard_Preset3.FindAction("TrueScale", throwIfNotFound: true);
        m_Keyboard_Preset3_Select = m_Keyboard_Preset3.FindAction("Select", throwIfNotFound: true);
        m_Keyboard_Preset3_DoubleTapSelect = m_Keyboard_Preset3.FindAction("DoubleTapSelect", throwIfNotFound: true);
        m_Keyboard_Preset3_PrevModel = m_Keyboard_Preset3.FindAction("PrevModel", throwIfNotFound: true);
        m_Keyboard_Preset3_NextModel = m_Keyboard_Preset3.FindAction("NextModel", throwIfNotFound: true);
        m_Keyboard_Preset3_PagePrev = m_Keyboard_Preset3.FindAction("PagePrev", throwIfNotFound: true);
        m_Keyboard_Preset3_PageNext = m_Keyboard_Preset3.FindAction("PageNext", throwIfNotFound: true);
        m_Keyboard_Preset3_PageScroll = m_Keyboard_Preset3.FindAction("PageScroll", throwIfNotFound: true);
        m_Keyboard_Preset3_DioramaModelsSelectPrev = m_Keyboard_Preset3.FindAction("DioramaModelsSelectPrev", throwIfNotFound: true);
        m_Keyboard_Preset3_DioramaModelsSelectNext = m_Keyboard_Preset3.FindAction("DioramaModelsSelectNext", throwIfNotFound: true);
        m_Keyboard_Preset3_DioramaModelsSelectVDParent = m_Keyboard_Preset3.FindAction("DioramaModelsSelectVDParent", throwIfNotFound: true);
        m_Keyboard_Preset3_DioramaModelsSelectVDChild = m_Keyboard_Preset3.FindAction("DioramaModelsSelectVDChild", throwIfNotFound: true);
        // Keyboard_Preset4
        m_Keyboard_Preset4 = asset.FindActionMap("Keyboard_Preset4", throwIfNotFound: true);
        // Preset4's MoveModel, bound to WASD/QE like Preset1's.
        m_Keyboard_Preset4_MoveModel = m_Keyboard_Preset4.FindAction("MoveModel", throwIfNotFound: true);
        m_Keyboard_Preset4_RotateModel = m_Keyboard_Preset4.FindAction("RotateModel", throwIfNotFound: true);
        m_Keyboard_Preset4_ZoomIn = m_Keyboard_Preset4.FindAction("ZoomIn", throwIfNotFound: true);
        m_Keyboard_Preset4_ZoomOut = m_Keyboard_Preset4.FindAction("ZoomOut", throwIfNotFound: true);
        m_Keyboard_Preset4_NavigateLeft = m_Keyboard_Preset4.FindAction("NavigateLeft", throwIfNotFound: true);
        m_Keyboard_Preset4_NavigateRight = m_Keyboard_Preset4.FindAction("NavigateRight", throwIfNotFound: true);
        m_Keyboard_Preset4_NavigateUp = m_Keyboard_Preset4.FindAction("NavigateUp", throwIfNotFound: true);
        m_Keyboard_Preset4_NavigateDown = m_Keyboard_Preset4.FindAction("NavigateDown", throwIfNotFound: true);
        m_Keyboard_Preset4_Options = m_Keyboard_Preset4.FindAction("Options", throwIfNotFound: true);
        m_Keyboard_Preset4_Back = m_Keyboard_Preset4.FindAction("Back", throwIfNotFound: true);
        m_Keyboard_Preset4_AnimationToggle = m_Keyboard_Preset4.FindAction("AnimationToggle", throwIfNotFound: true);
        m_Keyboard_Preset4_DemoSettings = m_Keyboard_Preset4.FindAction("DemoSettings", throwIfNotFound: true);
        m_Keyboard_Preset4_GlobalMenu = m_Keyboard_Preset4.FindAction("GlobalMenu", throwIfNotFound: true);
        m_Keyboard_Preset4_Password = m_Keyboard_Preset4.FindAction("Password", throwIfNotFound: true);
        m_Keyboard_Preset4_PasscodeBackKeyboard = m_Keyboard_Preset4.FindAction("PasscodeBackKeyboard", throwIfNotFound: true);
        m_Keyboard_Preset4_PasscodeSelect = m_Keyboard_Preset4.FindAction("PasscodeSelect", throwIfNotFound: true);
        m_Keyboard_Preset4_Debug = m_Keyboard_Preset4.FindAction("Debug", throwIfNotFound: true);
        m_Keyboard_Preset4_OperationGuide = m_Keyboard_Preset4.FindAction("OperationGuide", throwIfNotFound: true);
        m_Keyboard_Preset4_RealScale = m_Keyboard_Preset4.FindAction("RealScale", throwIfNotFound: true);
        m_Keyboard_Preset4_TrueScale = m_Keyboard_Preset4.FindAction("TrueScale", throwIfNotFound: true);
        m_Keyboard_Preset4_Select = m_Keyboard_Preset4.FindAction("Select", throwIfNotFound: true);
        m_Keyboard_Preset4_DoubleTapSelect = m_Keyboard_Preset4.FindAction("DoubleTapSelect", throwIfNotFound: true);
        m_Keyboard_Preset4_PrevModel = m_Keyboard_Preset4.FindAction("PrevModel", throwIfNotFound: true);
        m_Keyboard_Preset4_NextModel = m_Keyboard_Preset4.FindAction("NextModel", throwIfNotFound: true);
        m_Keyboard_Preset4_PagePrev = m_Keyboard_Preset4.FindAction("PagePrev", throwIfNotFound: true);
        m_Keyboard_Preset4_PageNext = m_Keyboard_Preset4.FindAction("PageNext", throwIfNotFound: true);
        m_Keyboard_Preset4_PageScroll = m_Keyboard_Preset4.FindAction("PageScroll", throwIfNotFound: true);
        m_Keyboard_Preset4_DioramaModelsSelectPrev = m_Keyboard_Preset4.FindAction("DioramaModelsSelectPrev", throwIfNotFound: true);
        m_Keyboard_Preset4_DioramaModelsSelectNext = m_Keyboard_Preset4.FindAction("DioramaModelsSelectNext", throwIfNotFound: true);
        m_Keyboard_Preset4_DioramaModelsSelectVDParent = m_Keyboard_Preset4.FindAction("DioramaModelsSelectVDParent", throwIfNotFound: true);
        m_Keyboard_Preset4_DioramaModelsSelectVDChild = m_Keyboard_Preset4.FindAction("DioramaModelsSelectVDChild", throwIfNotFound: true);
        // Gamepad_Preset1
        m_Gamepad_Preset1 = asset.FindActionMap("Gamepad_Preset1", throwIfNotFound: true);
        // Besides the shared actions, the gamepad lookups cover the ten digit actions and
        // PasscodeBackGamepad, none of which exist in the keyboard maps.
        m_Gamepad_Preset1_MoveModel = m_Gamepad_Preset1.FindAction("MoveModel", throwIfNotFound: true);
        m_Gamepad_Preset1_RotateModel = m_Gamepad_Preset1.FindAction("RotateModel", throwIfNotFound: true);
        m_Gamepad_Preset1_ZoomIn = m_Gamepad_Preset1.FindAction("ZoomIn", throwIfNotFound: true);
        m_Gamepad_Preset1_ZoomOut = m_Gamepad_Preset1.FindAction("ZoomOut", throwIfNotFound: true);
        m_Gamepad_Preset1_NavigateLeft = m_Gamepad_Preset1.FindAction("NavigateLeft", throwIfNotFound: true);
        m_Gamepad_Preset1_NavigateRight = m_Gamepad_Preset1.FindAction("NavigateRight", throwIfNotFound: true);
        m_Gamepad_Preset1_NavigateUp = m_Gamepad_Preset1.FindAction("NavigateUp", throwIfNotFound: true);
        m_Gamepad_Preset1_NavigateDown = m_Gamepad_Preset1.FindAction("NavigateDown", throwIfNotFound: true);
        m_Gamepad_Preset1_Options = m_Gamepad_Preset1.FindAction("Options", throwIfNotFound: true);
        m_Gamepad_Preset1_Back = m_Gamepad_Preset1.FindAction("Back", throwIfNotFound: true);
        m_Gamepad_Preset1_AnimationToggle = m_Gamepad_Preset1.FindAction("AnimationToggle", throwIfNotFound: true);
        m_Gamepad_Preset1_DemoSettings = m_Gamepad_Preset1.FindAction("DemoSettings", throwIfNotFound: true);
        m_Gamepad_Preset1_GlobalMenu = m_Gamepad_Preset1.FindAction("GlobalMenu", throwIfNotFound: true);
        m_Gamepad_Preset1_Password = m_Gamepad_Preset1.FindAction("Password", throwIfNotFound: true);
        // Resolved by the gamepad-only name. Asking this map for PasscodeBackKeyboard with
        // throwIfNotFound set to true would throw, because the gamepad maps define no such action.
        m_Gamepad_Preset1_PasscodeBackGamepad = m_Gamepad_Preset1.FindAction("PasscodeBackGamepad", throwIfNotFound: true);
        m_Gamepad_Preset1_PasscodeSelect = m_Gamepad_Preset1.FindAction("PasscodeSelect", throwIfNotFound: true);
        // The digit actions are looked up from 1 to 9 and then 0, the same order in which the JSON
        // declares them.
        m_Gamepad_Preset1_PasscodeInput1 = m_Gamepad_Preset1.FindAction("PasscodeInput1", throwIfNotFound: true);
        m_Gamepad_Preset1_PasscodeInput2 = m_Gamepad_Preset1.FindAction("PasscodeInput2", throwIfNotFound: true);
        m_Gamepad_Preset1_PasscodeInput3 = m_Gamepad_Preset1.FindAction("PasscodeInput3", throwIfNotFound: true);
        m_Gamepad_Preset1_PasscodeInput4 = m_Gamepad_Preset1.FindAction("PasscodeInput4", throwIfNotFound: true);
        m_Gamepad_Preset1_PasscodeInput5 = m_Gamepad_Preset1.FindAction("PasscodeInput5", throwIfNotFound: true);
        m_Gamepad_Preset1_PasscodeInput6 = m_Gamepad_Preset1.FindAction("PasscodeInput6", throwIfNotFound: true);
        m_Gamepad_Preset1_PasscodeInput7 = m_Gamepad_Preset1.FindAction("PasscodeInput7", throwIfNotFound: true);
        m_Gamepad_Preset1_PasscodeInput8 = m_Gamepad_Preset1.FindAction("PasscodeInput8", throwIfNotFound: true);
        m_Gamepad_Preset1_PasscodeInput9 = m_Gamepad_Preset1.FindAction("PasscodeInput9", throwIfNotFound: true);
        m_Gamepad_Preset1_PasscodeInput0 = m_Gamepad_Preset1.FindAction("PasscodeInput0", throwIfNotFound: true);
        m_Gamepad_Preset1_Debug = m_Gamepad_Preset1.FindAction("Debug", throwIfNotFound: true);
        m_Gamepad_Preset1_OperationGuide = m_Gamepad_Preset1.FindAction("OperationGuide", throwIfNotFound: true);
        m_Gamepad_Preset1_RealScale = m_Gamepad_Preset1.FindAction("RealScale", throwIfNotFound: true);
        m_Gamepad_Preset1_TrueScale = m_Gamepad_Preset1.FindAction("TrueScale", throwIfNotFound: true);
        m_Gamepad_Preset1_Select = m_Gamepad_Preset1.FindAction("Select", throwIfNotFound: true);
        m_Gamepad_Preset1_DoubleTapSelect = m_Gamepad_Preset1.FindAction("DoubleTapSelect", throwIfNotFound: true);
        m_Gamepad_Preset1_PrevModel = m_Gamepad_Preset1.FindAction("PrevModel", throwIfNotFound: true);
        m_Gamepad_Preset1_NextModel = m_Gamepad_Preset1.FindAction("NextModel", throwIfNotFound: true);
        m_Gamepad_Preset1_PagePrev = m_Gamepad_Preset1.FindAction("PagePrev", throwIfNotFound: true);
        m_Gamepad_Preset1_PageNext = m_Gamepad_Preset1.FindAction("PageNext", throwIfNotFound: true);
        m_Gamepad_Preset1_PageScroll = m_Gamepad_Preset1.FindAction("PageScroll", throwIfNotFound: true);
        m_Gamepad_Preset1_DioramaModelsSelectPrev = m_Gamepad_Preset1.FindAction("DioramaModelsSelectPrev", throwIfNotFound: true);
        m_Gamepad_Preset1_DioramaModelsSelectNext = m_Gamepad_Preset1.FindAction("DioramaModelsSelectNext", throwIfNotFound: true);
        m_Gamepad_Preset1_DioramaModelsSelectVDParent = m_Gamepad_Preset1.FindAction("DioramaModelsSelectVDParent", throwIfNotFound: true);
        m_Gamepad_Preset1_DioramaModelsSelectVDChild = m_Gamepad_Preset1.FindAction("DioramaModelsSelectVDChild", throwIfNotFound: true);
        // Gamepad_Preset2
        m_Gamepad_Preset2 = asset.FindActionMap("Gamepad_Preset2", throwIfNotFound: true);
        // Gamepad_Preset2's MoveModel, fed by the right stick.
        m_Gamepad_Preset2_MoveModel = m_Gamepad_Preset2.FindAction("MoveModel", throwIfNotFound: true);
        m_Gamepad_Preset2_RotateModel = m_Gamepad_Preset2.FindAction("RotateModel", throwIfNotFound: true);
        m_Gamepad_Preset2_ZoomIn = m_Gamepad_Preset2.FindAction("ZoomIn", throwIfNotFound: true);
        m_Gamepad_Preset2_ZoomOut = m_Gamepad_Preset2.FindAction("ZoomOut", throwIfNotFound: true);
        m_Gamepad_Preset2_NavigateLeft = m_Gamepad_Preset2.FindAction("NavigateLeft", throwIfNotFound: true);
        m_Gamepad_Preset2_NavigateRight = m_Gamepad_Preset2.FindAction("NavigateRight", throwIfNotFound: true);
        m_Gamepad_Preset2_NavigateUp = m_Gamepad_Preset2.FindAction("NavigateUp", throwIfNotFound: true);
        m_Gamepad_Preset2_NavigateDown = m_Gamepad_Preset2.FindAction("NavigateDown", throwIfNotFound: true);
        m_Gamepad_Preset2_Options = m_Gamepad_Preset2.FindAction("Options", throwIfNotFound: true);
        m_Gamepad_Preset2_Back = m_Gamepad_Preset2.FindAction("Back", throwIfNotFound: true);
        m_Gamepad_Preset2_AnimationToggle = m_Gamepad_Preset2.FindAction("AnimationToggle", throwIfNotFound: true);
        m_Gamepad_Preset2_DemoSettings = m_Gamepad_Preset2.FindAction("DemoSettings", throwIfNotFound: true);
        m_Gamepad_Preset2_GlobalMenu = m_Gamepad_Preset2.FindAction("GlobalMenu", throwIfNotFound: true);
        m_Gamepad_Preset2_Password = m_Gamepad_Preset2.FindAction("Password", throwIfNotFound: true);
        m_Gamepad_Preset2_PasscodeBackGamepad = m_Gamepad_Preset2.FindAction("PasscodeBackGamepad", throwIfNotFound: true);
        m_Gamepad_Preset2_PasscodeSelect = m_Gamepad_Preset2.FindAction("PasscodeSelect", throwIfNotFound: true);
        m_Gamepad_Preset2_PasscodeInput1 = m_Gamepad_Preset2.FindAction("PasscodeInput1", throwIfNotFound: true);
        m_Gamepad_Preset2_PasscodeInput2 = m_Gamepad_Preset2.FindAction("PasscodeInput2", throwIfNotFound: true);
        m_Gamepad_Preset2_PasscodeInput3 = m_Gamepad_Preset2.FindAction("PasscodeInput3", throwIfNotFound: true);
        m_Gamepad_Preset2_PasscodeInput4 = m_Gamepad_Preset2.FindAction("PasscodeInput4", throwIfNotFound: true);
        m_Gamepad_Preset2_PasscodeInput5 = m_Gamepad_Preset2.FindAction("PasscodeInput5", throwIfNotFound: true);
        m_Gamepad_Preset2_PasscodeInput6 = m_Gamepad_Preset2.FindAction("PasscodeInput6", throwIfNotFound: true);
        m_Gamepad_Preset2_PasscodeInput7 = m_Gamepad_Preset2.FindAction("PasscodeInput7", throwIfNotFound: true);
        m_Gamepad_Preset2_PasscodeInput8 = m_Gamepad_Preset2.FindAction("PasscodeInput8", throwIfNotFound: true);
        m_Gamepad_Preset2_PasscodeInput9 = m_Gamepad_Preset2.FindAction("PasscodeInput9", throwIfNotFound: true);
        m_Gamepad_Preset2_PasscodeInput0 = m_Gamepad_Preset2.FindAction("PasscodeInput0", throwIfNotFound: true);
        m_Gamepad_Preset2_Debug = m_Gamepad_Preset2.FindAction("Debug", throwIfNotFound: true);
        m_Gamepad_Preset2_OperationGuide = m_Gamepad_Preset2.FindAction("OperationGuide", throwIfNotFound: true);
        m_Gamepad_Preset2_RealScale = m_Gamepad_Preset2.FindAction("RealScale", throwIfNotFound: true);
        m_Gamepad_Preset2_TrueScale = m_Gamepad_Preset2.FindAction("TrueScale", throwIfNotFound: true);
        m_Gamepad_Preset2_Select = m_Gamepad_Preset2.FindAction("Select", throwIfNotFound: true);
        m_Gamepad_Preset2_DoubleTapSelect = m_Gamepad_Preset2.FindAction("DoubleTapSelect", throwIfNotFound: true);
        m_Gamepad_Preset2_PrevModel = m_Gamepad_Preset2.FindAction("PrevModel", throwIfNotFound: true);
        m_Gamepad_Preset2_NextModel = m_Gamepad_Preset2.FindAction("NextModel", throwIfNotFound: true);
        m_Gamepad_Preset2_PagePrev = m_Gamepad_Preset2.FindAction("PagePrev", throwIfNotFound: true);
        m_Gamepad_Preset2_PageNext = m_Gamepad_Preset2.FindAction("PageNext", throwIfNotFound: true);
        m_Gamepad_Preset2_PageScroll = m_Gamepad_Preset2.FindAction("PageScroll", throwIfNotFound: true);
        m_Gamepad_Preset2_DioramaModelsSelectPrev = m_Gamepad_Preset2.FindAction("DioramaModelsSelectPrev", throwIfNotFound: true);
        m_Gamepad_Preset2_DioramaModelsSelectNext = m_Gamepad_Preset2.FindAction("DioramaModelsSelectNext", throwIfNotFound: true);
        m_Gamepad_Preset2_DioramaModelsSelectVDParent = m_Gamepad_Preset2.FindAction("DioramaModelsSelectVDParent", throwIfNotFound: true);
        m_Gamepad_Preset2_DioramaModelsSelectVDChild = m_Gamepad_Preset2.FindAction("DioramaModelsSelectVDChild", throwIfNotFound: true);
        // ThemeController_Preset
        m_ThemeController_Preset = asset.FindActionMap("ThemeController_Preset", throwIfNotFound: true);
        // The theme map holds only these six axis actions. Enabling it beside a preset adds no
        // second Select, Back or model action.
        m_ThemeController_Preset_KeyController1 = m_ThemeController_Preset.FindAction("KeyController1", throwIfNotFound: true);
        m_ThemeController_Preset_KeyController2 = m_ThemeController_Preset.FindAction("KeyController2", throwIfNotFound: true);
        m_ThemeController_Preset_KeyController3 = m_ThemeController_Preset.FindAction("KeyController3", throwIfNotFound: true);
        m_ThemeController_Preset_KeyController4 = m_ThemeController_Preset.FindAction("KeyController4", throwIfNotFound: true);
        m_ThemeController_Preset_GamePadController1 = m_ThemeController_Preset.FindAction("GamePadController1", throwIfNotFound: true);
        m_ThemeController_Preset_GamePadController2 = m_ThemeController_Preset.FindAction("GamePadController2", throwIfNotFound: true);
    }

    /// <summary>
    /// Destroys the asset, and with it every map and action referenced by the fields. The wrapper
    /// object itself remains, so any later use of a field refers into a destroyed asset.
    /// </summary>
    public void Dispose()
    {
        // UnityEngine.Object.Destroy defers the actual destruction until after the current frame's
        // update. Actions can still be read for the rest of the frame in which Dispose is called.
        UnityEngine.Object.Destroy(asset);
    }

    /// <summary>
    /// Forwards to the asset, so a mask set here applies to the bindings of all seven maps at once.
    /// Assigning null removes the mask.
    /// </summary>
    public InputBinding? bindingMask
    {
        get => asset.bindingMask;
        set => asset.bindingMask = value;
    }

    /// <summary>
    /// Restricts which devices every map listens to, and null lets any device feed the bindings.
    /// Limiting this to a single gamepad leaves the keyboard maps enabled but receiving no input.
    /// </summary>
    public ReadOnlyArray<InputDevice>? devices
    {
        get => asset.devices;
        set => asset.devices = value;
    }

    /// <summary>
    /// The JSON declares no control schemes and its bindings carry no groups. This therefore starts
    /// as an empty array, with nothing to switch between.
    /// </summary>
    public ReadOnlyArray<InputControlScheme> controlSchemes => asset.controlSchemes;

    /// <summary>
    /// True for any of the actions in this wrapper's asset. An action taken from another
    /// PlayerInput instance belongs to that instance's own asset and yields false, even when its
    /// map and name are the same.
    /// </summary>
    public bool Contains(InputAction action)
    {
        return asset.Contains(action);
    }

    /// <summary>
    /// Yields the actions of all seven maps in declaration order: 31 for each keyboard preset, 41
    /// for each gamepad preset and 6 for the theme map. That is 212 in total, with
    /// Keyboard_Preset1's MoveModel first.
    /// </summary>
    public IEnumerator<InputAction> GetEnumerator()
    {
        return asset.GetEnumerator();
    }

    /// <summary>
    /// The non-generic form that IEnumerable requires. It routes through the generic enumerator, so
    /// both produce the same sequence.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Enables all seven maps together. Because the presets share keys, W then performs MoveModel
    /// in Keyboard presets 1 and 4 and RotateModel in presets 2 and 3, all in the same frame. Using
    /// one preset alone means enabling its map rather than the whole asset.
    /// </summary>
    public void Enable()
    {
        asset.Enable();
    }

    /// <summary>
    /// Disables every map in the asset, including maps that were enabled one at a time rather than
    /// through Enable.
    /// </summary>
    public void Disable()
    {
        asset.Disable();
    }

    /// <summary>
    /// All maps' bindings joined in map order, 308 entries counting each composite header as well
    /// as its parts. That is 45 per keyboard preset, 55 per gamepad preset and 18 in the theme map.
    /// </summary>
    public IEnumerable<InputBinding> bindings => asset.bindings;

    /// <summary>
    /// An unqualified name such as Select exists in every preset map, so it resolves to the first
    /// map that has it, Keyboard_Preset1. A map-qualified name such as Gamepad_Preset2/Select picks
    /// one map's action. With throwIfNotFound left false, an unknown name yields null.
    /// </summary>
    public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
    {
        return asset.FindAction(actionNameOrId, throwIfNotFound);
    }

    /// <summary>
    /// Searches the maps in order and returns the position of the first matching binding within its
    /// action's own binding list, or -1 if none matches. For example, a mask with path
    /// &lt;Keyboard&gt;/w first matches Keyboard_Preset1's MoveModel up part. That gives action
    /// MoveModel and index 1, since the composite header sits at index 0.
    /// </summary>
    public int FindBinding(InputBinding bindingMask, out InputAction action)
    {
        return asset.FindBinding(bindingMask, out action);
    }

    /// <summary>
    /// Holds the callback receivers registered for Keyboard_Preset1 on this wrapper. It starts
    /// empty and lives as long as this object, so receivers kept here are not shared with another
    /// PlayerInput instance.
    /// </summary>
    private List<IKeyboard_Preset1Actions> m_Keyboard_Preset1ActionsCallbackInterfaces = new List<IKeyboard_Preset1Actions>();
    /// <summary>
    /// Each read creates a new accessor around this wrapper. Accessors from separate reads still
    /// wrap the same PlayerInput, and therefore the same map and the same receiver list.
    /// </summary>
    public Keyboard_Preset1Actions @Keyboard_Preset1 => new Keyboard_Preset1Actions(this);
    private List<IKeyboard_Preset2Actions> m_Keyboard_Preset2ActionsCallbackInterfaces = new List<IKeyboard_Preset2Actions>();
    public Keyboard_Preset2Actions @Keyboard_Preset2 => new Keyboard_Preset2Actions(this);
    private List<IKeyboard_Preset3Actions> m_Keyboard_Preset3ActionsCallbackInterfaces = new List<IKeyboard_Preset3Actions>();
    /// <summary>
    /// Keyboard_Preset3's accessor, also created anew on each read of the property.
    /// </summary>
    public Keyboard_Preset3Actions @Keyboard_Preset3 => new Keyboard_Preset3Actions(this);
    private List<IKeyboard_Preset4Actions> m_Keyboard_Preset4ActionsCallbackInterfaces = new List<IKeyboard_Preset4Actions>();
    public Keyboard_Preset4Actions @Keyboard_Preset4 => new Keyboard_Preset4Actions(this);
    /// <summary>
    /// Receivers for Gamepad_Preset1 have a list of their own. A receiver added for one preset
    /// hears nothing from the other presets.
    /// </summary>
    private List<IGamepad_Preset1Actions> m_Gamepad_Preset1ActionsCallbackInterfaces = new List<IGamepad_Preset1Actions>();
    public Gamepad_Preset1Actions @Gamepad_Preset1 => new Gamepad_Preset1Actions(this);
    private List<IGamepad_Preset2Actions> m_Gamepad_Preset2ActionsCallbackInterfaces = new List<IGamepad_Preset2Actions>();
    public Gamepad_Preset2Actions @Gamepad_Preset2 => new Gamepad_Preset2Actions(this);
    /// <summary>
    /// The theme map keeps a receiver list separate from every preset list, so theme-axis receivers
    /// and preset receivers are held apart.
    /// </summary>
    private List<IThemeController_PresetActions> m_ThemeController_PresetActionsCallbackInterfaces = new List<IThemeController_PresetActions>();
    /// <summary>
    /// A new accessor for the theme map on each read, wrapping the same PlayerInput as every other
    /// accessor from this object.
    /// </summary>
    public ThemeController_PresetActions @ThemeController_Preset => new ThemeController_PresetActions(this);
}
