// Stand-in for the Unity Input System (UnityEngine.InputSystem): actions bound to control paths, raising started/performed/canceled.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button,
        PassThrough
    }

    public enum InputActionPhase
    {
        Disabled,
        Waiting,
        Started,
        Performed,
        Canceled
    }

    public sealed class InputAction
    {
        private readonly Dictionary<string, List<InputControl>> m_ControlCache = new Dictionary<string, List<InputControl>>();
        private int m_CacheVersion = -1;
        internal readonly List<InputBinding> m_Bindings = new List<InputBinding>();
        internal InputActionMap m_ActionMap;

        private object m_Value;
        private object m_LastPerformedValue;
        private float m_Magnitude;
        private bool m_Actuated;
        private int m_PressedUpdate = -1;
        private int m_ReleasedUpdate = -1;
        private int m_PerformedUpdate = -1;
        private double m_StartTime;
        private double m_PressTime;
        private double m_ReleaseTime;
        private int m_TapCount;
        private bool m_HoldPerformed;

        public string name { get; }
        public InputActionType type { get; }
        public Guid id { get; }
        public string expectedControlType { get; set; }
        public string processors { get; }
        public string interactions { get; }
        public InputActionMap actionMap => m_ActionMap;
        public bool enabled { get; private set; }
        public InputActionPhase phase { get; private set; } = InputActionPhase.Disabled;
        public InputControl activeControl { get; private set; }
        public bool triggered => WasPerformedThisFrame();
        public bool inProgress => phase == InputActionPhase.Started || phase == InputActionPhase.Performed;
        public ReadOnlyArray<InputBinding> bindings => new ReadOnlyArray<InputBinding>(m_Bindings.ToArray());

        public ReadOnlyArray<InputControl> controls
        {
            get
            {
                List<InputControl> result = new List<InputControl>();
                foreach (InputBinding binding in m_Bindings)
                {
                    if (binding.isComposite || !IsActive(binding))
                        continue;
                    foreach (InputControl control in Resolve(binding.effectivePath))
                    {
                        if (!result.Contains(control))
                            result.Add(control);
                    }
                }
                return new ReadOnlyArray<InputControl>(result.ToArray());
            }
        }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public InputAction(string name = null, InputActionType type = default, string binding = null,
            string interactions = null, string processors = null, string expectedControlType = null)
            : this(name, type, Guid.NewGuid(), expectedControlType, processors, interactions)
        {
            if (!string.IsNullOrEmpty(binding))
                m_Bindings.Add(new InputBinding(binding, name));
        }

        internal InputAction(string name, InputActionType type, Guid id, string expectedControlType, string processors, string interactions)
        {
            this.name = name;
            this.type = type;
            this.id = id;
            this.expectedControlType = expectedControlType;
            this.processors = processors;
            this.interactions = interactions;
        }

        public void Enable()
        {
            if (enabled)
                return;
            InputSystem.EnsureInitialized();
            enabled = true;
            phase = InputActionPhase.Waiting;
            ResetRuntime();
            object value = Evaluate(out _, out _, out float magnitude);
            m_Actuated = type == InputActionType.Button && magnitude >= InputSystem.kPressPoint;
            if (type == InputActionType.PassThrough)
                m_LastPerformedValue = value;
            InputSystem.s_EnabledActions.Add(this);
        }

        public void Disable()
        {
            if (!enabled)
                return;
            bool wasInProgress = inProgress;
            enabled = false;
            InputSystem.s_EnabledActions.Remove(this);
            if (wasInProgress)
                Fire(InputActionPhase.Canceled, DefaultValue(), activeControl);
            phase = InputActionPhase.Disabled;
            ResetRuntime();
        }

        private void ResetRuntime()
        {
            m_Value = null;
            m_LastPerformedValue = null;
            m_Magnitude = 0;
            m_Actuated = false;
            m_TapCount = 0;
            m_HoldPerformed = false;
            activeControl = null;
        }

        public TValue ReadValue<TValue>() where TValue : struct
        {
            if (!enabled || !inProgress)
                return default;
            return InputValues.Convert<TValue>(m_Value);
        }

        public object ReadValueAsObject()
        {
            return enabled && inProgress ? m_Value : null;
        }

        public bool IsPressed()
        {
            return enabled && m_Magnitude >= InputSystem.kPressPoint;
        }

        public bool WasPressedThisFrame()
        {
            return enabled && m_PressedUpdate == InputSystem.s_UpdateCount;
        }

        public bool WasReleasedThisFrame()
        {
            return enabled && m_ReleasedUpdate == InputSystem.s_UpdateCount;
        }

        public bool WasPerformedThisFrame()
        {
            return enabled && m_PerformedUpdate == InputSystem.s_UpdateCount;
        }

        public override string ToString()
        {
            return m_ActionMap != null ? m_ActionMap.name + "/" + name : name;
        }

        internal void Process()
        {
            if (!enabled)
                return;
            object value = Evaluate(out InputControl control, out bool hasValue, out float magnitude);
            double time = InputSystem.s_Time;
            bool actuated = magnitude >= InputSystem.kPressPoint;
            bool wasActuated = m_Actuated;
            if (actuated != wasActuated)
            {
                if (actuated)
                    m_PressedUpdate = InputSystem.s_UpdateCount;
                else
                    m_ReleasedUpdate = InputSystem.s_UpdateCount;
            }
            m_Actuated = actuated;
            m_Magnitude = magnitude;
            if (control != null)
                activeControl = control;
            m_Value = value;

            string interaction = FirstInteraction(out Dictionary<string, float> parameters);
            if (interaction != null)
            {
                ProcessInteraction(interaction, parameters, actuated, wasActuated, value, time);
                return;
            }

            switch (type)
            {
                case InputActionType.Button:
                    if (actuated && !wasActuated)
                    {
                        m_StartTime = time;
                        Fire(InputActionPhase.Started, value, activeControl);
                        Fire(InputActionPhase.Performed, value, activeControl);
                    }
                    else if (!actuated && wasActuated)
                    {
                        Fire(InputActionPhase.Canceled, DefaultValue(), activeControl);
                        phase = InputActionPhase.Waiting;
                    }
                    break;
                case InputActionType.PassThrough:
                    if (!Equals(value, m_LastPerformedValue))
                    {
                        m_LastPerformedValue = value;
                        Fire(InputActionPhase.Performed, value, activeControl);
                    }
                    break;
                default:
                    bool nonZero = hasValue && magnitude > 0;
                    if (nonZero)
                    {
                        if (phase == InputActionPhase.Waiting)
                        {
                            m_StartTime = time;
                            Fire(InputActionPhase.Started, value, activeControl);
                        }
                        if (!Equals(value, m_LastPerformedValue))
                        {
                            m_LastPerformedValue = value;
                            Fire(InputActionPhase.Performed, value, activeControl);
                            if (enabled)
                                phase = InputActionPhase.Started;
                        }
                    }
                    else if (phase != InputActionPhase.Waiting)
                    {
                        m_LastPerformedValue = null;
                        Fire(InputActionPhase.Canceled, DefaultValue(), activeControl);
                        if (enabled)
                            phase = InputActionPhase.Waiting;
                    }
                    break;
            }
        }

        private void ProcessInteraction(string interaction, Dictionary<string, float> parameters, bool actuated, bool wasActuated, object value, double time)
        {
            bool pressed = actuated && !wasActuated;
            bool released = !actuated && wasActuated;
            switch (interaction.ToLowerInvariant())
            {
                case "hold":
                {
                    float duration = Param(parameters, "duration", 0.4f);
                    if (pressed)
                    {
                        m_PressTime = time;
                        m_HoldPerformed = false;
                        Fire(InputActionPhase.Started, value, activeControl);
                    }
                    else if (released)
                    {
                        m_HoldPerformed = false;
                        Cancel();
                    }
                    else if (actuated && !m_HoldPerformed && phase == InputActionPhase.Started && time - m_PressTime >= duration)
                    {
                        m_HoldPerformed = true;
                        Fire(InputActionPhase.Performed, value, activeControl);
                    }
                    break;
                }
                case "tap":
                {
                    float duration = Param(parameters, "duration", 0.2f);
                    if (pressed)
                    {
                        m_PressTime = time;
                        Fire(InputActionPhase.Started, value, activeControl);
                    }
                    else if (released && phase == InputActionPhase.Started)
                    {
                        if (time - m_PressTime <= duration)
                        {
                            Fire(InputActionPhase.Performed, value, activeControl);
                            phase = enabled ? InputActionPhase.Waiting : phase;
                        }
                        else
                            Cancel();
                    }
                    else if (actuated && phase == InputActionPhase.Started && time - m_PressTime > duration)
                        Cancel();
                    break;
                }
                case "multitap":
                {
                    int tapCount = (int)Param(parameters, "tapCount", 2);
                    float tapTime = Param(parameters, "tapTime", 0.2f);
                    float tapDelay = Param(parameters, "tapDelay", 0.75f);
                    if (pressed)
                    {
                        if (m_TapCount == 0)
                            Fire(InputActionPhase.Started, value, activeControl);
                        m_PressTime = time;
                    }
                    else if (released && phase == InputActionPhase.Started)
                    {
                        if (time - m_PressTime <= tapTime)
                        {
                            m_TapCount++;
                            m_ReleaseTime = time;
                            if (m_TapCount >= tapCount)
                            {
                                m_TapCount = 0;
                                Fire(InputActionPhase.Performed, 1f, activeControl);
                                phase = enabled ? InputActionPhase.Waiting : phase;
                            }
                        }
                        else
                        {
                            m_TapCount = 0;
                            Cancel();
                        }
                    }
                    else if (phase == InputActionPhase.Started)
                    {
                        bool heldTooLong = actuated && time - m_PressTime > tapTime;
                        bool waitedTooLong = !actuated && m_TapCount > 0 && time - m_ReleaseTime > tapDelay;
                        if (heldTooLong || waitedTooLong)
                        {
                            m_TapCount = 0;
                            Cancel();
                        }
                    }
                    break;
                }
                case "press":
                {
                    int behavior = (int)Param(parameters, "behavior", 0);
                    if (pressed)
                    {
                        m_StartTime = time;
                        Fire(InputActionPhase.Started, value, activeControl);
                        if (behavior != 1)
                            Fire(InputActionPhase.Performed, value, activeControl);
                    }
                    else if (released)
                    {
                        if (behavior != 0)
                        {
                            Fire(InputActionPhase.Performed, value, activeControl);
                            phase = enabled ? InputActionPhase.Waiting : phase;
                        }
                        else
                            Cancel();
                    }
                    break;
                }
                default:
                    if (pressed)
                    {
                        Fire(InputActionPhase.Started, value, activeControl);
                        Fire(InputActionPhase.Performed, value, activeControl);
                    }
                    else if (released)
                        Cancel();
                    break;
            }
        }

        private void Cancel()
        {
            if (phase == InputActionPhase.Started || phase == InputActionPhase.Performed)
            {
                Fire(InputActionPhase.Canceled, DefaultValue(), activeControl);
                if (enabled)
                    phase = InputActionPhase.Waiting;
            }
        }

        private static float Param(Dictionary<string, float> parameters, string key, float fallback)
        {
            return parameters != null && parameters.TryGetValue(key, out float v) ? v : fallback;
        }

        /// <summary>
        /// Only the first interaction is used, taken from the action's own string or else from the
        /// first binding that has one, whereas the Input System runs every interaction listed on
        /// each binding.
        /// </summary>
        private string FirstInteraction(out Dictionary<string, float> parameters)
        {
            parameters = null;
            string text = interactions;
            if (string.IsNullOrEmpty(text))
            {
                foreach (InputBinding binding in m_Bindings)
                {
                    if (!string.IsNullOrEmpty(binding.interactions))
                    {
                        text = binding.interactions;
                        break;
                    }
                }
            }
            if (string.IsNullOrEmpty(text))
                return null;
            List<KeyValuePair<string, Dictionary<string, float>>> list = InputValues.ParseNamesAndParameters(text);
            if (list.Count == 0)
                return null;
            parameters = list[0].Value;
            return list[0].Key;
        }

        private void Fire(InputActionPhase firePhase, object value, InputControl control)
        {
            phase = firePhase;
            if (firePhase == InputActionPhase.Performed)
                m_PerformedUpdate = InputSystem.s_UpdateCount;
            if (firePhase == InputActionPhase.Canceled)
                m_Value = value;
            CallbackContext context = new CallbackContext(this, firePhase, value, control, InputSystem.s_Time, m_StartTime);
            Action<CallbackContext> handlers = firePhase == InputActionPhase.Started ? started
                : firePhase == InputActionPhase.Performed ? performed : canceled;
            Invoke(handlers, context);
        }

        internal static void Invoke(Action<CallbackContext> handlers, CallbackContext context)
        {
            if (handlers == null)
                return;
            foreach (Action<CallbackContext> handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(context);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private object DefaultValue()
        {
            if (type == InputActionType.Button)
                return 0f;
            foreach (InputBinding binding in m_Bindings)
            {
                if (binding.isComposite)
                    return InputValues.CompositeDefault(binding.effectivePath);
            }
            return InputValues.DefaultFor(expectedControlType);
        }

        private InputBinding? EffectiveMask()
        {
            if (m_ActionMap == null)
                return null;
            return m_ActionMap.bindingMask ?? m_ActionMap.asset?.bindingMask;
        }

        private ReadOnlyArray<InputDevice>? EffectiveDevices()
        {
            if (m_ActionMap == null)
                return null;
            return m_ActionMap.devices ?? m_ActionMap.asset?.devices;
        }

        private bool IsActive(InputBinding binding)
        {
            InputBinding? mask = EffectiveMask();
            return !mask.HasValue || binding.isComposite || mask.Value.Matches(binding);
        }

        internal List<InputControl> Resolve(string path)
        {
            if (m_CacheVersion != InputSystem.s_DeviceVersion)
            {
                m_ControlCache.Clear();
                m_CacheVersion = InputSystem.s_DeviceVersion;
            }
            if (string.IsNullOrEmpty(path))
                return new List<InputControl>();
            if (!m_ControlCache.TryGetValue(path, out List<InputControl> list))
            {
                list = InputSystem.FindControls(path);
                m_ControlCache[path] = list;
            }
            ReadOnlyArray<InputDevice>? devices = EffectiveDevices();
            if (!devices.HasValue)
                return list;
            List<InputControl> filtered = new List<InputControl>();
            foreach (InputControl control in list)
            {
                if (devices.Value.IndexOf(d => d == control.device) >= 0)
                    filtered.Add(control);
            }
            return filtered;
        }

        private object Evaluate(out InputControl control, out bool hasValue, out float magnitude)
        {
            control = null;
            hasValue = false;
            magnitude = 0;
            object best = null;
            for (int i = 0; i < m_Bindings.Count; i++)
            {
                InputBinding binding = m_Bindings[i];
                if (binding.isPartOfComposite)
                    continue;
                object value;
                InputControl source;
                float mag;
                if (binding.isComposite)
                {
                    List<KeyValuePair<InputBinding, List<InputControl>>> parts = new List<KeyValuePair<InputBinding, List<InputControl>>>();
                    for (int j = i + 1; j < m_Bindings.Count && m_Bindings[j].isPartOfComposite; j++)
                    {
                        if (IsActive(m_Bindings[j]))
                            parts.Add(new KeyValuePair<InputBinding, List<InputControl>>(m_Bindings[j], Resolve(m_Bindings[j].effectivePath)));
                    }
                    if (parts.Count == 0)
                        continue;
                    value = InputValues.EvaluateComposite(binding.effectivePath, parts, out source);
                }
                else
                {
                    if (!IsActive(binding))
                        continue;
                    value = null;
                    source = null;
                    float bestControl = -1;
                    foreach (InputControl candidate in Resolve(binding.effectivePath))
                    {
                        float m = candidate.magnitude;
                        if (m > bestControl)
                        {
                            bestControl = m;
                            value = candidate.ReadValueAsObject();
                            source = candidate;
                        }
                    }
                    if (source == null)
                        continue;
                }
                value = InputValues.ApplyProcessors(binding.processors, value);
                mag = InputValues.Magnitude(value);
                if (best == null || mag > magnitude)
                {
                    best = value;
                    magnitude = mag;
                    control = source;
                    hasValue = true;
                }
            }
            if (best == null)
                best = DefaultValue();
            best = InputValues.ApplyProcessors(processors, best);
            if (type == InputActionType.Button)
                best = magnitude;
            else
                best = InputValues.ToExpected(expectedControlType, best);
            return best;
        }

        public struct CallbackContext
        {
            private readonly InputAction m_Action;
            private readonly InputActionPhase m_Phase;
            private readonly object m_Value;
            private readonly InputControl m_Control;
            private readonly double m_Time;
            private readonly double m_StartTime;

            internal CallbackContext(InputAction action, InputActionPhase phase, object value, InputControl control, double time, double startTime)
            {
                m_Action = action;
                m_Phase = phase;
                m_Value = value;
                m_Control = control;
                m_Time = time;
                m_StartTime = startTime;
            }

            public InputAction action => m_Action;
            public InputControl control => m_Control;
            public InputActionPhase phase => m_Phase;
            public bool started => m_Phase == InputActionPhase.Started;
            public bool performed => m_Phase == InputActionPhase.Performed;
            public bool canceled => m_Phase == InputActionPhase.Canceled;
            public double time => m_Time;
            public double startTime => m_StartTime;
            public double duration => m_Time - m_StartTime;

            public TValue ReadValue<TValue>() where TValue : struct
            {
                return InputValues.Convert<TValue>(m_Value);
            }

            public object ReadValueAsObject()
            {
                return m_Value;
            }

            public bool ReadValueAsButton()
            {
                return InputValues.Magnitude(m_Value) >= InputSystem.kPressPoint;
            }

            public override string ToString()
            {
                return "{ action=" + m_Action + " phase=" + m_Phase + " value=" + m_Value + " control=" + m_Control + " }";
            }
        }
    }
}
