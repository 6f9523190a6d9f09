// Stand-in for the Unity Input System (UnityEngine.InputSystem.InputSystem): the device list and the input queue, applied once a frame at Host.FrameStart.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Utilities;
using UnityEngine.InputSystem.XInput;

namespace UnityEngine.InputSystem
{
    public enum InputDeviceChange
    {
        Added,
        Removed,
        Disconnected,
        Reconnected,
        Enabled,
        Disabled,
        UsageChanged,
        ConfigurationChanged
    }

    public static class InputSystem
    {
        internal const float kPressPoint = 0.5f;

        private static readonly List<InputDevice> s_Devices = new List<InputDevice>();
        private static readonly Queue<KeyValuePair<InputControl, object>> s_Queue = new Queue<KeyValuePair<InputControl, object>>();
        internal static readonly List<InputAction> s_EnabledActions = new List<InputAction>();
        internal static int s_DeviceVersion;
        internal static int s_UpdateCount;
        internal static double s_Time;
        private static bool s_Initialized;

        public static event Action<InputDevice, InputDeviceChange> onDeviceChange;
        public static event Action onBeforeUpdate;

        public static ReadOnlyArray<InputDevice> devices
        {
            get
            {
                EnsureInitialized();
                return new ReadOnlyArray<InputDevice>(s_Devices.ToArray());
            }
        }

        internal static void EnsureInitialized()
        {
            Host.FrameStart -= Update;
            Host.FrameStart += Update;
            if (s_Initialized)
                return;
            s_Initialized = true;
            // The first call always adds a keyboard and a mouse in this stub, whatever the
            // platform, while the Unity Input System lists only the devices its runtime reports.
            AddDevice<Keyboard>();
            AddDevice<Mouse>();
        }

        public static TDevice AddDevice<TDevice>(string name = null) where TDevice : InputDevice, new()
        {
            TDevice device = new TDevice();
            if (name != null)
                device.name = name;
            AddDevice(device);
            return device;
        }

        public static void AddDevice(InputDevice device)
        {
            EnsureInitialized();
            // A null device is silently ignored in this stub, unlike the Unity Input System, which
            // throws ArgumentNullException.
            if (device == null || device.added)
                return;
            s_Devices.Add(device);
            device.added = true;
            s_DeviceVersion++;
            if (device is Gamepad gamepad)
                Gamepad.Register(gamepad, true);
            device.MakeCurrent();
            onDeviceChange?.Invoke(device, InputDeviceChange.Added);
        }

        public static void RemoveDevice(InputDevice device)
        {
            // Removing null is silently ignored here, unlike the Unity Input System, which throws
            // ArgumentNullException.
            if (device == null || !device.added)
                return;
            s_Devices.Remove(device);
            device.added = false;
            s_DeviceVersion++;
            if (device is Gamepad gamepad)
                Gamepad.Register(gamepad, false);
            Keyboard.ClearCurrent(device);
            Mouse.ClearCurrent(device);
            foreach (InputAction action in s_EnabledActions.ToArray())
                action.Process();
            onDeviceChange?.Invoke(device, InputDeviceChange.Removed);
        }

        public static InputControl FindControl(string path)
        {
            List<InputControl> found = FindControls(path);
            return found.Count > 0 ? found[0] : null;
        }

        internal static List<InputControl> FindControls(string path)
        {
            EnsureInitialized();
            List<InputControl> result = new List<InputControl>();
            if (string.IsNullOrEmpty(path))
                return result;
            string layout = null;
            string rest = path.Trim();
            if (rest.StartsWith("<"))
            {
                int close = rest.IndexOf('>');
                if (close < 0)
                    return result;
                layout = rest.Substring(1, close - 1);
                rest = rest.Substring(close + 1);
            }
            else if (rest.StartsWith("/"))
            {
                rest = rest.Substring(1);
                int slash = rest.IndexOf('/');
                layout = slash < 0 ? rest : rest.Substring(0, slash);
                rest = slash < 0 ? "" : rest.Substring(slash);
            }
            else if (rest.StartsWith("*"))
            {
                rest = rest.Substring(1);
            }
            foreach (InputDevice device in s_Devices)
            {
                if (layout != null && !device.IsLayout(layout) && !string.Equals(device.name, layout, StringComparison.OrdinalIgnoreCase))
                    continue;
                InputControl control = rest.Trim('/').Length == 0 ? device : device.TryGetChildControl(rest);
                if (control != null)
                    result.Add(control);
            }
            return result;
        }

        /// <summary>
        /// QueuePress, QueueRelease and QueueValue have no counterpart in the Unity InputSystem
        /// class. Unity queues input as events through QueueStateEvent and QueueDeltaStateEvent.
        /// Here the value is written only when Update next runs.
        /// </summary>
        public static void QueuePress(string controlPath)
        {
            Queue(Resolve(controlPath), 1f);
        }

        public static void QueueRelease(string controlPath)
        {
            Queue(Resolve(controlPath), 0f);
        }

        public static void QueueValue(string controlPath, float value)
        {
            Queue(Resolve(controlPath), value);
        }

        public static void QueueValue(string controlPath, Vector2 value)
        {
            Queue(Resolve(controlPath), value);
        }

        public static void QueueValue(InputControl control, object value)
        {
            Queue(control, value);
        }

        private static void Queue(InputControl control, object value)
        {
            EnsureInitialized();
            s_Queue.Enqueue(new KeyValuePair<InputControl, object>(control, value));
        }

        internal static InputControl Resolve(string controlPath)
        {
            InputControl control = FindControlByName(controlPath);
            if (control == null)
                throw new ArgumentException("No input control '" + controlPath + "'", nameof(controlPath));
            return control;
        }

        internal static InputControl FindControlByName(string controlPath)
        {
            EnsureInitialized();
            string text = (controlPath ?? "").Trim();
            if (text.StartsWith("<") || text.StartsWith("/"))
                return FindControl(text);
            string deviceKind = null;
            int colon = text.IndexOf(':');
            if (colon > 0)
            {
                deviceKind = text.Substring(0, colon).Trim();
                text = text.Substring(colon + 1).Trim();
            }
            foreach (string layout in new[] { "Keyboard", "Mouse", "Gamepad" })
            {
                if (deviceKind != null && !string.Equals(deviceKind, layout, StringComparison.OrdinalIgnoreCase))
                    continue;
                if (layout == "Gamepad" && Gamepad.current == null)
                {
                    if (new Gamepad().TryGetChildControl(text) == null)
                        continue;
                    AddDevice<XInputController>();
                }
                InputControl control = FindControl("<" + layout + ">/" + text);
                if (control != null)
                    return control;
            }
            return null;
        }

        public static void Update()
        {
            EnsureInitialized();
            s_UpdateCount++;
            s_Time = Time.unscaledTime;
            onBeforeUpdate?.Invoke();
            foreach (InputDevice device in s_Devices)
            {
                foreach (InputControl control in device.m_All)
                    control.m_PrevFrame = control.ReadFloat();
            }
            bool reset = false;
            foreach (InputDevice device in s_Devices)
            {
                foreach (InputControl control in device.m_All)
                {
                    if (control.m_ResetEachFrame && control is Vector2Control vector && vector.magnitude > 0)
                    {
                        vector.WriteVector(Vector2.zero);
                        reset = true;
                    }
                }
            }
            if (reset)
                ProcessActions();
            while (s_Queue.Count > 0)
            {
                KeyValuePair<InputControl, object> item = s_Queue.Dequeue();
                Apply(item.Key, item.Value);
                ProcessActions();
            }
            ProcessActions();
        }

        private static void Apply(InputControl control, object value)
        {
            InputDevice device = control.device;
            if (device == null || !device.added)
                return;
            if (control is Vector2Control vector)
            {
                Vector2 v = value is Vector2 v2 ? v2 : new Vector2(0, value is float f ? f : 0);
                if (device is Mouse mouse && control == mouse.position)
                {
                    Vector2 old = mouse.position.ReadValue();
                    mouse.delta.WriteVector(mouse.delta.ReadValue() + (v - old));
                }
                vector.WriteVector(v);
            }
            else
            {
                float amount = value is float f ? f : value is Vector2 v2 ? v2.magnitude : 0;
                if (device is Mouse mouse && control.parent == mouse.scroll && control is ButtonControl)
                    amount *= 120;
                control.WriteFloat(amount);
            }
            device.MakeCurrent();
        }

        private static void ProcessActions()
        {
            foreach (InputAction action in s_EnabledActions.ToArray())
                action.Process();
        }

        public static void ResetState()
        {
            foreach (InputAction action in s_EnabledActions.ToArray())
                action.Disable();
            s_Queue.Clear();
            onBeforeUpdate = null;
            foreach (InputDevice device in s_Devices.ToArray())
            {
                if (device is Gamepad)
                    RemoveDevice(device);
                else
                {
                    foreach (InputControl control in device.m_All)
                    {
                        if (control.m_Reader == null && control.m_Writer == null)
                            control.m_State = 0;
                        control.m_PrevFrame = 0;
                    }
                }
            }
            ConsoleDevices.Detach();
        }
    }
}
