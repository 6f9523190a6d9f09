using System;
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;

/// <summary>
/// Provides programmatic access to <see cref="InputActionAsset"/>, <see cref="InputActionMap"/>, <see cref="InputAction"/> and <see cref="InputControlScheme"/> instances defined in the associated input action asset.
/// </summary>
/// <remarks>
/// This class is source generated and any manual edits will be discarded if the associated asset is reimported or modified.
/// </remarks>
public partial class @PlayerInput: IInputActionCollection2, IDisposable
{
    /// <summary>
    /// Provides access to input actions defined in input action map "Keyboard_Preset4".
    /// </summary>
    public partial struct Keyboard_Preset4Actions
    {
        /// <summary>
        /// Provides access to the underlying input action "Keyboard_Preset4/PrevModel".
        /// </summary>
        public InputAction @PrevModel => m_Wrapper.m_Keyboard_Preset4_PrevModel;
        /// <summary>
        /// Provides access to the underlying input action "Keyboard_Preset4/NextModel".
        /// </summary>
        public InputAction @NextModel => m_Wrapper.m_Keyboard_Preset4_NextModel;
        /// <summary>
        /// Provides access to the underlying input action "Keyboard_Preset4/PagePrev".
        /// </summary>
        public InputAction @PagePrev => m_Wrapper.m_Keyboard_Preset4_PagePrev;
        /// <summary>
        /// Provides access to the underlying input action "Keyboard_Preset4/PageNext".
        /// </summary>
        public InputAction @PageNext => m_Wrapper.m_Keyboard_Preset4_PageNext;
        /// <summary>
        /// Provides access to the underlying input action "Keyboard_Preset4/PageScroll".
        /// </summary>
        public InputAction @PageScroll => m_Wrapper.m_Keyboard_Preset4_PageScroll;
        /// <summary>
        /// Provides access to the underlying input action "Keyboard_Preset4/DioramaModelsSelectPrev".
        /// </summary>
        public InputAction @DioramaModelsSelectPrev => m_Wrapper.m_Keyboard_Preset4_DioramaModelsSelectPrev;
        /// <summary>
        /// Provides access to the underlying input action "Keyboard_Preset4/DioramaModelsSelectNext".
        /// </summary>
        public InputAction @DioramaModelsSelectNext => m_Wrapper.m_Keyboard_Preset4_DioramaModelsSelectNext;
        /// <summary>
        /// Provides access to the underlying input action "Keyboard_Preset4/DioramaModelsSelectVDParent".
        /// </summary>
        public InputAction @DioramaModelsSelectVDParent => m_Wrapper.m_Keyboard_Preset4_DioramaModelsSelectVDParent;
        /// <summary>
        /// Provides access to the underlying input action "Keyboard_Preset4/DioramaModelsSelectVDChild".
        /// </summary>
        public InputAction @DioramaModelsSelectVDChild => m_Wrapper.m_Keyboard_Preset4_DioramaModelsSelectVDChild;

        /// <summary>
        /// Provides access to the underlying input action map instance.
        /// </summary>
        public InputActionMap Get() { return m_Wrapper.m_Keyboard_Preset4; }

        /// <summary>
        /// Enables the underlying input action map.
        /// </summary>
        public void Enable() { Get().Enable(); }

        /// <summary>
        /// Disables the underlying input action map.
        /// </summary>
        public void Disable() { Get().Disable(); }

        /// <summary>
        /// Returns whether or not the underlying input action map instance is currently enabled, <see langword="true" /> if enabled or <see langword="false" /> if disabled.
        /// </summary>
        public bool enabled => Get().enabled;

        /// <summary>
        /// Implicitly converts the <see cref="Keyboard_Preset4Actions" /> object to its underlying focus <see cref="InputActionMap"/>.
        /// </summary>
        public static implicit operator InputActionMap(Keyboard_Preset4Actions set) { return set.Get(); }
        /// <summary>
        /// Add <see cref="IKeyboard_Preset4Actions" /> instance methods as callbacks for input actions defined in "Keyboard_Preset4" action map.
        /// </summary>
        public void AddCallbacks(IKeyboard_Preset4Actions instance)
        {
            // A null instance is ignored, and an instance already in the list is not added again,
            // so each handler is attached at most once per event and a repeated call does not make
            // it fire twice per phase.
            if (instance == null || m_Wrapper.m_Keyboard_Preset4ActionsCallbackInterfaces.Contains(instance)) return;
            // The instance is recorded before its handlers are attached; RemoveCallbacks and
            // SetCallbacks use this list to decide what to detach, so an instance attached without
            // being listed here could never be removed through them.
            m_Wrapper.m_Keyboard_Preset4ActionsCallbackInterfaces.Add(instance);
            // Each action forwards all three phases (started, performed, canceled) to the same
            // interface method, so the handler has to read the phase from the callback context to
            // tell a press from a release or a hold.
            @MoveModel.started += instance.OnMoveModel;
            @MoveModel.performed += instance.OnMoveModel;
            @MoveModel.canceled += instance.OnMoveModel;
            @RotateModel.started += instance.OnRotateModel;
            @RotateModel.performed += instance.OnRotateModel;
            @RotateModel.canceled += instance.OnRotateModel;
            @ZoomIn.started += instance.OnZoomIn;
            @ZoomIn.performed += instance.OnZoomIn;
            @ZoomIn.canceled += instance.OnZoomIn;
            @ZoomOut.started += instance.OnZoomOut;
            @ZoomOut.performed += instance.OnZoomOut;
            @ZoomOut.canceled += instance.OnZoomOut;
            @NavigateLeft.started += instance.OnNavigateLeft;
            @NavigateLeft.performed += instance.OnNavigateLeft;
            @NavigateLeft.canceled += instance.OnNavigateLeft;
            @NavigateRight.started += instance.OnNavigateRight;
            @NavigateRight.performed += instance.OnNavigateRight;
            @NavigateRight.canceled += instance.OnNavigateRight;
            @NavigateUp.started += instance.OnNavigateUp;
            @NavigateUp.performed += instance.OnNavigateUp;
            @NavigateUp.canceled += instance.OnNavigateUp;
            @NavigateDown.started += instance.OnNavigateDown;
            @NavigateDown.performed += instance.OnNavigateDown;
            @NavigateDown.canceled += instance.OnNavigateDown;
            @Options.started += instance.OnOptions;
            @Options.performed += instance.OnOptions;
            @Options.canceled += instance.OnOptions;
            @Back.started += instance.OnBack;
            @Back.performed += instance.OnBack;
            @Back.canceled += instance.OnBack;
            @AnimationToggle.started += instance.OnAnimationToggle;
            @AnimationToggle.performed += instance.OnAnimationToggle;
            @AnimationToggle.canceled += instance.OnAnimationToggle;
            @DemoSettings.started += instance.OnDemoSettings;
            @DemoSettings.performed += instance.OnDemoSettings;
            @DemoSettings.canceled += instance.OnDemoSettings;
            @GlobalMenu.started += instance.OnGlobalMenu;
            @GlobalMenu.performed += instance.OnGlobalMenu;
            @GlobalMenu.canceled += instance.OnGlobalMenu;
            @Password.started += instance.OnPassword;
            @Password.performed += instance.OnPassword;
            @Password.canceled += instance.OnPassword;
            @PasscodeBackKeyboard.started += instance.OnPasscodeBackKeyboard;
            @PasscodeBackKeyboard.performed += instance.OnPasscodeBackKeyboard;
            @PasscodeBackKeyboard.canceled += instance.OnPasscodeBackKeyboard;
            @PasscodeSelect.started += instance.OnPasscodeSelect;
            @PasscodeSelect.performed += instance.OnPasscodeSelect;
            @PasscodeSelect.canceled += instance.OnPasscodeSelect;
            @Debug.started += instance.OnDebug;
            @Debug.performed += instance.OnDebug;
            @Debug.canceled += instance.OnDebug;
            @OperationGuide.started += instance.OnOperationGuide;
            @OperationGuide.performed += instance.OnOperationGuide;
            @OperationGuide.canceled += instance.OnOperationGuide;
            @RealScale.started += instance.OnRealScale;
            @RealScale.performed += instance.OnRealScale;
            @RealScale.canceled += instance.OnRealScale;
            @TrueScale.started += instance.OnTrueScale;
            @TrueScale.performed += instance.OnTrueScale;
            @TrueScale.canceled += instance.OnTrueScale;
            @Select.started += instance.OnSelect;
            @Select.performed += instance.OnSelect;
            @Select.canceled += instance.OnSelect;
            @DoubleTapSelect.started += instance.OnDoubleTapSelect;
            @DoubleTapSelect.performed += instance.OnDoubleTapSelect;
            @DoubleTapSelect.canceled += instance.OnDoubleTapSelect;
            // The last nine actions reached here are the ones exposed by the properties at the top
            // of this struct; every action subscribed here must have a matching line in
            // UnregisterCallbacks, or its handler keeps firing after removal.
            @PrevModel.started += instance.OnPrevModel;
            @PrevModel.performed += instance.OnPrevModel;
            @PrevModel.canceled += instance.OnPrevModel;
            @NextModel.started += instance.OnNextModel;
            @NextModel.performed += instance.OnNextModel;
            @NextModel.canceled += instance.OnNextModel;
            @PagePrev.started += instance.OnPagePrev;
            @PagePrev.performed += instance.OnPagePrev;
            @PagePrev.canceled += instance.OnPagePrev;
            @PageNext.started += instance.OnPageNext;
            @PageNext.performed += instance.OnPageNext;
            @PageNext.canceled += instance.OnPageNext;
            @PageScroll.started += instance.OnPageScroll;
            @PageScroll.performed += instance.OnPageScroll;
            @PageScroll.canceled += instance.OnPageScroll;
            @DioramaModelsSelectPrev.started += instance.OnDioramaModelsSelectPrev;
            @DioramaModelsSelectPrev.performed += instance.OnDioramaModelsSelectPrev;
            @DioramaModelsSelectPrev.canceled += instance.OnDioramaModelsSelectPrev;
            @DioramaModelsSelectNext.started += instance.OnDioramaModelsSelectNext;
            @DioramaModelsSelectNext.performed += instance.OnDioramaModelsSelectNext;
            @DioramaModelsSelectNext.canceled += instance.OnDioramaModelsSelectNext;
            @DioramaModelsSelectVDParent.started += instance.OnDioramaModelsSelectVDParent;
            @DioramaModelsSelectVDParent.performed += instance.OnDioramaModelsSelectVDParent;
            @DioramaModelsSelectVDParent.canceled += instance.OnDioramaModelsSelectVDParent;
            @DioramaModelsSelectVDChild.started += instance.OnDioramaModelsSelectVDChild;
            @DioramaModelsSelectVDChild.performed += instance.OnDioramaModelsSelectVDChild;
            @DioramaModelsSelectVDChild.canceled += instance.OnDioramaModelsSelectVDChild;
        }

        /// <summary>
        /// This mirrors AddCallbacks action for action and phase for phase. It does not touch the
        /// callback list, so callers must update the list themselves; RemoveCallbacks and
        /// SetCallbacks both do.
        /// </summary>
        private void UnregisterCallbacks(IKeyboard_Preset4Actions instance)
        {
            // Removing a delegate that was never added leaves the event unchanged, so running this
            // for an instance that only partly subscribed does not throw.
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
            @PasscodeBackKeyboard.started -= instance.OnPasscodeBackKeyboard;
            @PasscodeBackKeyboard.performed -= instance.OnPasscodeBackKeyboard;
            @PasscodeBackKeyboard.canceled -= instance.OnPasscodeBackKeyboard;
            @PasscodeSelect.started -= instance.OnPasscodeSelect;
            @PasscodeSelect.performed -= instance.OnPasscodeSelect;
            @PasscodeSelect.canceled -= instance.OnPasscodeSelect;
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
        /// Unregisters <see cref="IKeyboard_Preset4Actions" /> instance methods as callbacks for input actions defined in "Keyboard_Preset4" action map.
        /// </summary>
        public void RemoveCallbacks(IKeyboard_Preset4Actions instance)
        {
            // Handlers are detached only when the instance was actually in the list, so removing
            // an unknown instance or null does nothing and cannot detach another subscriber's
            // handlers.
            if (m_Wrapper.m_Keyboard_Preset4ActionsCallbackInterfaces.Remove(instance))
                UnregisterCallbacks(instance);
        }

        /// <summary>
        /// Replaces all <see cref="IKeyboard_Preset4Actions" /> instance methods as callbacks for input actions defined in "Keyboard_Preset4" managed by this class.
        /// </summary>
        public void SetCallbacks(IKeyboard_Preset4Actions instance)
        {
            // Every registered instance is detached before the list is cleared; clearing first
            // would leave their handlers attached with no record left to remove them by.
            foreach (var item in m_Wrapper.m_Keyboard_Preset4ActionsCallbackInterfaces)
                UnregisterCallbacks(item);
            // After clearing, AddCallbacks leaves exactly one subscriber. Passing null leaves
            // none, because AddCallbacks returns early on null, which makes SetCallbacks(null) a
            // way to drop all callbacks for this map.
            m_Wrapper.m_Keyboard_Preset4ActionsCallbackInterfaces.Clear();
            // If the instance was already registered it was detached and removed from the list
            // above, so the duplicate check in AddCallbacks passes and it is attached again
            // exactly once.
            AddCallbacks(instance);
        }
    }

    /// <summary>
    /// Provides access to input actions defined in input action map "Gamepad_Preset1".
    /// </summary>
    public partial struct Gamepad_Preset1Actions
    {
        /// <summary>
        /// The struct holds only a reference to the owning wrapper; copies of it share the same
        /// actions and the same callback list, so adding callbacks through one copy is visible
        /// through all of them.
        /// </summary>
        private @PlayerInput m_Wrapper;

        /// <summary>
        /// Construct a new instance of the input action map wrapper class.
        /// </summary>
        public Gamepad_Preset1Actions(@PlayerInput wrapper)
        {
            // Every property of this struct reads through this reference, so a default-constructed
            // instance with no wrapper fails on its first property access.
            m_Wrapper = wrapper;
        }
        /// <summary>
        /// Provides access to the underlying input action "Gamepad_Preset1/MoveModel".
        /// </summary>
        public InputAction @MoveModel => m_Wrapper.m_Gamepad_Preset1_MoveModel;
        /// <summary>
        /// Provides access to the underlying input action "Gamepad_Preset1/RotateModel".
        /// </summary>
        public InputAction @RotateModel => m_Wrapper.m_Gamepad_Preset1_RotateModel;
        /// <summary>
        /// Provides access to the underlying input action "Gamepad_Preset1/ZoomIn".
        /// </summary>
        public InputAction @ZoomIn => m_Wrapper.m_Gamepad_Preset1_ZoomIn;
        /// <summary>
        /// Provides access to the underlying input action "Gamepad_Preset1/ZoomOut".
        /// </summary>
        public InputAction @ZoomOut => m_Wrapper.m_Gamepad_Preset1_ZoomOut;
        /// <summary>
        /// Provides access to the underlying input action "Gamepad_Preset1/NavigateLeft".
        /// </summary>
        public InputAction @NavigateLeft => m_Wrapper.m_Gamepad_Preset1_NavigateLeft;
        /// <summary>
        /// Provides access to the underlying input action "Gamepad_Preset1/NavigateRight".
        /// </summary>
        public InputAction @NavigateRight => m_Wrapper.m_Gamepad_Preset1_NavigateRight;
        /// <summary>
        /// Provides access to the underlying input action "Gamepad_Preset1/NavigateUp".
        /// </summary>
        public InputAction @NavigateUp => m_Wrapper.m_Gamepad_Preset1_NavigateUp;
        /// <summary>
        /// Provides access to the underlying input action "Gamepad_Preset1/NavigateDown".
        /// </summary>
        public InputAction @NavigateDown => m_Wrapper.m_Gamepad_Preset1_NavigateDown;
        /// <summary>
        /// Provides access to the underlying input action "Gamepad_Preset1/Options".
        /// </summary>
        public InputAction @Options => m_Wrapper.m_Gamepad_Preset1_Options;
        /// <summary>
        /// Provides access to the underlying input action "Gamepad_Preset1/Back".
        /// </summary>
        public InputAction @Back => m_Wrapper.m_Gamepad_Preset1_Back;
        /// <summary>
        /// Provides access to the underlying input action "Gamepad_Preset1/AnimationToggle".
        /// </summary>
        public InputAction @AnimationToggle => m_Wrapper.m_Gamepad_Preset1_AnimationToggle;
        /// <summary>
        /// Provides access to the underlying input action "Gamepad_Preset1/DemoSettings".
        /// </summary>
        public InputAction @DemoSettings => m_Wrapper.m_Gamepad_Preset1_DemoSettings;
        /// <summary>
        /// Provides access to the underlying input action "Gamepad_Preset1/GlobalMenu".
        /// </summary>
        public InputAction @GlobalMenu => m_Wrapper.m_Gamepad_Preset1_GlobalMenu;
        /// <summary>
        /// Provides access to the underlying input action "Gamepad_Preset1/Password".
        /// </summary>
        public InputAction @Password => m_Wrapper.m_Gamepad_Preset1_Password;
        /// <summary>
        /// Provides access to the underlying input action "Gamepad_Preset1/PasscodeBackGamepad".
        /// </summary>
        public InputAction @PasscodeBackGamepad => m_Wrapper.m_Gamepad_Preset1_PasscodeBackGamepad;
        /// <summary>
        /// Provides access to the underlying input action "Gamepad_Preset1/PasscodeSelect".
        /// </summary>
        public InputAction @PasscodeSelect => m_Wrapper.m_Gamepad_Preset1_PasscodeSelect;
    }
}
