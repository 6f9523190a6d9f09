/*
 * Declares six callback interfaces inside the partial @PlayerInput class: one gamepad preset, four
 * keyboard presets and one theme controller preset. Each method takes an
 * InputAction.CallbackContext, from which an implementer reads the phase and the value. The
 * gamepad interface carries OnPasscodeBackGamepad plus ten digit-input callbacks. The four
 * keyboard interfaces share one set of 31 methods that use OnPasscodeBackKeyboard and have no
 * digit callbacks. The theme interface has only six controller callbacks. The @ prefix makes the
 * name a verbatim identifier, so code refers to it as PlayerInput.
 */
using System;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;

public partial class @PlayerInput: IInputActionCollection2, IDisposable
{
    /// <summary>
    /// Gamepad callbacks for Preset2. With 41 methods this is the largest interface here, and every
    /// implementing class must supply all of them, even those it leaves empty.
    /// </summary>
    public interface IGamepad_Preset2Actions
    {
        /// <summary>
        /// The context is passed by value as a struct. Read the phase through context.started,
        /// context.performed or context.canceled and the value through context.ReadValue&lt;T&gt;()
        /// inside the call, since the context should not be kept after the callback returns.
        /// </summary>
        void OnMoveModel(InputAction.CallbackContext context);
        void OnRotateModel(InputAction.CallbackContext context);
        /// <summary>
        /// Zoom in and zoom out are separate callbacks rather than one signed axis, so each
        /// direction is handled in its own method.
        /// </summary>
        void OnZoomIn(InputAction.CallbackContext context);
        void OnZoomOut(InputAction.CallbackContext context);
        /// <summary>
        /// The four navigation directions are likewise split into separate methods instead of one
        /// two-dimensional action.
        /// </summary>
        void OnNavigateLeft(InputAction.CallbackContext context);
        void OnNavigateRight(InputAction.CallbackContext context);
        void OnNavigateUp(InputAction.CallbackContext context);
        void OnNavigateDown(InputAction.CallbackContext context);
        void OnOptions(InputAction.CallbackContext context);
        void OnBack(InputAction.CallbackContext context);
        void OnAnimationToggle(InputAction.CallbackContext context);
        void OnDemoSettings(InputAction.CallbackContext context);
        void OnGlobalMenu(InputAction.CallbackContext context);
        void OnPassword(InputAction.CallbackContext context);
        /// <summary>
        /// Only this gamepad interface names its passcode back callback OnPasscodeBackGamepad; the
        /// keyboard interfaces use OnPasscodeBackKeyboard, so a class implementing both kinds needs
        /// both methods.
        /// </summary>
        void OnPasscodeBackGamepad(InputAction.CallbackContext context);
        void OnPasscodeSelect(InputAction.CallbackContext context);
        /// <summary>
        /// Ten digit callbacks, OnPasscodeInput1 through OnPasscodeInput9 followed by
        /// OnPasscodeInput0, exist only in the gamepad interface; none of the keyboard interfaces
        /// declares them.
        /// </summary>
        void OnPasscodeInput1(InputAction.CallbackContext context);
        void OnPasscodeInput2(InputAction.CallbackContext context);
        void OnPasscodeInput3(InputAction.CallbackContext context);
        void OnPasscodeInput4(InputAction.CallbackContext context);
        void OnPasscodeInput5(InputAction.CallbackContext context);
        void OnPasscodeInput6(InputAction.CallbackContext context);
        void OnPasscodeInput7(InputAction.CallbackContext context);
        void OnPasscodeInput8(InputAction.CallbackContext context);
        void OnPasscodeInput9(InputAction.CallbackContext context);
        void OnPasscodeInput0(InputAction.CallbackContext context);
        void OnDebug(InputAction.CallbackContext context);
        void OnOperationGuide(InputAction.CallbackContext context);
        void OnRealScale(InputAction.CallbackContext context);
        void OnTrueScale(InputAction.CallbackContext context);
        /// <summary>
        /// OnSelect and OnDoubleTapSelect are distinct callbacks, so an implementer receives each
        /// on its own and decides itself how the two interact.
        /// </summary>
        void OnSelect(InputAction.CallbackContext context);
        void OnDoubleTapSelect(InputAction.CallbackContext context);
        /// <summary>
        /// OnPrevModel/OnNextModel and OnPagePrev/OnPageNext are paired directional callbacks, and
        /// OnPageScroll is a separate third callback alongside the page pair.
        /// </summary>
        void OnPrevModel(InputAction.CallbackContext context);
        void OnNextModel(InputAction.CallbackContext context);
        void OnPagePrev(InputAction.CallbackContext context);
        void OnPageNext(InputAction.CallbackContext context);
        void OnPageScroll(InputAction.CallbackContext context);
        /// <summary>
        /// The four OnDioramaModelsSelect callbacks close this interface and every keyboard
        /// interface, with identical names and signatures across all five.
        /// </summary>
        void OnDioramaModelsSelectPrev(InputAction.CallbackContext context);
        void OnDioramaModelsSelectNext(InputAction.CallbackContext context);
        void OnDioramaModelsSelectVDParent(InputAction.CallbackContext context);
        void OnDioramaModelsSelectVDChild(InputAction.CallbackContext context);
    }

    /// <summary>
    /// Keyboard Preset1 callbacks: 31 methods, the gamepad set minus the ten digit inputs and with
    /// OnPasscodeBackKeyboard in place of OnPasscodeBackGamepad.
    /// </summary>
    public interface IKeyboard_Preset1Actions
    {
        /// <summary>
        /// Because the signatures match those in the other preset interfaces, one public method
        /// such as OnMoveModel in a class implementing several of them satisfies all of them at
        /// once through implicit implementation. Use explicit implementation, such as void
        /// IKeyboard_Preset1Actions.OnMoveModel(...), when one preset needs its own behavior.
        /// </summary>
        void OnMoveModel(InputAction.CallbackContext context);
        void OnRotateModel(InputAction.CallbackContext context);
        void OnZoomIn(InputAction.CallbackContext context);
        void OnZoomOut(InputAction.CallbackContext context);
        void OnNavigateLeft(InputAction.CallbackContext context);
        void OnNavigateRight(InputAction.CallbackContext context);
        void OnNavigateUp(InputAction.CallbackContext context);
        void OnNavigateDown(InputAction.CallbackContext context);
        void OnOptions(InputAction.CallbackContext context);
        void OnBack(InputAction.CallbackContext context);
        void OnAnimationToggle(InputAction.CallbackContext context);
        void OnDemoSettings(InputAction.CallbackContext context);
        void OnGlobalMenu(InputAction.CallbackContext context);
        void OnPassword(InputAction.CallbackContext context);
        /// <summary>
        /// Renaming any method here breaks every class that implements this interface, since each
        /// must match the declared name and signature exactly.
        /// </summary>
        void OnPasscodeBackKeyboard(InputAction.CallbackContext context);
        void OnPasscodeSelect(InputAction.CallbackContext context);
        void OnDebug(InputAction.CallbackContext context);
        void OnOperationGuide(InputAction.CallbackContext context);
        void OnRealScale(InputAction.CallbackContext context);
        void OnTrueScale(InputAction.CallbackContext context);
        void OnSelect(InputAction.CallbackContext context);
        void OnDoubleTapSelect(InputAction.CallbackContext context);
        void OnPrevModel(InputAction.CallbackContext context);
        void OnNextModel(InputAction.CallbackContext context);
        void OnPagePrev(InputAction.CallbackContext context);
        void OnPageNext(InputAction.CallbackContext context);
        void OnPageScroll(InputAction.CallbackContext context);
        void OnDioramaModelsSelectPrev(InputAction.CallbackContext context);
        void OnDioramaModelsSelectNext(InputAction.CallbackContext context);
        void OnDioramaModelsSelectVDParent(InputAction.CallbackContext context);
        void OnDioramaModelsSelectVDChild(InputAction.CallbackContext context);
    }

    /// <summary>
    /// Keyboard Preset2 declares the same 31 methods as Preset1.
    /// </summary>
    public interface IKeyboard_Preset2Actions
    {
        void OnMoveModel(InputAction.CallbackContext context);
        void OnRotateModel(InputAction.CallbackContext context);
        void OnZoomIn(InputAction.CallbackContext context);
        void OnZoomOut(InputAction.CallbackContext context);
        void OnNavigateLeft(InputAction.CallbackContext context);
        void OnNavigateRight(InputAction.CallbackContext context);
        void OnNavigateUp(InputAction.CallbackContext context);
        void OnNavigateDown(InputAction.CallbackContext context);
        void OnOptions(InputAction.CallbackContext context);
        void OnBack(InputAction.CallbackContext context);
        void OnAnimationToggle(InputAction.CallbackContext context);
        void OnDemoSettings(InputAction.CallbackContext context);
        void OnGlobalMenu(InputAction.CallbackContext context);
        void OnPassword(InputAction.CallbackContext context);
        void OnPasscodeBackKeyboard(InputAction.CallbackContext context);
        void OnPasscodeSelect(InputAction.CallbackContext context);
        void OnDebug(InputAction.CallbackContext context);
        void OnOperationGuide(InputAction.CallbackContext context);
        void OnRealScale(InputAction.CallbackContext context);
        void OnTrueScale(InputAction.CallbackContext context);
        void OnSelect(InputAction.CallbackContext context);
        void OnDoubleTapSelect(InputAction.CallbackContext context);
        void OnPrevModel(InputAction.CallbackContext context);
        void OnNextModel(InputAction.CallbackContext context);
        void OnPagePrev(InputAction.CallbackContext context);
        void OnPageNext(InputAction.CallbackContext context);
        void OnPageScroll(InputAction.CallbackContext context);
        /// <summary>
        /// The diorama callbacks are declared in reverse order compared with the other interfaces;
        /// declaration order has no effect on implementation or on which methods an implementer
        /// must provide.
        /// </summary>
        void OnDioramaModelsSelectVDChild(InputAction.CallbackContext context);
        void OnDioramaModelsSelectVDParent(InputAction.CallbackContext context);
        void OnDioramaModelsSelectNext(InputAction.CallbackContext context);
        void OnDioramaModelsSelectPrev(InputAction.CallbackContext context);
    }

    /// <summary>
    /// Keyboard Preset3 declares the same 31 methods as Preset1, in the same order.
    /// </summary>
    public interface IKeyboard_Preset3Actions
    {
        void OnMoveModel(InputAction.CallbackContext context);
        void OnRotateModel(InputAction.CallbackContext context);
        void OnZoomIn(InputAction.CallbackContext context);
        void OnZoomOut(InputAction.CallbackContext context);
        void OnNavigateLeft(InputAction.CallbackContext context);
        void OnNavigateRight(InputAction.CallbackContext context);
        void OnNavigateUp(InputAction.CallbackContext context);
        void OnNavigateDown(InputAction.CallbackContext context);
        void OnOptions(InputAction.CallbackContext context);
        void OnBack(InputAction.CallbackContext context);
        void OnAnimationToggle(InputAction.CallbackContext context);
        void OnDemoSettings(InputAction.CallbackContext context);
        void OnGlobalMenu(InputAction.CallbackContext context);
        void OnPassword(InputAction.CallbackContext context);
        /// <summary>
        /// As in every keyboard preset, passcode handling here is limited to back and select; digit
        /// entry has no callback in this interface.
        /// </summary>
        void OnPasscodeBackKeyboard(InputAction.CallbackContext context);
        void OnPasscodeSelect(InputAction.CallbackContext context);
        void OnDebug(InputAction.CallbackContext context);
        void OnOperationGuide(InputAction.CallbackContext context);
        void OnRealScale(InputAction.CallbackContext context);
        void OnTrueScale(InputAction.CallbackContext context);
        void OnSelect(InputAction.CallbackContext context);
        void OnDoubleTapSelect(InputAction.CallbackContext context);
        void OnPrevModel(InputAction.CallbackContext context);
        void OnNextModel(InputAction.CallbackContext context);
        void OnPagePrev(InputAction.CallbackContext context);
        void OnPageNext(InputAction.CallbackContext context);
        void OnPageScroll(InputAction.CallbackContext context);
        void OnDioramaModelsSelectPrev(InputAction.CallbackContext context);
        void OnDioramaModelsSelectNext(InputAction.CallbackContext context);
        void OnDioramaModelsSelectVDParent(InputAction.CallbackContext context);
        void OnDioramaModelsSelectVDChild(InputAction.CallbackContext context);
    }

    /// <summary>
    /// Keyboard Preset4 again matches Preset1 method for method. Adding a method to one keyboard
    /// preset interface does not add it to the other three, so all four have to be edited together
    /// to stay identical.
    /// </summary>
    public interface IKeyboard_Preset4Actions
    {
        void OnMoveModel(InputAction.CallbackContext context);
        void OnRotateModel(InputAction.CallbackContext context);
        void OnZoomIn(InputAction.CallbackContext context);
        void OnZoomOut(InputAction.CallbackContext context);
        void OnNavigateLeft(InputAction.CallbackContext context);
        void OnNavigateRight(InputAction.CallbackContext context);
        void OnNavigateUp(InputAction.CallbackContext context);
        void OnNavigateDown(InputAction.CallbackContext context);
        void OnOptions(InputAction.CallbackContext context);
        void OnBack(InputAction.CallbackContext context);
        void OnAnimationToggle(InputAction.CallbackContext context);
        void OnDemoSettings(InputAction.CallbackContext context);
        void OnGlobalMenu(InputAction.CallbackContext context);
        void OnPassword(InputAction.CallbackContext context);
        void OnPasscodeBackKeyboard(InputAction.CallbackContext context);
        void OnPasscodeSelect(InputAction.CallbackContext context);
        void OnDebug(InputAction.CallbackContext context);
        void OnOperationGuide(InputAction.CallbackContext context);
        void OnRealScale(InputAction.CallbackContext context);
        void OnTrueScale(InputAction.CallbackContext context);
        void OnSelect(InputAction.CallbackContext context);
        void OnDoubleTapSelect(InputAction.CallbackContext context);
        void OnPrevModel(InputAction.CallbackContext context);
        void OnNextModel(InputAction.CallbackContext context);
        void OnPagePrev(InputAction.CallbackContext context);
        void OnPageNext(InputAction.CallbackContext context);
        void OnPageScroll(InputAction.CallbackContext context);
        void OnDioramaModelsSelectPrev(InputAction.CallbackContext context);
        void OnDioramaModelsSelectNext(InputAction.CallbackContext context);
        void OnDioramaModelsSelectVDParent(InputAction.CallbackContext context);
        void OnDioramaModelsSelectVDChild(InputAction.CallbackContext context);
    }

    /// <summary>
    /// Theme controller preset with six callbacks and none of the model, menu or passcode actions
    /// found in the other five interfaces.
    /// </summary>
    public interface IThemeController_PresetActions
    {
        /// <summary>
        /// Four OnKeyController callbacks and two OnGamePadController callbacks, each a separate
        /// method taking the same context type.
        /// </summary>
        void OnKeyController1(InputAction.CallbackContext context);
        void OnKeyController2(InputAction.CallbackContext context);
        void OnKeyController3(InputAction.CallbackContext context);
        void OnKeyController4(InputAction.CallbackContext context);
        void OnGamePadController1(InputAction.CallbackContext context);
        void OnGamePadController2(InputAction.CallbackContext context);
    }
}
