/*
 * Exposes one keyboard preset's input actions through a small struct view over the shared
 * @PlayerInput wrapper, and manages which listener objects receive another preset's action events.
 * Listeners are tracked in a collection held on the wrapper. AddCallbacks records a listener and
 * hooks its handler to each action's started, performed and canceled events, while RemoveCallbacks
 * and SetCallbacks detach listeners through the private UnregisterCallbacks. As long as only these
 * methods change that collection, a listener is subscribed exactly when it is in the collection.
 * Because the structs hold only a reference to the wrapper, every copy of them reads and changes
 * the same shared state.
 */
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;

public partial class @PlayerInput : IInputActionCollection2, IDisposable
{
    public partial struct Keyboard_Preset3Actions
    {
        /// <summary>
        /// The only state of this struct is this reference, so copying the struct is cheap and all
        /// copies point at the same wrapper and its action fields.
        /// </summary>
        private @PlayerInput m_Wrapper;
        /// <summary>
        /// The wrapper is stored as given with no null check; a struct built with a null wrapper,
        /// or the default struct value, fails on the first property read.
        /// </summary>
        public Keyboard_Preset3Actions(@PlayerInput wrapper) { m_Wrapper = wrapper; }
        /// <summary>
        /// Each property reads the wrapper's field at the moment it is accessed and caches nothing,
        /// so it always returns whatever action the wrapper holds at that time.
        /// </summary>
        public InputAction @MoveModel => m_Wrapper.m_Keyboard_Preset3_MoveModel;
        public InputAction @RotateModel => m_Wrapper.m_Keyboard_Preset3_RotateModel;
        public InputAction @ZoomIn => m_Wrapper.m_Keyboard_Preset3_ZoomIn;
        public InputAction @ZoomOut => m_Wrapper.m_Keyboard_Preset3_ZoomOut;
        public InputAction @NavigateLeft => m_Wrapper.m_Keyboard_Preset3_NavigateLeft;
        public InputAction @NavigateRight => m_Wrapper.m_Keyboard_Preset3_NavigateRight;
        public InputAction @NavigateUp => m_Wrapper.m_Keyboard_Preset3_NavigateUp;
        public InputAction @NavigateDown => m_Wrapper.m_Keyboard_Preset3_NavigateDown;
        public InputAction @Options => m_Wrapper.m_Keyboard_Preset3_Options;
        public InputAction @Back => m_Wrapper.m_Keyboard_Preset3_Back;
        public InputAction @AnimationToggle => m_Wrapper.m_Keyboard_Preset3_AnimationToggle;
        public InputAction @DemoSettings => m_Wrapper.m_Keyboard_Preset3_DemoSettings;
        public InputAction @GlobalMenu => m_Wrapper.m_Keyboard_Preset3_GlobalMenu;
        /// <summary>
        /// Password, PasscodeBackKeyboard and PasscodeSelect are separate actions, so a listener on
        /// this preset has to handle each of them separately.
        /// </summary>
        public InputAction @Password => m_Wrapper.m_Keyboard_Preset3_Password;
        public InputAction @PasscodeBackKeyboard => m_Wrapper.m_Keyboard_Preset3_PasscodeBackKeyboard;
        public InputAction @PasscodeSelect => m_Wrapper.m_Keyboard_Preset3_PasscodeSelect;
        public InputAction @Debug => m_Wrapper.m_Keyboard_Preset3_Debug;
        public InputAction @OperationGuide => m_Wrapper.m_Keyboard_Preset3_OperationGuide;
        public InputAction @RealScale => m_Wrapper.m_Keyboard_Preset3_RealScale;
        public InputAction @TrueScale => m_Wrapper.m_Keyboard_Preset3_TrueScale;
        public InputAction @Select => m_Wrapper.m_Keyboard_Preset3_Select;
        public InputAction @DoubleTapSelect => m_Wrapper.m_Keyboard_Preset3_DoubleTapSelect;
        public InputAction @PrevModel => m_Wrapper.m_Keyboard_Preset3_PrevModel;
        public InputAction @NextModel => m_Wrapper.m_Keyboard_Preset3_NextModel;
        public InputAction @PagePrev => m_Wrapper.m_Keyboard_Preset3_PagePrev;
        public InputAction @PageNext => m_Wrapper.m_Keyboard_Preset3_PageNext;
        public InputAction @PageScroll => m_Wrapper.m_Keyboard_Preset3_PageScroll;
        /// <summary>
        /// This list of properties is a plain pass-through; adding an action here only exposes it,
        /// and no callbacks are hooked up by this struct.
        /// </summary>
        public InputAction @DioramaModelsSelectPrev => m_Wrapper.m_Keyboard_Preset3_DioramaModelsSelectPrev;
    }

    public partial struct Keyboard_Preset2Actions
    {
        /// <summary>
        /// Registers a listener and hooks its handler for each action listed below into all three
        /// phases of that action. The same handler is attached to started, performed and canceled,
        /// so it is called up to three times for one press and has to check the callback context's
        /// phase itself to tell them apart.
        /// </summary>
        public void AddCallbacks(IKeyboard_Preset2Actions instance)
        {
            // A null listener is ignored, and so is one already in the collection; without the
            // duplicate check the handlers would be added a second time and run twice for every
            // phase.
            if (instance == null || m_Wrapper.m_Keyboard_Preset2ActionsCallbackInterfaces.Contains(instance)) return;
            // The listener is recorded before any handler is attached, so the collection and the
            // subscriptions stay paired; RemoveCallbacks later depends on finding it here.
            m_Wrapper.m_Keyboard_Preset2ActionsCallbackInterfaces.Add(instance);
            // Each action gets the same three-line pattern; a new action has to appear here and in
            // UnregisterCallbacks with the same three events, or its handler would never be
            // detached.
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
            // The four diorama selection actions are wired exactly like the earlier ones, each
            // with its own handler on the listener.
            @DioramaModelsSelectVDChild.started += instance.OnDioramaModelsSelectVDChild;
            @DioramaModelsSelectVDChild.performed += instance.OnDioramaModelsSelectVDChild;
            @DioramaModelsSelectVDChild.canceled += instance.OnDioramaModelsSelectVDChild;
            @DioramaModelsSelectVDParent.started += instance.OnDioramaModelsSelectVDParent;
            @DioramaModelsSelectVDParent.performed += instance.OnDioramaModelsSelectVDParent;
            @DioramaModelsSelectVDParent.canceled += instance.OnDioramaModelsSelectVDParent;
            @DioramaModelsSelectNext.started += instance.OnDioramaModelsSelectNext;
            @DioramaModelsSelectNext.performed += instance.OnDioramaModelsSelectNext;
            @DioramaModelsSelectNext.canceled += instance.OnDioramaModelsSelectNext;
            @DioramaModelsSelectPrev.started += instance.OnDioramaModelsSelectPrev;
            @DioramaModelsSelectPrev.performed += instance.OnDioramaModelsSelectPrev;
            @DioramaModelsSelectPrev.canceled += instance.OnDioramaModelsSelectPrev;
        }

        /// <summary>
        /// Detaches every handler that AddCallbacks attached for this listener, in the same order.
        /// It leaves the listener collection alone, so each caller has to remove the listener from
        /// it as well to keep both in step.
        /// </summary>
        private void UnregisterCallbacks(IKeyboard_Preset2Actions instance)
        {
            // The events are removed with the same method groups used when adding, so the
            // delegates match and the exact handlers attached earlier are the ones taken off.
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
            // These removals mirror the four diorama subscriptions in AddCallbacks; if either list
            // gains or loses an action, the other must change to match.
            @DioramaModelsSelectVDChild.started -= instance.OnDioramaModelsSelectVDChild;
            @DioramaModelsSelectVDChild.performed -= instance.OnDioramaModelsSelectVDChild;
            @DioramaModelsSelectVDChild.canceled -= instance.OnDioramaModelsSelectVDChild;
            @DioramaModelsSelectVDParent.started -= instance.OnDioramaModelsSelectVDParent;
            @DioramaModelsSelectVDParent.performed -= instance.OnDioramaModelsSelectVDParent;
            @DioramaModelsSelectVDParent.canceled -= instance.OnDioramaModelsSelectVDParent;
            @DioramaModelsSelectNext.started -= instance.OnDioramaModelsSelectNext;
            @DioramaModelsSelectNext.performed -= instance.OnDioramaModelsSelectNext;
            @DioramaModelsSelectNext.canceled -= instance.OnDioramaModelsSelectNext;
            @DioramaModelsSelectPrev.started -= instance.OnDioramaModelsSelectPrev;
            @DioramaModelsSelectPrev.performed -= instance.OnDioramaModelsSelectPrev;
            @DioramaModelsSelectPrev.canceled -= instance.OnDioramaModelsSelectPrev;
        }

        /// <summary>
        /// Unsubscribes a single listener and leaves all the others in place.
        /// </summary>
        public void RemoveCallbacks(IKeyboard_Preset2Actions instance)
        {
            // Remove returns true only when the listener was in the collection, so a listener that
            // was never added, or was already removed, causes no unregistering at all; calling
            // this twice for one listener does its work only once.
            if (m_Wrapper.m_Keyboard_Preset2ActionsCallbackInterfaces.Remove(instance))
                UnregisterCallbacks(instance);
        }

        /// <summary>
        /// Replaces every current listener with the given one. Passing null detaches and forgets
        /// all listeners and adds none, because AddCallbacks returns early on null; for example,
        /// with two listeners registered, SetCallbacks(null) leaves the collection empty and no
        /// handlers attached.
        /// </summary>
        public void SetCallbacks(IKeyboard_Preset2Actions instance)
        {
            // All handlers are detached while the collection still lists the listeners;
            // UnregisterCallbacks does not change the collection, so it can be walked here without
            // being modified during the loop.
            foreach (var item in m_Wrapper.m_Keyboard_Preset2ActionsCallbackInterfaces)
                UnregisterCallbacks(item);
            // The clear has to come after the loop, since clearing first would leave nothing to
            // walk and every old handler would stay attached to the actions.
            m_Wrapper.m_Keyboard_Preset2ActionsCallbackInterfaces.Clear();
            // Because the collection is now empty, the duplicate check in AddCallbacks cannot
            // reject the new listener, even if it was one of the listeners just removed.
            AddCallbacks(instance);
        }
    }
}
