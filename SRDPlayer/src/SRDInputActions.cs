/*
 * Wraps an InputActionAsset parsed from embedded JSON and exposes it through the
 * IInputActionCollection2 members, each of which passes straight to the asset. The constructor
 * builds the asset and caches the map and its two actions, and the PlayerActions struct reads
 * those cached fields back through the wrapper. Enable before reading values, and call Dispose
 * when done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;

/// <summary>
/// Input wrapper of the focus prototypes: one map "Player" with a Vector2 Move and a Fire button.
/// </summary>
public partial class @SRDInputActions : IInputActionCollection2, IDisposable
{
    public InputActionAsset asset { get; }

    public @SRDInputActions()
    {
        // Move reads the gamepad's left stick or a 2DVector composite of W, S, A and D; Fire is
        // the gamepad's south button or Space. No control schemes are defined, so controlSchemes
        // is empty.
        asset = InputActionAsset.FromJson(@"{
  ""name"": ""SRDInputActions"",
  ""maps"": [
    {
      ""name"": ""Player"",
      ""actions"": [
        {""name"": ""Move"", ""type"": ""Value"", ""expectedControlType"": ""Vector2""},
        {""name"": ""Fire"", ""type"": ""Button"", ""expectedControlType"": ""Button""}
      ],
      ""bindings"": [
        {""path"": ""<Gamepad>/leftStick"", ""action"": ""Move""},
        {""name"": ""2DVector"", ""path"": ""2DVector"", ""action"": ""Move"", ""isComposite"": true},
        {""name"": ""up"", ""path"": ""<Keyboard>/w"", ""action"": ""Move"", ""isPartOfComposite"": true},
        {""name"": ""down"", ""path"": ""<Keyboard>/s"", ""action"": ""Move"", ""isPartOfComposite"": true},
        {""name"": ""left"", ""path"": ""<Keyboard>/a"", ""action"": ""Move"", ""isPartOfComposite"": true},
        {""name"": ""right"", ""path"": ""<Keyboard>/d"", ""action"": ""Move"", ""isPartOfComposite"": true},
        {""path"": ""<Gamepad>/buttonSouth"", ""action"": ""Fire""},
        {""path"": ""<Keyboard>/space"", ""action"": ""Fire""}
      ]
    }
  ],
  ""controlSchemes"": []
}");
        // Player
        m_Player = asset.FindActionMap("Player", throwIfNotFound: true);
        // throwIfNotFound makes a renamed action fail here in the constructor rather than later as
        // a null reference.
        m_Player_Move = m_Player.FindAction("Move", throwIfNotFound: true);
        m_Player_Fire = m_Player.FindAction("Fire", throwIfNotFound: true);
    }

    public void Dispose()
    {
        // Destroys the Unity asset that owns the cached map and actions, so the wrapper must not
        // be used afterwards.
        UnityEngine.Object.Destroy(asset);
    }

    /// <summary>
    /// A null mask clears the binding filter.
    /// </summary>
    public InputBinding? bindingMask
    {
        get => asset.bindingMask;
        set => asset.bindingMask = value;
    }

    public ReadOnlyArray<InputDevice>? devices
    {
        get => asset.devices;
        set => asset.devices = value;
    }

    public ReadOnlyArray<InputControlScheme> controlSchemes => asset.controlSchemes;

    public bool Contains(InputAction action)
    {
        return asset.Contains(action);
    }

    public IEnumerator<InputAction> GetEnumerator()
    {
        return asset.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public void Enable()
    {
        asset.Enable();
    }

    public void Disable()
    {
        asset.Disable();
    }

    public IEnumerable<InputBinding> bindings => asset.bindings;

    public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
    {
        return asset.FindAction(actionNameOrId, throwIfNotFound);
    }

    public int FindBinding(InputBinding bindingMask, out InputAction action)
    {
        return asset.FindBinding(bindingMask, out action);
    }

    // Player
    private readonly InputActionMap m_Player;
    private readonly InputAction m_Player_Move;
    private readonly InputAction m_Player_Fire;
    public struct PlayerActions
    {
        private @SRDInputActions m_Wrapper;
        public PlayerActions(@SRDInputActions wrapper) { m_Wrapper = wrapper; }
        public InputAction @Move => m_Wrapper.m_Player_Move;
        public InputAction @Fire => m_Wrapper.m_Player_Fire;
        public InputActionMap Get() { return m_Wrapper.m_Player; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public bool enabled => Get().enabled;
        /// <summary>
        /// Lets a PlayerActions value be passed wherever an InputActionMap is expected.
        /// </summary>
        public static implicit operator InputActionMap(PlayerActions set) { return set.Get(); }
    }
    /// <summary>
    /// Each read makes a new PlayerActions struct over the same cached map and actions, so all
    /// copies see the same enabled state.
    /// </summary>
    public PlayerActions @Player => new PlayerActions(this);
}
