/*
 * Groups one gamepad input action map's actions under named properties and lets a caller subscribe
 * one callback object to all of them. Each property and Get read straight through m_Wrapper, so
 * this struct keeps no action state of its own. Enable, Disable and the enabled flag all act on
 * the whole map returned by Get. AddCallbacks records the callback object in the wrapper's
 * interface list, then wires each of its handler methods to the started, performed and canceled
 * events of the matching action. Handlers only fire while the map is enabled, so a caller usually
 * adds callbacks and enables the map, in either order.
 */
using System;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;
public partial class PlayerInput : IInputActionCollection2, IDisposable
{
	public partial struct Gamepad_Preset1Actions
	{
		/// <summary>
		/// The ten passcode properties, one per digit, each return a field already held by the
		/// wrapper, so reading them costs no name lookup and yields the same InputAction instance
		/// every time.
		/// </summary>
		public InputAction PasscodeInput1 => m_Wrapper.m_Gamepad_Preset1_PasscodeInput1;

		public InputAction PasscodeInput2 => m_Wrapper.m_Gamepad_Preset1_PasscodeInput2;

		public InputAction PasscodeInput3 => m_Wrapper.m_Gamepad_Preset1_PasscodeInput3;

		public InputAction PasscodeInput4 => m_Wrapper.m_Gamepad_Preset1_PasscodeInput4;

		public InputAction PasscodeInput5 => m_Wrapper.m_Gamepad_Preset1_PasscodeInput5;

		public InputAction PasscodeInput6 => m_Wrapper.m_Gamepad_Preset1_PasscodeInput6;

		public InputAction PasscodeInput7 => m_Wrapper.m_Gamepad_Preset1_PasscodeInput7;

		public InputAction PasscodeInput8 => m_Wrapper.m_Gamepad_Preset1_PasscodeInput8;

		public InputAction PasscodeInput9 => m_Wrapper.m_Gamepad_Preset1_PasscodeInput9;

		public InputAction PasscodeInput0 => m_Wrapper.m_Gamepad_Preset1_PasscodeInput0;

		/// <summary>
		/// Like every property here, this can be read before the map is enabled; an action read
		/// that way exists but triggers no events.
		/// </summary>
		public InputAction Debug => m_Wrapper.m_Gamepad_Preset1_Debug;

		public InputAction OperationGuide => m_Wrapper.m_Gamepad_Preset1_OperationGuide;

		public InputAction RealScale => m_Wrapper.m_Gamepad_Preset1_RealScale;

		public InputAction TrueScale => m_Wrapper.m_Gamepad_Preset1_TrueScale;

		/// <summary>
		/// Select and DoubleTapSelect are distinct actions, so one physical press can drive both if
		/// their bindings overlap, and a handler for each may run.
		/// </summary>
		public InputAction Select => m_Wrapper.m_Gamepad_Preset1_Select;

		public InputAction DoubleTapSelect => m_Wrapper.m_Gamepad_Preset1_DoubleTapSelect;

		public InputAction PrevModel => m_Wrapper.m_Gamepad_Preset1_PrevModel;

		public InputAction NextModel => m_Wrapper.m_Gamepad_Preset1_NextModel;

		public InputAction PagePrev => m_Wrapper.m_Gamepad_Preset1_PagePrev;

		public InputAction PageNext => m_Wrapper.m_Gamepad_Preset1_PageNext;

		public InputAction PageScroll => m_Wrapper.m_Gamepad_Preset1_PageScroll;

		public InputAction DioramaModelsSelectPrev => m_Wrapper.m_Gamepad_Preset1_DioramaModelsSelectPrev;

		public InputAction DioramaModelsSelectNext => m_Wrapper.m_Gamepad_Preset1_DioramaModelsSelectNext;

		public InputAction DioramaModelsSelectVDParent => m_Wrapper.m_Gamepad_Preset1_DioramaModelsSelectVDParent;

		public InputAction DioramaModelsSelectVDChild => m_Wrapper.m_Gamepad_Preset1_DioramaModelsSelectVDChild;

		/// <summary>
		/// Returns the map itself rather than a copy, so enabling, disabling or editing what Get
		/// returns changes the map that the properties' actions belong to.
		/// </summary>
		public InputActionMap Get()
		{
			return m_Wrapper.m_Gamepad_Preset1;
		}

		/// <summary>
		/// Enabling the map turns on every action in it at once; individual actions are not toggled
		/// one by one here.
		/// </summary>
		public void Enable()
		{
			Get().Enable();
		}

		/// <summary>
		/// Disabling the whole map stops all of its actions together, so none of the subscribed
		/// handlers fire until Enable is called again.
		/// </summary>
		public void Disable()
		{
			Get().Disable();
		}

		/// <summary>
		/// Read live from the map on every access, so it reflects Enable or Disable calls made
		/// through any path, not only through this struct.
		/// </summary>
		public bool enabled => Get().enabled;

		/// <summary>
		/// Lets this struct be passed wherever an InputActionMap is expected; the conversion just
		/// calls Get, so the result is the same map.
		/// </summary>
		public static implicit operator InputActionMap(Gamepad_Preset1Actions set)
		{
			return set.Get();
		}

		/// <summary>
		/// Subscribes every handler of one callback object. There is no matching removal step in
		/// this file, so handlers added here stay attached to the actions until something else
		/// detaches them.
		/// </summary>
		public void AddCallbacks(IGamepad_Preset1Actions instance)
		{
			// A null instance is ignored, and so is one already in the list; without the Contains
			// check a second call would attach each handler again, and every phase would then
			// invoke it twice.
			if (instance == null || m_Wrapper.m_Gamepad_Preset1ActionsCallbackInterfaces.Contains(instance))
			{
				return;
			}
			// The instance is recorded before any event is attached, so the list of registered
			// objects and the attached handlers stay in step for each object that passes the
			// guard.
			m_Wrapper.m_Gamepad_Preset1ActionsCallbackInterfaces.Add(instance);
			// Each action feeds one handler method through all three phases, so that method
			// receives started, performed and canceled contexts alike and must look at the
			// context's phase itself to tell a press from a release.
			MoveModel.started += instance.OnMoveModel;
			MoveModel.performed += instance.OnMoveModel;
			MoveModel.canceled += instance.OnMoveModel;
			RotateModel.started += instance.OnRotateModel;
			RotateModel.performed += instance.OnRotateModel;
			RotateModel.canceled += instance.OnRotateModel;
			ZoomIn.started += instance.OnZoomIn;
			ZoomIn.performed += instance.OnZoomIn;
			ZoomIn.canceled += instance.OnZoomIn;
			ZoomOut.started += instance.OnZoomOut;
			ZoomOut.performed += instance.OnZoomOut;
			ZoomOut.canceled += instance.OnZoomOut;
			NavigateLeft.started += instance.OnNavigateLeft;
			NavigateLeft.performed += instance.OnNavigateLeft;
			NavigateLeft.canceled += instance.OnNavigateLeft;
			NavigateRight.started += instance.OnNavigateRight;
			NavigateRight.performed += instance.OnNavigateRight;
			NavigateRight.canceled += instance.OnNavigateRight;
			NavigateUp.started += instance.OnNavigateUp;
			NavigateUp.performed += instance.OnNavigateUp;
			NavigateUp.canceled += instance.OnNavigateUp;
			NavigateDown.started += instance.OnNavigateDown;
			NavigateDown.performed += instance.OnNavigateDown;
			NavigateDown.canceled += instance.OnNavigateDown;
			Options.started += instance.OnOptions;
			Options.performed += instance.OnOptions;
			Options.canceled += instance.OnOptions;
			Back.started += instance.OnBack;
			Back.performed += instance.OnBack;
			Back.canceled += instance.OnBack;
			AnimationToggle.started += instance.OnAnimationToggle;
			AnimationToggle.performed += instance.OnAnimationToggle;
			AnimationToggle.canceled += instance.OnAnimationToggle;
			DemoSettings.started += instance.OnDemoSettings;
			DemoSettings.performed += instance.OnDemoSettings;
			DemoSettings.canceled += instance.OnDemoSettings;
			GlobalMenu.started += instance.OnGlobalMenu;
			GlobalMenu.performed += instance.OnGlobalMenu;
			GlobalMenu.canceled += instance.OnGlobalMenu;
			Password.started += instance.OnPassword;
			Password.performed += instance.OnPassword;
			Password.canceled += instance.OnPassword;
			PasscodeBackGamepad.started += instance.OnPasscodeBackGamepad;
			PasscodeBackGamepad.performed += instance.OnPasscodeBackGamepad;
			PasscodeBackGamepad.canceled += instance.OnPasscodeBackGamepad;
			PasscodeSelect.started += instance.OnPasscodeSelect;
			PasscodeSelect.performed += instance.OnPasscodeSelect;
			PasscodeSelect.canceled += instance.OnPasscodeSelect;
			// Every digit gets its own action and its own handler, so a digit's value is known
			// from which handler runs, not from data read off the context.
			PasscodeInput1.started += instance.OnPasscodeInput1;
			PasscodeInput1.performed += instance.OnPasscodeInput1;
			PasscodeInput1.canceled += instance.OnPasscodeInput1;
			PasscodeInput2.started += instance.OnPasscodeInput2;
			PasscodeInput2.performed += instance.OnPasscodeInput2;
			PasscodeInput2.canceled += instance.OnPasscodeInput2;
			PasscodeInput3.started += instance.OnPasscodeInput3;
			PasscodeInput3.performed += instance.OnPasscodeInput3;
			PasscodeInput3.canceled += instance.OnPasscodeInput3;
			PasscodeInput4.started += instance.OnPasscodeInput4;
			PasscodeInput4.performed += instance.OnPasscodeInput4;
			PasscodeInput4.canceled += instance.OnPasscodeInput4;
			PasscodeInput5.started += instance.OnPasscodeInput5;
			PasscodeInput5.performed += instance.OnPasscodeInput5;
			PasscodeInput5.canceled += instance.OnPasscodeInput5;
			PasscodeInput6.started += instance.OnPasscodeInput6;
			PasscodeInput6.performed += instance.OnPasscodeInput6;
			PasscodeInput6.canceled += instance.OnPasscodeInput6;
			PasscodeInput7.started += instance.OnPasscodeInput7;
			PasscodeInput7.performed += instance.OnPasscodeInput7;
			PasscodeInput7.canceled += instance.OnPasscodeInput7;
			PasscodeInput8.started += instance.OnPasscodeInput8;
			PasscodeInput8.performed += instance.OnPasscodeInput8;
			PasscodeInput8.canceled += instance.OnPasscodeInput8;
			PasscodeInput9.started += instance.OnPasscodeInput9;
			PasscodeInput9.performed += instance.OnPasscodeInput9;
			PasscodeInput9.canceled += instance.OnPasscodeInput9;
			PasscodeInput0.started += instance.OnPasscodeInput0;
			PasscodeInput0.performed += instance.OnPasscodeInput0;
			PasscodeInput0.canceled += instance.OnPasscodeInput0;
			// These subscriptions use the same three-phase pattern as every other action, so a
			// handler here also sees the canceled phase when its control is released.
			Debug.started += instance.OnDebug;
			Debug.performed += instance.OnDebug;
			Debug.canceled += instance.OnDebug;
			OperationGuide.started += instance.OnOperationGuide;
			OperationGuide.performed += instance.OnOperationGuide;
			OperationGuide.canceled += instance.OnOperationGuide;
			RealScale.started += instance.OnRealScale;
			RealScale.performed += instance.OnRealScale;
			RealScale.canceled += instance.OnRealScale;
			TrueScale.started += instance.OnTrueScale;
			TrueScale.performed += instance.OnTrueScale;
			TrueScale.canceled += instance.OnTrueScale;
			Select.started += instance.OnSelect;
			Select.performed += instance.OnSelect;
			Select.canceled += instance.OnSelect;
			DoubleTapSelect.started += instance.OnDoubleTapSelect;
			DoubleTapSelect.performed += instance.OnDoubleTapSelect;
			DoubleTapSelect.canceled += instance.OnDoubleTapSelect;
			PrevModel.started += instance.OnPrevModel;
			PrevModel.performed += instance.OnPrevModel;
			PrevModel.canceled += instance.OnPrevModel;
			NextModel.started += instance.OnNextModel;
			NextModel.performed += instance.OnNextModel;
			NextModel.canceled += instance.OnNextModel;
			PagePrev.started += instance.OnPagePrev;
			PagePrev.performed += instance.OnPagePrev;
			PagePrev.canceled += instance.OnPagePrev;
			PageNext.started += instance.OnPageNext;
			PageNext.performed += instance.OnPageNext;
			PageNext.canceled += instance.OnPageNext;
			PageScroll.started += instance.OnPageScroll;
			PageScroll.performed += instance.OnPageScroll;
			PageScroll.canceled += instance.OnPageScroll;
			// The four diorama selection actions follow the same wiring; each handler stays
			// subscribed to its action for as long as this callback object remains registered.
			DioramaModelsSelectPrev.started += instance.OnDioramaModelsSelectPrev;
			DioramaModelsSelectPrev.performed += instance.OnDioramaModelsSelectPrev;
			DioramaModelsSelectPrev.canceled += instance.OnDioramaModelsSelectPrev;
			DioramaModelsSelectNext.started += instance.OnDioramaModelsSelectNext;
			DioramaModelsSelectNext.performed += instance.OnDioramaModelsSelectNext;
			DioramaModelsSelectNext.canceled += instance.OnDioramaModelsSelectNext;
			DioramaModelsSelectVDParent.started += instance.OnDioramaModelsSelectVDParent;
			DioramaModelsSelectVDParent.performed += instance.OnDioramaModelsSelectVDParent;
			DioramaModelsSelectVDParent.canceled += instance.OnDioramaModelsSelectVDParent;
			// This is the last action wired, so once this line runs the callback object is fully
			// attached to every action subscribed in this method.
			DioramaModelsSelectVDChild.started += instance.OnDioramaModelsSelectVDChild;
			DioramaModelsSelectVDChild.performed += instance.OnDioramaModelsSelectVDChild;
			DioramaModelsSelectVDChild.canceled += instance.OnDioramaModelsSelectVDChild;
		}
	}
}
