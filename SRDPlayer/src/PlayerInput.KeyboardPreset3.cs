/*
 * Groups a keyboard action map's input actions behind small struct views on the owning
 * @PlayerInput, and manages which callback objects receive their events. Keyboard_Preset3Actions
 * resolves each property to an action field on the wrapper. It forwards Enable, Disable and
 * enabled to the map returned by Get. It also keeps a collection of registered
 * IKeyboard_Preset3Actions objects on the wrapper in step with the handlers attached to each
 * action. AddCallbacks records an object and attaches its handlers, RemoveCallbacks detaches one,
 * and SetCallbacks detaches all before attaching a single new one. Keyboard_Preset4Actions maps
 * the same action names to the wrapper's Preset4 fields.
 */
using System;
using UnityEngine.InputSystem;

public partial class @PlayerInput: IInputActionCollection2, IDisposable
{
        public partial struct Keyboard_Preset3Actions
        {
            /// <summary>
            /// Each property reads the wrapper field on every access, so it returns whatever action
            /// the wrapper holds at that moment; the struct itself stores no actions.
            /// </summary>
            public InputAction @DioramaModelsSelectNext => m_Wrapper.m_Keyboard_Preset3_DioramaModelsSelectNext;
            public InputAction @DioramaModelsSelectVDParent => m_Wrapper.m_Keyboard_Preset3_DioramaModelsSelectVDParent;
            public InputAction @DioramaModelsSelectVDChild => m_Wrapper.m_Keyboard_Preset3_DioramaModelsSelectVDChild;
            /// <summary>
            /// All map-level members go through Get, so enabling or disabling here affects every
            /// action in the m_Keyboard_Preset3 map at once, including any that have no property on
            /// this struct.
            /// </summary>
            public InputActionMap Get() { return m_Wrapper.m_Keyboard_Preset3; }
            public void Enable() { Get().Enable(); }
            /// <summary>
            /// Disabling the map does not detach any handlers; registered callback objects stay in
            /// the collection and receive events again once the map is re-enabled.
            /// </summary>
            public void Disable() { Get().Disable(); }
            /// <summary>
            /// Reports the live state of the map rather than a value cached in the struct.
            /// </summary>
            public bool enabled => Get().enabled;
            /// <summary>
            /// Lets the struct be passed wherever an InputActionMap is expected; the conversion
            /// just calls Get, so it yields the same map instance the wrapper holds.
            /// </summary>
            public static implicit operator InputActionMap(Keyboard_Preset3Actions set) { return set.Get(); }
            /// <summary>
            /// Registers one callback object for every action in the map. The collection on the
            /// wrapper is updated before any handler is attached, and that collection is the record
            /// RemoveCallbacks and SetCallbacks later rely on to decide what to detach.
            /// </summary>
            public void AddCallbacks(IKeyboard_Preset3Actions instance)
            {
                // A null instance is ignored, and so is one already in the collection. Without the
                // Contains check, a second call with the same object would attach every handler
                // twice, so each input would reach it twice, and a single RemoveCallbacks would
                // detach only one of the two subscriptions.
                if (instance == null || m_Wrapper.m_Keyboard_Preset3ActionsCallbackInterfaces.Contains(instance)) return;
                m_Wrapper.m_Keyboard_Preset3ActionsCallbackInterfaces.Add(instance);
                // Each handler is attached to started, performed and canceled, so the same method
                // runs for all three phases of an action. For example, one press and release of a
                // button can reach OnMoveModel three times, and the handler has to read the phase
                // from the callback context if it needs to know which one fired.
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
                // The four DioramaModelsSelect actions follow the same three-phase pattern. Any
                // action added to the interface needs matching lines here and in
                // UnregisterCallbacks; otherwise its handler is either never called or never
                // detached.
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
            /// Mirrors the subscription block in AddCallbacks, detaching the same handler from the
            /// same three phases of each action. It does not touch the collection, so callers must
            /// keep the collection consistent themselves. The instance must not be null, since
            /// forming a delegate from a null instance throws. Both callers only pass objects that
            /// came out of the collection, which AddCallbacks never fills with null.
            /// </summary>
            private void UnregisterCallbacks(IKeyboard_Preset3Actions instance)
            {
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
                // Kept in the same order as AddCallbacks so the two lists can be compared line by
                // line when an action is added or removed.
                @DioramaModelsSelectVDChild.started -= instance.OnDioramaModelsSelectVDChild;
                @DioramaModelsSelectVDChild.performed -= instance.OnDioramaModelsSelectVDChild;
                @DioramaModelsSelectVDChild.canceled -= instance.OnDioramaModelsSelectVDChild;
            }

            /// <summary>
            /// Handlers are detached only when Remove reports that the object was actually in the
            /// collection. As a result, removing an unknown or null instance, or removing the same
            /// one twice, does nothing.
            /// </summary>
            public void RemoveCallbacks(IKeyboard_Preset3Actions instance)
            {
                if (m_Wrapper.m_Keyboard_Preset3ActionsCallbackInterfaces.Remove(instance))
                    UnregisterCallbacks(instance);
            }

            /// <summary>
            /// Replaces every registered callback object with at most one. Handlers are detached
            /// while iterating, and the collection is cleared only after the loop finishes, so it
            /// is never modified while being enumerated. Passing null leaves no object registered,
            /// because AddCallbacks ignores null.
            /// </summary>
            public void SetCallbacks(IKeyboard_Preset3Actions instance)
            {
                foreach (var item in m_Wrapper.m_Keyboard_Preset3ActionsCallbackInterfaces)
                    UnregisterCallbacks(item);
                // Clearing here rather than removing items inside the loop avoids changing the
                // collection during the foreach.
                m_Wrapper.m_Keyboard_Preset3ActionsCallbackInterfaces.Clear();
                // Runs after Clear, so the Contains check in AddCallbacks cannot reject an
                // instance that was registered before. Re-setting the same object therefore
                // detaches its handlers, then attaches them again exactly once.
                AddCallbacks(instance);
            }
        }
        public partial struct Keyboard_Preset4Actions
        {
            /// <summary>
            /// The only state of the struct is this wrapper reference. Copies of the struct share
            /// it, so every copy resolves to the same actions and the same wrapper fields.
            /// </summary>
            private @PlayerInput m_Wrapper;
            /// <summary>
            /// The wrapper is not checked. With a null wrapper, construction succeeds, but the
            /// first property access throws a NullReferenceException.
            /// </summary>
            public Keyboard_Preset4Actions(@PlayerInput wrapper) { m_Wrapper = wrapper; }
            /// <summary>
            /// As with the Preset3 properties, each getter reads the wrapper field on every access.
            /// These getters resolve to the m_Keyboard_Preset4_ fields rather than the Preset3
            /// ones, so a property with the same name on the two structs reads a different field.
            /// </summary>
            public InputAction @MoveModel => m_Wrapper.m_Keyboard_Preset4_MoveModel;
            public InputAction @RotateModel => m_Wrapper.m_Keyboard_Preset4_RotateModel;
            public InputAction @ZoomIn => m_Wrapper.m_Keyboard_Preset4_ZoomIn;
            public InputAction @ZoomOut => m_Wrapper.m_Keyboard_Preset4_ZoomOut;
            public InputAction @NavigateLeft => m_Wrapper.m_Keyboard_Preset4_NavigateLeft;
            public InputAction @NavigateRight => m_Wrapper.m_Keyboard_Preset4_NavigateRight;
            public InputAction @NavigateUp => m_Wrapper.m_Keyboard_Preset4_NavigateUp;
            public InputAction @NavigateDown => m_Wrapper.m_Keyboard_Preset4_NavigateDown;
            public InputAction @Options => m_Wrapper.m_Keyboard_Preset4_Options;
            public InputAction @Back => m_Wrapper.m_Keyboard_Preset4_Back;
            public InputAction @AnimationToggle => m_Wrapper.m_Keyboard_Preset4_AnimationToggle;
            public InputAction @DemoSettings => m_Wrapper.m_Keyboard_Preset4_DemoSettings;
            public InputAction @GlobalMenu => m_Wrapper.m_Keyboard_Preset4_GlobalMenu;
            public InputAction @Password => m_Wrapper.m_Keyboard_Preset4_Password;
            public InputAction @PasscodeBackKeyboard => m_Wrapper.m_Keyboard_Preset4_PasscodeBackKeyboard;
            public InputAction @PasscodeSelect => m_Wrapper.m_Keyboard_Preset4_PasscodeSelect;
            public InputAction @Debug => m_Wrapper.m_Keyboard_Preset4_Debug;
            public InputAction @OperationGuide => m_Wrapper.m_Keyboard_Preset4_OperationGuide;
            public InputAction @RealScale => m_Wrapper.m_Keyboard_Preset4_RealScale;
            public InputAction @TrueScale => m_Wrapper.m_Keyboard_Preset4_TrueScale;
            public InputAction @Select => m_Wrapper.m_Keyboard_Preset4_Select;
            public InputAction @DoubleTapSelect => m_Wrapper.m_Keyboard_Preset4_DoubleTapSelect;
        }
}
