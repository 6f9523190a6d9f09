/*
 * Subscribes one callback object to every action of the Gamepad_Preset2 action map, so that object
 * receives the started, performed and canceled phases of each gamepad action through its matching
 * On method. AddCallbacks first records the object in a list kept on the enclosing PlayerInput,
 * reached through m_Wrapper. That list is shared by every call on this map. It then attaches the
 * same handler to all three phase events of each action. Because all three phases reach one
 * method, each handler must read the phase from its InputAction.CallbackContext to tell press,
 * update and release apart.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;

public partial class PlayerInput : IInputActionCollection2, IDisposable
{
    public partial struct Gamepad_Preset2Actions
    {
        /// <summary>
        /// Registers the instance as a listener for every action in this map. Nothing is returned.
        /// The result is only the added list entry and the event subscriptions.
        /// </summary>
        public void AddCallbacks(IGamepad_Preset2Actions instance)
        {
            // A null instance returns before anything changes. So does an instance already in the
            // list. Without the Contains check, a second call would subscribe the same handlers
            // again, and each phase would invoke that handler twice.
            if (instance == null || m_Wrapper.m_Gamepad_Preset2ActionsCallbackInterfaces.Contains(instance)) return;
            // The instance is recorded before any subscription happens. After this line, the list
            // holds exactly the instances whose handlers were attached by this method.
            m_Wrapper.m_Gamepad_Preset2ActionsCallbackInterfaces.Add(instance);
            // The @ prefix only marks a verbatim identifier. None of these names is a C# keyword,
            // so MoveModel and @MoveModel refer to the same member. Each event invokes its
            // subscribers in the order they were added. With two registered instances A then B,
            // MoveModel.started calls A.OnMoveModel before B.OnMoveModel.
            @MoveModel.started += instance.OnMoveModel;
            @MoveModel.performed += instance.OnMoveModel;
            @MoveModel.canceled += instance.OnMoveModel;
            @RotateModel.started += instance.OnRotateModel;
            @RotateModel.performed += instance.OnRotateModel;
            @RotateModel.canceled += instance.OnRotateModel;
            // ZoomIn and ZoomOut are separate actions with separate handlers. A listener therefore
            // gets no single signed zoom value from this map.
            @ZoomIn.started += instance.OnZoomIn;
            @ZoomIn.performed += instance.OnZoomIn;
            @ZoomIn.canceled += instance.OnZoomIn;
            @ZoomOut.started += instance.OnZoomOut;
            @ZoomOut.performed += instance.OnZoomOut;
            @ZoomOut.canceled += instance.OnZoomOut;
            // Each of the four navigation directions is its own action. A handler sees only its
            // own direction's phases and never a combined vector.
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
            // Password and the passcode actions below follow the same three-phase pattern. Any
            // handler that should act once per press must filter on the context phase, or it will
            // run on started, performed and canceled alike.
            @Password.started += instance.OnPassword;
            @Password.performed += instance.OnPassword;
            @Password.canceled += instance.OnPassword;
            @PasscodeBackGamepad.started += instance.OnPasscodeBackGamepad;
            @PasscodeBackGamepad.performed += instance.OnPasscodeBackGamepad;
            @PasscodeBackGamepad.canceled += instance.OnPasscodeBackGamepad;
            @PasscodeSelect.started += instance.OnPasscodeSelect;
            @PasscodeSelect.performed += instance.OnPasscodeSelect;
            @PasscodeSelect.canceled += instance.OnPasscodeSelect;
            // Each digit has its own action and handler. The digits are subscribed in the order 1
            // through 9 and then 0. That order only affects the order of subscription, not which
            // handler receives which digit.
            @PasscodeInput1.started += instance.OnPasscodeInput1;
            @PasscodeInput1.performed += instance.OnPasscodeInput1;
            @PasscodeInput1.canceled += instance.OnPasscodeInput1;
            @PasscodeInput2.started += instance.OnPasscodeInput2;
            @PasscodeInput2.performed += instance.OnPasscodeInput2;
            @PasscodeInput2.canceled += instance.OnPasscodeInput2;
            @PasscodeInput3.started += instance.OnPasscodeInput3;
            @PasscodeInput3.performed += instance.OnPasscodeInput3;
            @PasscodeInput3.canceled += instance.OnPasscodeInput3;
            @PasscodeInput4.started += instance.OnPasscodeInput4;
            @PasscodeInput4.performed += instance.OnPasscodeInput4;
            @PasscodeInput4.canceled += instance.OnPasscodeInput4;
            @PasscodeInput5.started += instance.OnPasscodeInput5;
            @PasscodeInput5.performed += instance.OnPasscodeInput5;
            @PasscodeInput5.canceled += instance.OnPasscodeInput5;
            @PasscodeInput6.started += instance.OnPasscodeInput6;
            @PasscodeInput6.performed += instance.OnPasscodeInput6;
            @PasscodeInput6.canceled += instance.OnPasscodeInput6;
            @PasscodeInput7.started += instance.OnPasscodeInput7;
            @PasscodeInput7.performed += instance.OnPasscodeInput7;
            @PasscodeInput7.canceled += instance.OnPasscodeInput7;
            @PasscodeInput8.started += instance.OnPasscodeInput8;
            @PasscodeInput8.performed += instance.OnPasscodeInput8;
            @PasscodeInput8.canceled += instance.OnPasscodeInput8;
            @PasscodeInput9.started += instance.OnPasscodeInput9;
            @PasscodeInput9.performed += instance.OnPasscodeInput9;
            @PasscodeInput9.canceled += instance.OnPasscodeInput9;
            @PasscodeInput0.started += instance.OnPasscodeInput0;
            @PasscodeInput0.performed += instance.OnPasscodeInput0;
            @PasscodeInput0.canceled += instance.OnPasscodeInput0;
            // Debug is wired exactly like every other action. Registering an instance therefore
            // always subscribes its OnDebug handler too.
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
            // Select and DoubleTapSelect are distinct actions that deliver to distinct handlers.
            // Whether one gamepad press reaches both depends on their bindings, which this method
            // does not set.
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
            // The diorama selection actions come in pairs: Prev/Next and VDParent/VDChild. Each
            // direction has its own handler.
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
            // This is the last subscription, so every action in the map is now wired to the
            // instance. The method has no failure path after the guard. The list entry and all
            // subscriptions are added together in one call.
            @DioramaModelsSelectVDChild.canceled += instance.OnDioramaModelsSelectVDChild;
        }
    }
}
