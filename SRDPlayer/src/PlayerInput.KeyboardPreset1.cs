/*
 * Part of the @PlayerInput input wrapper: two structs give typed access to the actions of two
 * keyboard presets, where each action is a field on the wrapper and is read through it. For preset
 * 1, AddCallbacks records a listener in the wrapper's callback list and hooks its interface
 * methods to the started, performed and canceled events of every action. RemoveCallbacks and
 * SetCallbacks use that same list to decide which listeners to unhook through UnregisterCallbacks.
 * In both structs, Enable, Disable and enabled act on the preset's whole action map at once, and
 * the implicit conversion lets either struct be used as its map.
 */
using System;
using UnityEngine.InputSystem;

public partial class @PlayerInput: IInputActionCollection2, IDisposable
{
    public partial struct Keyboard_Preset1Actions
    {
        /// <summary>
        /// Everything in this struct goes through this reference, so a struct made with the default
        /// constructor and no wrapper fails as soon as any action, the map or the callback list is
        /// used.
        /// </summary>
        private @PlayerInput m_Wrapper;
        /// <summary>
        /// Only the wrapper reference is stored, so copies of this struct are cheap and all of them
        /// read and change the same actions, map and callback list on that wrapper.
        /// </summary>
        public Keyboard_Preset1Actions(@PlayerInput wrapper) { m_Wrapper = wrapper; }
        /// <summary>
        /// Each property reads the wrapper field anew on every access and caches nothing, so it
        /// returns whatever action object the wrapper holds at that moment.
        /// </summary>
        public InputAction @MoveModel => m_Wrapper.m_Keyboard_Preset1_MoveModel;
        public InputAction @RotateModel => m_Wrapper.m_Keyboard_Preset1_RotateModel;
        public InputAction @ZoomIn => m_Wrapper.m_Keyboard_Preset1_ZoomIn;
        public InputAction @ZoomOut => m_Wrapper.m_Keyboard_Preset1_ZoomOut;
        public InputAction @NavigateLeft => m_Wrapper.m_Keyboard_Preset1_NavigateLeft;
        public InputAction @NavigateRight => m_Wrapper.m_Keyboard_Preset1_NavigateRight;
        public InputAction @NavigateUp => m_Wrapper.m_Keyboard_Preset1_NavigateUp;
        public InputAction @NavigateDown => m_Wrapper.m_Keyboard_Preset1_NavigateDown;
        public InputAction @Options => m_Wrapper.m_Keyboard_Preset1_Options;
        public InputAction @Back => m_Wrapper.m_Keyboard_Preset1_Back;
        public InputAction @AnimationToggle => m_Wrapper.m_Keyboard_Preset1_AnimationToggle;
        public InputAction @DemoSettings => m_Wrapper.m_Keyboard_Preset1_DemoSettings;
        public InputAction @GlobalMenu => m_Wrapper.m_Keyboard_Preset1_GlobalMenu;
        public InputAction @Password => m_Wrapper.m_Keyboard_Preset1_Password;
        public InputAction @PasscodeBackKeyboard => m_Wrapper.m_Keyboard_Preset1_PasscodeBackKeyboard;
        public InputAction @PasscodeSelect => m_Wrapper.m_Keyboard_Preset1_PasscodeSelect;
        public InputAction @Debug => m_Wrapper.m_Keyboard_Preset1_Debug;
        public InputAction @OperationGuide => m_Wrapper.m_Keyboard_Preset1_OperationGuide;
        public InputAction @RealScale => m_Wrapper.m_Keyboard_Preset1_RealScale;
        public InputAction @TrueScale => m_Wrapper.m_Keyboard_Preset1_TrueScale;
        public InputAction @Select => m_Wrapper.m_Keyboard_Preset1_Select;
        public InputAction @DoubleTapSelect => m_Wrapper.m_Keyboard_Preset1_DoubleTapSelect;
        public InputAction @PrevModel => m_Wrapper.m_Keyboard_Preset1_PrevModel;
        public InputAction @NextModel => m_Wrapper.m_Keyboard_Preset1_NextModel;
        public InputAction @PagePrev => m_Wrapper.m_Keyboard_Preset1_PagePrev;
        public InputAction @PageNext => m_Wrapper.m_Keyboard_Preset1_PageNext;
        public InputAction @PageScroll => m_Wrapper.m_Keyboard_Preset1_PageScroll;
        /// <summary>
        /// In preset 1 the diorama selection properties are declared prev, next, parent, child, and
        /// AddCallbacks and UnregisterCallbacks both handle them in that same order.
        /// </summary>
        public InputAction @DioramaModelsSelectPrev => m_Wrapper.m_Keyboard_Preset1_DioramaModelsSelectPrev;
        public InputAction @DioramaModelsSelectNext => m_Wrapper.m_Keyboard_Preset1_DioramaModelsSelectNext;
        public InputAction @DioramaModelsSelectVDParent => m_Wrapper.m_Keyboard_Preset1_DioramaModelsSelectVDParent;
        public InputAction @DioramaModelsSelectVDChild => m_Wrapper.m_Keyboard_Preset1_DioramaModelsSelectVDChild;
        /// <summary>
        /// All map-level operations in this struct go through this method, so Enable, Disable and
        /// enabled always refer to the preset 1 map on this wrapper and to no other preset's map.
        /// </summary>
        public InputActionMap Get() { return m_Wrapper.m_Keyboard_Preset1; }
        /// <summary>
        /// Enabling or disabling the map switches every action listed above at once; no single
        /// action is turned on or off separately here.
        /// </summary>
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        /// <summary>
        /// Reads the map's state each time instead of storing a flag, so it stays correct when the
        /// map is enabled or disabled somewhere other than through this struct.
        /// </summary>
        public bool enabled => Get().enabled;
        /// <summary>
        /// The conversion calls Get on the given copy, and every copy shares the same wrapper, so
        /// the map it produces is the same one the struct's own methods use.
        /// </summary>
        public static implicit operator InputActionMap(Keyboard_Preset1Actions set) { return set.Get(); }
        /// <summary>
        /// Attaches one listener alongside any that are already attached. Each action then calls
        /// the matching On method of the listener for all three phases.
        /// </summary>
        public void AddCallbacks(IKeyboard_Preset1Actions instance)
        {
            // A null listener, or the same instance added a second time, returns before anything
            // is subscribed. Without this check, adding a listener twice would subscribe its
            // handlers twice, and each phase would then call it twice.
            if (instance == null || m_Wrapper.m_Keyboard_Preset1ActionsCallbackInterfaces.Contains(instance)) return;
            // The listener is put in the list before its handlers are hooked. RemoveCallbacks and
            // SetCallbacks unhook only listeners that appear in this list.
            m_Wrapper.m_Keyboard_Preset1ActionsCallbackInterfaces.Add(instance);
            // The same method receives started, performed and canceled. It tells the phases apart
            // through the callback context it is given, not through separate handler methods.
            @MoveModel.started += instance.OnMoveModel;
            @MoveModel.performed += instance.OnMoveModel;
            @MoveModel.canceled += instance.OnMoveModel;
            // Each action is bound only to the interface method named On plus the action's name,
            // so a listener gets no calls for actions other than its own.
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
            // The diorama selection actions follow the same three-phase pattern as the rest. Any
            // action added to this preset needs matching lines here and in UnregisterCallbacks.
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
        /// Removes each of the instance's handlers from the started, performed and canceled events
        /// of every action in this preset. The list of actions and phases here must match what
        /// AddCallbacks subscribes, or a detached listener keeps getting some events.
        /// </summary>
        private void UnregisterCallbacks(IKeyboard_Preset1Actions instance)
        {
            // Every action is unhooked for all three phases because the listener's handler
            // receives all three; dropping one phase here would leave that phase still firing
            // after detach.
            @MoveModel.started -= instance.OnMoveModel;
            // Each -= names the same instance method as the matching += in AddCallbacks. Delegates
            // made from the same method on the same object compare equal, which is how removal
            // finds the handler that was added.
            @MoveModel.performed -= instance.OnMoveModel;
            @MoveModel.canceled -= instance.OnMoveModel;
            // A listener's handlers are taken off one event at a time. Until this method finishes,
            // actions further down the list can still call the listener.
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
            // The @ prefix only marks a verbatim identifier; on these names it changes nothing, so
            // @Debug is the same member as Debug.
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
            // The diorama selection actions are listed in the reverse of their declaration order;
            // order does not matter for unsubscribing as long as each action is present.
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
        /// Detaches one listener from this preset and leaves any other listeners attached.
        /// </summary>
        public void RemoveCallbacks(IKeyboard_Preset1Actions instance)
        {
            // Only an instance that was actually in the callback list gets its handlers unhooked,
            // so removing an instance that was never added, or removing one twice, does nothing
            // and leaves the other listeners' subscriptions alone.
            if (m_Wrapper.m_Keyboard_Preset1ActionsCallbackInterfaces.Remove(instance))
                UnregisterCallbacks(instance);
        }

        /// <summary>
        /// Replaces all listeners of this preset with one instance, in three steps: unhook each old
        /// listener, empty the list, then add the new one.
        /// </summary>
        public void SetCallbacks(IKeyboard_Preset1Actions instance)
        {
            // Every current listener is unhooked before the list is cleared; clearing first would
            // leave their handlers still subscribed to the actions, with no record left to remove
            // them later.
            foreach (var item in m_Wrapper.m_Keyboard_Preset1ActionsCallbackInterfaces)
                UnregisterCallbacks(item);
            // The list is cleared only after the loop above has finished iterating it, because
            // changing a collection while a foreach is running over it throws.
            m_Wrapper.m_Keyboard_Preset1ActionsCallbackInterfaces.Clear();
            // After this call the given instance is the only listener on this preset, unlike
            // AddCallbacks, which adds it alongside any already present.
            AddCallbacks(instance);
        }
    }
    public partial struct Keyboard_Preset2Actions
    {
        /// <summary>
        /// Every action and map below is read through this wrapper, so a default-constructed struct
        /// with no wrapper fails on first use.
        /// </summary>
        private @PlayerInput m_Wrapper;

        /// <summary>
        /// This struct only holds a reference to the owning wrapper; copies of it all act on the
        /// same actions and map.
        /// </summary>
        public Keyboard_Preset2Actions(@PlayerInput wrapper) { m_Wrapper = wrapper; }
        /// <summary>
        /// Each property returns the action stored on the wrapper for this preset, so preset 2 and
        /// preset 1 expose actions with the same names but separate objects.
        /// </summary>
        public InputAction @MoveModel => m_Wrapper.m_Keyboard_Preset2_MoveModel;
        /// <summary>
        /// Like every property here, this returns a different InputAction object from the preset 1
        /// property of the same name, so subscribing on one preset does not affect the other.
        /// </summary>
        public InputAction @RotateModel => m_Wrapper.m_Keyboard_Preset2_RotateModel;
        public InputAction @ZoomIn => m_Wrapper.m_Keyboard_Preset2_ZoomIn;
        public InputAction @ZoomOut => m_Wrapper.m_Keyboard_Preset2_ZoomOut;
        public InputAction @NavigateLeft => m_Wrapper.m_Keyboard_Preset2_NavigateLeft;
        public InputAction @NavigateRight => m_Wrapper.m_Keyboard_Preset2_NavigateRight;
        public InputAction @NavigateUp => m_Wrapper.m_Keyboard_Preset2_NavigateUp;
        public InputAction @NavigateDown => m_Wrapper.m_Keyboard_Preset2_NavigateDown;
        public InputAction @Options => m_Wrapper.m_Keyboard_Preset2_Options;
        public InputAction @Back => m_Wrapper.m_Keyboard_Preset2_Back;
        public InputAction @AnimationToggle => m_Wrapper.m_Keyboard_Preset2_AnimationToggle;
        public InputAction @DemoSettings => m_Wrapper.m_Keyboard_Preset2_DemoSettings;
        public InputAction @GlobalMenu => m_Wrapper.m_Keyboard_Preset2_GlobalMenu;
        public InputAction @Password => m_Wrapper.m_Keyboard_Preset2_Password;
        public InputAction @PasscodeBackKeyboard => m_Wrapper.m_Keyboard_Preset2_PasscodeBackKeyboard;
        public InputAction @PasscodeSelect => m_Wrapper.m_Keyboard_Preset2_PasscodeSelect;
        public InputAction @Debug => m_Wrapper.m_Keyboard_Preset2_Debug;
        public InputAction @OperationGuide => m_Wrapper.m_Keyboard_Preset2_OperationGuide;
        public InputAction @RealScale => m_Wrapper.m_Keyboard_Preset2_RealScale;
        public InputAction @TrueScale => m_Wrapper.m_Keyboard_Preset2_TrueScale;
        public InputAction @Select => m_Wrapper.m_Keyboard_Preset2_Select;
        public InputAction @DoubleTapSelect => m_Wrapper.m_Keyboard_Preset2_DoubleTapSelect;
        public InputAction @PrevModel => m_Wrapper.m_Keyboard_Preset2_PrevModel;
        public InputAction @NextModel => m_Wrapper.m_Keyboard_Preset2_NextModel;
        public InputAction @PagePrev => m_Wrapper.m_Keyboard_Preset2_PagePrev;
        public InputAction @PageNext => m_Wrapper.m_Keyboard_Preset2_PageNext;
        public InputAction @PageScroll => m_Wrapper.m_Keyboard_Preset2_PageScroll;
        /// <summary>
        /// In this preset the diorama selection actions are declared child first and prev last, the
        /// reverse of the order preset 1 unsubscribes them.
        /// </summary>
        public InputAction @DioramaModelsSelectVDChild => m_Wrapper.m_Keyboard_Preset2_DioramaModelsSelectVDChild;
        public InputAction @DioramaModelsSelectVDParent => m_Wrapper.m_Keyboard_Preset2_DioramaModelsSelectVDParent;
        public InputAction @DioramaModelsSelectNext => m_Wrapper.m_Keyboard_Preset2_DioramaModelsSelectNext;
        public InputAction @DioramaModelsSelectPrev => m_Wrapper.m_Keyboard_Preset2_DioramaModelsSelectPrev;
        /// <summary>
        /// The map for this preset; Enable, Disable and enabled all go through it, so switching
        /// this preset on or off touches every action listed above at once.
        /// </summary>
        public InputActionMap Get() { return m_Wrapper.m_Keyboard_Preset2; }
        /// <summary>
        /// Enable and Disable touch only the preset 2 map, so on the same wrapper this preset can
        /// be on or off regardless of the state of preset 1.
        /// </summary>
        public void Enable() { Get().Enable(); }
        /// <summary>
        /// Disable affects only this map and does not remove any subscribed handlers; the handlers
        /// stay attached for the next time the map is enabled.
        /// </summary>
        public void Disable() { Get().Disable(); }
        /// <summary>
        /// Reports the map's own state, so it reflects Enable and Disable calls made on the map
        /// directly as well as through this struct.
        /// </summary>
        public bool enabled => Get().enabled;
        /// <summary>
        /// Lets this struct be passed wherever an InputActionMap is expected; the conversion goes
        /// through Get and so uses the same wrapper.
        /// </summary>
        public static implicit operator InputActionMap(Keyboard_Preset2Actions set) { return set.Get(); }
    }
}
