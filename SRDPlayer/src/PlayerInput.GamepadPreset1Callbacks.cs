/*
 * Two nested action structs of the generated input wrapper, both working through the shared
 * @PlayerInput instance held in m_Wrapper. For Gamepad_Preset1Actions, the tracked collection of
 * callback interfaces decides which handlers get detached: RemoveCallbacks detaches one registered
 * instance, and SetCallbacks detaches every tracked instance, empties the collection and then
 * hands the new instance to AddCallbacks. Gamepad_Preset2Actions holds no state of its own beyond
 * the wrapper reference. It exposes the same 41 action names as Preset1, each read straight from a
 * wrapper field, and it forwards Enable, Disable and enabled to the Preset2 action map.
 */
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;

public partial class @PlayerInput : IInputActionCollection2, IDisposable
{
    public partial struct Gamepad_Preset1Actions
    {
        /// <summary>
        /// Detaches one interface's methods from all three phases (started, performed, canceled) of
        /// each of the 41 Preset1 actions. Every phase of an action goes to the same method, so a
        /// handler that cares about the phase has to read it from the InputAction.CallbackContext
        /// it receives. The method never touches the callback collection, so a caller can run it
        /// while iterating that collection. Any action added to the map needs its three lines here,
        /// or its handlers stay attached after removal.
        /// </summary>
        private void UnregisterCallbacks(IGamepad_Preset1Actions instance)
        {
            // Under C# delegate rules, removing a handler that is not subscribed does nothing. If
            // the same method was subscribed twice, one removal takes away only one occurrence, so
            // a double registration leaves one handler still firing.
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
        /// Unsubscribes an interface only if the wrapper's collection was tracking it. Calling this
        /// twice, or with an instance that was never added, changes nothing the second time.
        /// </summary>
        public void RemoveCallbacks(IGamepad_Preset1Actions instance)
        {
            // The Remove result gates the unsubscribe, so events are only touched for an instance
            // the collection actually held. This keeps the collection and the event subscriptions
            // in step.
            if (m_Wrapper.m_Gamepad_Preset1ActionsCallbackInterfaces.Remove(instance))
                UnregisterCallbacks(instance);
        }

        /// <summary>
        /// Replaces every registered interface with the given one, so after the call only the
        /// handlers that AddCallbacks attaches for instance stay subscribed through this
        /// collection.
        /// </summary>
        public void SetCallbacks(IGamepad_Preset1Actions instance)
        {
            // Each tracked instance has to be detached from the events before the collection
            // forgets it. Clearing first would leave those handlers subscribed with no record left
            // to remove them by.
            foreach (var item in m_Wrapper.m_Gamepad_Preset1ActionsCallbackInterfaces)
                UnregisterCallbacks(item);
            // Clearing happens after the loop rather than inside it, because the standard .NET
            // collections throw when modified while a foreach enumerates them.
            m_Wrapper.m_Gamepad_Preset1ActionsCallbackInterfaces.Clear();
            // Runs against an empty collection, so whatever AddCallbacks records for instance
            // starts fresh rather than being merged with the old registrations.
            AddCallbacks(instance);
        }
    }
    public partial struct Gamepad_Preset2Actions
    {
        /// <summary>
        /// The only field. Every property and method dereferences it, so a default-constructed
        /// struct (wrapper null) throws NullReferenceException on first use. Copies of the struct
        /// all point at the same wrapper and therefore at the same actions.
        /// </summary>
        private @PlayerInput m_Wrapper;
        /// <summary>
        /// Created with the owning wrapper, which supplies the action map and every action field
        /// read below.
        /// </summary>
        public Gamepad_Preset2Actions(@PlayerInput wrapper) { m_Wrapper = wrapper; }
        /// <summary>
        /// Each property reads the wrapper's field on every access and holds nothing itself.
        /// InputAction is a class, so callers get the very action object the wrapper stores, and
        /// subscribing to its events affects every other holder.
        /// </summary>
        public InputAction @MoveModel => m_Wrapper.m_Gamepad_Preset2_MoveModel;
        public InputAction @RotateModel => m_Wrapper.m_Gamepad_Preset2_RotateModel;
        public InputAction @ZoomIn => m_Wrapper.m_Gamepad_Preset2_ZoomIn;
        public InputAction @ZoomOut => m_Wrapper.m_Gamepad_Preset2_ZoomOut;
        public InputAction @NavigateLeft => m_Wrapper.m_Gamepad_Preset2_NavigateLeft;
        public InputAction @NavigateRight => m_Wrapper.m_Gamepad_Preset2_NavigateRight;
        public InputAction @NavigateUp => m_Wrapper.m_Gamepad_Preset2_NavigateUp;
        public InputAction @NavigateDown => m_Wrapper.m_Gamepad_Preset2_NavigateDown;
        public InputAction @Options => m_Wrapper.m_Gamepad_Preset2_Options;
        public InputAction @Back => m_Wrapper.m_Gamepad_Preset2_Back;
        public InputAction @AnimationToggle => m_Wrapper.m_Gamepad_Preset2_AnimationToggle;
        public InputAction @DemoSettings => m_Wrapper.m_Gamepad_Preset2_DemoSettings;
        public InputAction @GlobalMenu => m_Wrapper.m_Gamepad_Preset2_GlobalMenu;
        public InputAction @Password => m_Wrapper.m_Gamepad_Preset2_Password;
        public InputAction @PasscodeBackGamepad => m_Wrapper.m_Gamepad_Preset2_PasscodeBackGamepad;
        public InputAction @PasscodeSelect => m_Wrapper.m_Gamepad_Preset2_PasscodeSelect;
        /// <summary>
        /// The digit actions run 1 through 9 and then 0, matching the order used for Preset1's
        /// passcode inputs.
        /// </summary>
        public InputAction @PasscodeInput1 => m_Wrapper.m_Gamepad_Preset2_PasscodeInput1;
        public InputAction @PasscodeInput2 => m_Wrapper.m_Gamepad_Preset2_PasscodeInput2;
        public InputAction @PasscodeInput3 => m_Wrapper.m_Gamepad_Preset2_PasscodeInput3;
        public InputAction @PasscodeInput4 => m_Wrapper.m_Gamepad_Preset2_PasscodeInput4;
        public InputAction @PasscodeInput5 => m_Wrapper.m_Gamepad_Preset2_PasscodeInput5;
        public InputAction @PasscodeInput6 => m_Wrapper.m_Gamepad_Preset2_PasscodeInput6;
        public InputAction @PasscodeInput7 => m_Wrapper.m_Gamepad_Preset2_PasscodeInput7;
        public InputAction @PasscodeInput8 => m_Wrapper.m_Gamepad_Preset2_PasscodeInput8;
        public InputAction @PasscodeInput9 => m_Wrapper.m_Gamepad_Preset2_PasscodeInput9;
        public InputAction @PasscodeInput0 => m_Wrapper.m_Gamepad_Preset2_PasscodeInput0;
        public InputAction @Debug => m_Wrapper.m_Gamepad_Preset2_Debug;
        public InputAction @OperationGuide => m_Wrapper.m_Gamepad_Preset2_OperationGuide;
        public InputAction @RealScale => m_Wrapper.m_Gamepad_Preset2_RealScale;
        public InputAction @TrueScale => m_Wrapper.m_Gamepad_Preset2_TrueScale;
        public InputAction @Select => m_Wrapper.m_Gamepad_Preset2_Select;
        public InputAction @DoubleTapSelect => m_Wrapper.m_Gamepad_Preset2_DoubleTapSelect;
        public InputAction @PrevModel => m_Wrapper.m_Gamepad_Preset2_PrevModel;
        public InputAction @NextModel => m_Wrapper.m_Gamepad_Preset2_NextModel;
        public InputAction @PagePrev => m_Wrapper.m_Gamepad_Preset2_PagePrev;
        public InputAction @PageNext => m_Wrapper.m_Gamepad_Preset2_PageNext;
        public InputAction @PageScroll => m_Wrapper.m_Gamepad_Preset2_PageScroll;
        public InputAction @DioramaModelsSelectPrev => m_Wrapper.m_Gamepad_Preset2_DioramaModelsSelectPrev;
        public InputAction @DioramaModelsSelectNext => m_Wrapper.m_Gamepad_Preset2_DioramaModelsSelectNext;
        public InputAction @DioramaModelsSelectVDParent => m_Wrapper.m_Gamepad_Preset2_DioramaModelsSelectVDParent;
        public InputAction @DioramaModelsSelectVDChild => m_Wrapper.m_Gamepad_Preset2_DioramaModelsSelectVDChild;
        /// <summary>
        /// Returns the wrapper's Preset2 map. Enable, Disable, enabled and the implicit conversion
        /// all go through this method, so they always act on that same map.
        /// </summary>
        public InputActionMap Get() { return m_Wrapper.m_Gamepad_Preset2; }
        /// <summary>
        /// Enabling the map enables every action in it, so the Preset2 actions listed above start
        /// reporting input together.
        /// </summary>
        public void Enable() { Get().Enable(); }
        /// <summary>
        /// Disabling the map turns off all of its actions at once. The started, performed and
        /// canceled subscriptions stay attached and fire again once the map is enabled.
        /// </summary>
        public void Disable() { Get().Disable(); }
        /// <summary>
        /// Read from the map on each access rather than cached, so it reflects changes made
        /// directly on the map too.
        /// </summary>
        public bool enabled => Get().enabled;
        /// <summary>
        /// Lets a Gamepad_Preset2Actions value be passed wherever an InputActionMap is expected.
        /// The conversion calls Get, so it shares the same null-wrapper precondition.
        /// </summary>
        public static implicit operator InputActionMap(Gamepad_Preset2Actions set) { return set.Get(); }
    }
}
