/*
 * Extends the partial PlayerInput class with a struct that gives named access to the
 * ThemeController preset action map and its six actions, plus matching removal and replacement
 * logic for the Gamepad_Preset2 action set and the callback interface for Gamepad_Preset1. Each
 * actions struct holds only a reference to the owning PlayerInput, so the actions and the list of
 * registered callback objects live on that wrapper. AddCallbacks records an object in the
 * wrapper's list and subscribes its handlers to every phase of every action. RemoveCallbacks
 * detaches one recorded object, and SetCallbacks detaches all recorded objects before adding one
 * new one.
 */
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;

public partial class @PlayerInput : IInputActionCollection2, IDisposable
{
    // ThemeController Preset
    public struct ThemeController_PresetActions
    {
        /// <summary>
        /// The only field. Because it is a reference, every copy of this struct reads and writes
        /// the same wrapper state, including the shared callback list.
        /// </summary>
        private @PlayerInput m_Wrapper;
        /// <summary>
        /// No validation happens here, so a struct built with a null wrapper fails on first member
        /// access rather than at construction.
        /// </summary>
        public ThemeController_PresetActions(@PlayerInput wrapper) { m_Wrapper = wrapper; }
        /// <summary>
        /// Each property reads the wrapper's field on every access instead of caching it, so it
        /// always returns the action currently stored on the wrapper.
        /// </summary>
        public InputAction @KeyController1 => m_Wrapper.m_ThemeController_Preset_KeyController1;
        public InputAction @KeyController2 => m_Wrapper.m_ThemeController_Preset_KeyController2;
        public InputAction @KeyController3 => m_Wrapper.m_ThemeController_Preset_KeyController3;
        public InputAction @KeyController4 => m_Wrapper.m_ThemeController_Preset_KeyController4;
        /// <summary>
        /// The two gamepad-named actions are handled exactly like the four key-named ones; nothing
        /// in this struct tells the device kinds apart.
        /// </summary>
        public InputAction @GamePadController1 => m_Wrapper.m_ThemeController_Preset_GamePadController1;
        public InputAction @GamePadController2 => m_Wrapper.m_ThemeController_Preset_GamePadController2;
        /// <summary>
        /// Every other map-level member goes through this call, so enabling, disabling and the
        /// enabled flag all act on the whole map rather than on single actions.
        /// </summary>
        public InputActionMap Get() { return m_Wrapper.m_ThemeController_Preset; }
        /// <summary>
        /// Enabling the map turns on all six actions together, and Disable turns them all off;
        /// individual actions can't be toggled through this struct.
        /// </summary>
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public bool enabled => Get().enabled;
        /// <summary>
        /// Lets the struct be passed directly wherever an InputActionMap is expected, by returning
        /// the same map that Get returns.
        /// </summary>
        public static implicit operator InputActionMap(ThemeController_PresetActions set) { return set.Get(); }
        /// <summary>
        /// Registers one callback object so that its six handlers receive input from the matching
        /// actions.
        /// </summary>
        public void AddCallbacks(IThemeController_PresetActions instance)
        {
            // A null object is ignored, and so is an object already in the list. The duplicate
            // check matters because subscribing the same object twice would make every event run
            // its handler twice.
            if (instance == null || m_Wrapper.m_ThemeController_PresetActionsCallbackInterfaces.Contains(instance)) return;
            // The object is recorded before its handlers are attached, so it sits in the list that
            // RemoveCallbacks and SetCallbacks later use to detach it.
            m_Wrapper.m_ThemeController_PresetActionsCallbackInterfaces.Add(instance);
            // Each handler is attached to started, performed and canceled. A single press can
            // therefore call OnKeyController1 up to three times, and the handler has to check the
            // context's phase to tell these calls apart.
            @KeyController1.started += instance.OnKeyController1;
            @KeyController1.performed += instance.OnKeyController1;
            @KeyController1.canceled += instance.OnKeyController1;
            @KeyController2.started += instance.OnKeyController2;
            @KeyController2.performed += instance.OnKeyController2;
            @KeyController2.canceled += instance.OnKeyController2;
            @KeyController3.started += instance.OnKeyController3;
            @KeyController3.performed += instance.OnKeyController3;
            @KeyController3.canceled += instance.OnKeyController3;
            @KeyController4.started += instance.OnKeyController4;
            @KeyController4.performed += instance.OnKeyController4;
            @KeyController4.canceled += instance.OnKeyController4;
            // The gamepad actions follow the same three-phase pattern. The handler name always
            // matches its action, so each interface method sees only its own action.
            @GamePadController1.started += instance.OnGamePadController1;
            @GamePadController1.performed += instance.OnGamePadController1;
            @GamePadController1.canceled += instance.OnGamePadController1;
            @GamePadController2.started += instance.OnGamePadController2;
            @GamePadController2.performed += instance.OnGamePadController2;
            @GamePadController2.canceled += instance.OnGamePadController2;
        }

        /// <summary>
        /// Detaches all eighteen subscriptions that AddCallbacks made for one object but leaves the
        /// callback list alone. Callers keep the list in step themselves, which is why this method
        /// is private.
        /// </summary>
        private void UnregisterCallbacks(IThemeController_PresetActions instance)
        {
            @KeyController1.started -= instance.OnKeyController1;
            @KeyController1.performed -= instance.OnKeyController1;
            @KeyController1.canceled -= instance.OnKeyController1;
            @KeyController2.started -= instance.OnKeyController2;
            @KeyController2.performed -= instance.OnKeyController2;
            @KeyController2.canceled -= instance.OnKeyController2;
            @KeyController3.started -= instance.OnKeyController3;
            @KeyController3.performed -= instance.OnKeyController3;
            @KeyController3.canceled -= instance.OnKeyController3;
            @KeyController4.started -= instance.OnKeyController4;
            @KeyController4.performed -= instance.OnKeyController4;
            @KeyController4.canceled -= instance.OnKeyController4;
            @GamePadController1.started -= instance.OnGamePadController1;
            @GamePadController1.performed -= instance.OnGamePadController1;
            @GamePadController1.canceled -= instance.OnGamePadController1;
            @GamePadController2.started -= instance.OnGamePadController2;
            @GamePadController2.performed -= instance.OnGamePadController2;
            @GamePadController2.canceled -= instance.OnGamePadController2;
        }

        /// <summary>
        /// Unsubscribes only when Remove reports that the object was actually in the list. An
        /// object that was never added, or was already removed, is skipped, so the list and the
        /// subscriptions stay in agreement.
        /// </summary>
        public void RemoveCallbacks(IThemeController_PresetActions instance)
        {
            if (m_Wrapper.m_ThemeController_PresetActionsCallbackInterfaces.Remove(instance))
                UnregisterCallbacks(instance);
        }

        /// <summary>
        /// Replaces every registered object with the given one. Passing null leaves no objects
        /// registered at all, because AddCallbacks returns early on null after the list has already
        /// been cleared.
        /// </summary>
        public void SetCallbacks(IThemeController_PresetActions instance)
        {
            // The loop can walk the list safely because UnregisterCallbacks never changes it. The
            // entries are removed in one step by the Clear that follows.
            foreach (var item in m_Wrapper.m_ThemeController_PresetActionsCallbackInterfaces)
                UnregisterCallbacks(item);
            // Clearing has to happen after the loop, since the loop needs the entries to know
            // which handlers to detach. Without the clear, AddCallbacks would find an earlier copy
            // of the same object and skip it.
            m_Wrapper.m_ThemeController_PresetActionsCallbackInterfaces.Clear();
            AddCallbacks(instance);
        }
    }

    // Gamepad_Preset2
    public partial struct Gamepad_Preset2Actions
    {
        /// <summary>
        /// Reverses, for one object, the three-phase subscriptions on all 41 Gamepad_Preset2
        /// actions. Like the ThemeController version, it leaves the callback list to its callers.
        /// </summary>
        private void UnregisterCallbacks(IGamepad_Preset2Actions instance)
        {
            // Each action loses its handler for started, performed and canceled. All three must be
            // removed, or the object would still receive the phases left behind.
            @MoveModel.started -= instance.OnMoveModel;
            @MoveModel.performed -= instance.OnMoveModel;
            @MoveModel.canceled -= instance.OnMoveModel;
            @RotateModel.started -= instance.OnRotateModel;
            @RotateModel.performed -= instance.OnRotateModel;
            @RotateModel.canceled -= instance.OnRotateModel;
            @ZoomIn.started -= instance.OnZoomIn;
            @ZoomIn.performed -= instance.OnZoomIn;
            @ZoomIn.canceled -= instance.OnZoomIn;
            @ZoomOut.started -= instance.OnZoomOut;
            @ZoomOut.performed -= instance.OnZoomOut;
            @ZoomOut.canceled -= instance.OnZoomOut;
            @NavigateLeft.started -= instance.OnNavigateLeft;
            @NavigateLeft.performed -= instance.OnNavigateLeft;
            @NavigateLeft.canceled -= instance.OnNavigateLeft;
            @NavigateRight.started -= instance.OnNavigateRight;
            @NavigateRight.performed -= instance.OnNavigateRight;
            @NavigateRight.canceled -= instance.OnNavigateRight;
            @NavigateUp.started -= instance.OnNavigateUp;
            @NavigateUp.performed -= instance.OnNavigateUp;
            @NavigateUp.canceled -= instance.OnNavigateUp;
            @NavigateDown.started -= instance.OnNavigateDown;
            @NavigateDown.performed -= instance.OnNavigateDown;
            @NavigateDown.canceled -= instance.OnNavigateDown;
            @Options.started -= instance.OnOptions;
            @Options.performed -= instance.OnOptions;
            @Options.canceled -= instance.OnOptions;
            @Back.started -= instance.OnBack;
            @Back.performed -= instance.OnBack;
            @Back.canceled -= instance.OnBack;
            @AnimationToggle.started -= instance.OnAnimationToggle;
            @AnimationToggle.performed -= instance.OnAnimationToggle;
            @AnimationToggle.canceled -= instance.OnAnimationToggle;
            @DemoSettings.started -= instance.OnDemoSettings;
            @DemoSettings.performed -= instance.OnDemoSettings;
            @DemoSettings.canceled -= instance.OnDemoSettings;
            @GlobalMenu.started -= instance.OnGlobalMenu;
            @GlobalMenu.performed -= instance.OnGlobalMenu;
            @GlobalMenu.canceled -= instance.OnGlobalMenu;
            @Password.started -= instance.OnPassword;
            @Password.performed -= instance.OnPassword;
            @Password.canceled -= instance.OnPassword;
            // The passcode actions, from the back and select actions through the ten digit inputs,
            // are detached the same way. Each digit action has its own handler rather than sharing
            // one.
            @PasscodeBackGamepad.started -= instance.OnPasscodeBackGamepad;
            @PasscodeBackGamepad.performed -= instance.OnPasscodeBackGamepad;
            @PasscodeBackGamepad.canceled -= instance.OnPasscodeBackGamepad;
            @PasscodeSelect.started -= instance.OnPasscodeSelect;
            @PasscodeSelect.performed -= instance.OnPasscodeSelect;
            @PasscodeSelect.canceled -= instance.OnPasscodeSelect;
            @PasscodeInput1.started -= instance.OnPasscodeInput1;
            @PasscodeInput1.performed -= instance.OnPasscodeInput1;
            @PasscodeInput1.canceled -= instance.OnPasscodeInput1;
            @PasscodeInput2.started -= instance.OnPasscodeInput2;
            @PasscodeInput2.performed -= instance.OnPasscodeInput2;
            @PasscodeInput2.canceled -= instance.OnPasscodeInput2;
            @PasscodeInput3.started -= instance.OnPasscodeInput3;
            @PasscodeInput3.performed -= instance.OnPasscodeInput3;
            @PasscodeInput3.canceled -= instance.OnPasscodeInput3;
            @PasscodeInput4.started -= instance.OnPasscodeInput4;
            @PasscodeInput4.performed -= instance.OnPasscodeInput4;
            @PasscodeInput4.canceled -= instance.OnPasscodeInput4;
            @PasscodeInput5.started -= instance.OnPasscodeInput5;
            @PasscodeInput5.performed -= instance.OnPasscodeInput5;
            @PasscodeInput5.canceled -= instance.OnPasscodeInput5;
            @PasscodeInput6.started -= instance.OnPasscodeInput6;
            @PasscodeInput6.performed -= instance.OnPasscodeInput6;
            @PasscodeInput6.canceled -= instance.OnPasscodeInput6;
            @PasscodeInput7.started -= instance.OnPasscodeInput7;
            @PasscodeInput7.performed -= instance.OnPasscodeInput7;
            @PasscodeInput7.canceled -= instance.OnPasscodeInput7;
            @PasscodeInput8.started -= instance.OnPasscodeInput8;
            @PasscodeInput8.performed -= instance.OnPasscodeInput8;
            @PasscodeInput8.canceled -= instance.OnPasscodeInput8;
            @PasscodeInput9.started -= instance.OnPasscodeInput9;
            @PasscodeInput9.performed -= instance.OnPasscodeInput9;
            @PasscodeInput9.canceled -= instance.OnPasscodeInput9;
            @PasscodeInput0.started -= instance.OnPasscodeInput0;
            @PasscodeInput0.performed -= instance.OnPasscodeInput0;
            @PasscodeInput0.canceled -= instance.OnPasscodeInput0;
            @Debug.started -= instance.OnDebug;
            @Debug.performed -= instance.OnDebug;
            @Debug.canceled -= instance.OnDebug;
            @OperationGuide.started -= instance.OnOperationGuide;
            @OperationGuide.performed -= instance.OnOperationGuide;
            @OperationGuide.canceled -= instance.OnOperationGuide;
            @RealScale.started -= instance.OnRealScale;
            @RealScale.performed -= instance.OnRealScale;
            @RealScale.canceled -= instance.OnRealScale;
            @TrueScale.started -= instance.OnTrueScale;
            @TrueScale.performed -= instance.OnTrueScale;
            @TrueScale.canceled -= instance.OnTrueScale;
            // Select and DoubleTapSelect are separate actions with separate handlers, so detaching
            // one leaves the other subscribed.
            @Select.started -= instance.OnSelect;
            @Select.performed -= instance.OnSelect;
            @Select.canceled -= instance.OnSelect;
            @DoubleTapSelect.started -= instance.OnDoubleTapSelect;
            @DoubleTapSelect.performed -= instance.OnDoubleTapSelect;
            @DoubleTapSelect.canceled -= instance.OnDoubleTapSelect;
            @PrevModel.started -= instance.OnPrevModel;
            @PrevModel.performed -= instance.OnPrevModel;
            @PrevModel.canceled -= instance.OnPrevModel;
            @NextModel.started -= instance.OnNextModel;
            @NextModel.performed -= instance.OnNextModel;
            @NextModel.canceled -= instance.OnNextModel;
            @PagePrev.started -= instance.OnPagePrev;
            @PagePrev.performed -= instance.OnPagePrev;
            @PagePrev.canceled -= instance.OnPagePrev;
            @PageNext.started -= instance.OnPageNext;
            @PageNext.performed -= instance.OnPageNext;
            @PageNext.canceled -= instance.OnPageNext;
            @PageScroll.started -= instance.OnPageScroll;
            @PageScroll.performed -= instance.OnPageScroll;
            @PageScroll.canceled -= instance.OnPageScroll;
            // The last four actions are detached here, which ends the full set of 41 actions
            // covered by this method.
            @DioramaModelsSelectPrev.started -= instance.OnDioramaModelsSelectPrev;
            @DioramaModelsSelectPrev.performed -= instance.OnDioramaModelsSelectPrev;
            @DioramaModelsSelectPrev.canceled -= instance.OnDioramaModelsSelectPrev;
            @DioramaModelsSelectNext.started -= instance.OnDioramaModelsSelectNext;
            @DioramaModelsSelectNext.performed -= instance.OnDioramaModelsSelectNext;
            @DioramaModelsSelectNext.canceled -= instance.OnDioramaModelsSelectNext;
            @DioramaModelsSelectVDParent.started -= instance.OnDioramaModelsSelectVDParent;
            @DioramaModelsSelectVDParent.performed -= instance.OnDioramaModelsSelectVDParent;
            @DioramaModelsSelectVDParent.canceled -= instance.OnDioramaModelsSelectVDParent;
            @DioramaModelsSelectVDChild.started -= instance.OnDioramaModelsSelectVDChild;
            @DioramaModelsSelectVDChild.performed -= instance.OnDioramaModelsSelectVDChild;
            @DioramaModelsSelectVDChild.canceled -= instance.OnDioramaModelsSelectVDChild;
        }

        /// <summary>
        /// Like the ThemeController version, this only unsubscribes when the object was in the
        /// Gamepad_Preset2 list. Removing an object that was never added does nothing.
        /// </summary>
        public void RemoveCallbacks(IGamepad_Preset2Actions instance)
        {
            if (m_Wrapper.m_Gamepad_Preset2ActionsCallbackInterfaces.Remove(instance))
                UnregisterCallbacks(instance);
        }

        /// <summary>
        /// Detaches every recorded Gamepad_Preset2 object, clears the list, and then registers the
        /// given object. A null argument leaves the set with no callbacks.
        /// </summary>
        public void SetCallbacks(IGamepad_Preset2Actions instance)
        {
            // It is safe to iterate here because UnregisterCallbacks only changes event
            // subscriptions and never changes the list being looped over.
            foreach (var item in m_Wrapper.m_Gamepad_Preset2ActionsCallbackInterfaces)
                UnregisterCallbacks(item);
            m_Wrapper.m_Gamepad_Preset2ActionsCallbackInterfaces.Clear();
            // AddCallbacks ignores null and any object already present. Because the list was just
            // cleared, a non-null instance is always added here.
            AddCallbacks(instance);
        }
    }
    /// <summary>
    /// Declares 41 handler methods, one for each action in the Gamepad_Preset1 set. An
    /// implementation is called for every phase of each action it is subscribed to, so each method
    /// should check the context's phase before acting.
    /// </summary>
    public interface IGamepad_Preset1Actions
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
        void OnPasscodeBackGamepad(InputAction.CallbackContext context);
        void OnPasscodeSelect(InputAction.CallbackContext context);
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
        /// <summary>
        /// The debug and operation-guide handlers have the same signature as all the others and are
        /// called with the same three phases.
        /// </summary>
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
        /// The four diorama selection handlers end the list. Each one is called only by the action
        /// with the matching name.
        /// </summary>
        void OnDioramaModelsSelectPrev(InputAction.CallbackContext context);
        void OnDioramaModelsSelectNext(InputAction.CallbackContext context);
        void OnDioramaModelsSelectVDParent(InputAction.CallbackContext context);
        void OnDioramaModelsSelectVDChild(InputAction.CallbackContext context);
    }
}
