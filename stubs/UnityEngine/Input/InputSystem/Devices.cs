// Stand-in for the Unity Input System (UnityEngine.InputSystem): the keyboard, mouse and gamepad devices, fed by the stand-in's input queue.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public enum Key
    {
        None, Space, Enter, Tab, Backquote, Quote, Semicolon, Comma, Period, Slash, Backslash, LeftBracket, RightBracket,
        Minus, Equals, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Digit1, Digit2, Digit3, Digit4, Digit5, Digit6, Digit7, Digit8, Digit9, Digit0,
        LeftShift, RightShift, LeftAlt, RightAlt, LeftCtrl, RightCtrl, LeftMeta, RightMeta, ContextMenu, Escape,
        LeftArrow, RightArrow, UpArrow, DownArrow, Backspace, PageDown, PageUp, Home, End, Insert, Delete,
        CapsLock, NumLock, PrintScreen, ScrollLock, Pause, NumpadEnter, NumpadDivide, NumpadMultiply, NumpadPlus,
        NumpadMinus, NumpadPeriod, NumpadEquals, Numpad0, Numpad1, Numpad2, Numpad3, Numpad4, Numpad5, Numpad6,
        Numpad7, Numpad8, Numpad9, F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
    }

    public class InputDevice : InputControl
    {
        private static int s_NextId = 1;
        internal readonly List<InputControl> m_All = new List<InputControl>();

        public int deviceId { get; internal set; }
        public bool added { get; internal set; }

        protected InputDevice()
        {
            deviceId = s_NextId++;
            name = GetType().Name;
            displayName = name;
            device = this;
        }

        internal void FinishSetup()
        {
            m_All.Clear();
            foreach (InputControl child in m_Children)
                child.CollectAll(m_All);
            foreach (InputControl control in m_All)
                control.device = this;
        }

        internal bool IsLayout(string layoutName)
        {
            for (Type t = GetType(); t != null && t != typeof(InputControl); t = t.BaseType)
            {
                if (string.Equals(t.Name, layoutName, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        public virtual void MakeCurrent()
        {
        }

        internal ButtonControl Button(string controlName, string display = null, params string[] aliases)
        {
            return Add(new ButtonControl(), controlName, display, aliases);
        }
    }

    public class Keyboard : InputDevice
    {
        private readonly KeyControl[] m_Keys;

        private static Keyboard s_Current;

        public static Keyboard current
        {
            get
            {
                InputSystem.EnsureInitialized();
                return s_Current;
            }
        }

        public ButtonControl anyKey { get; }

        public ReadOnlyArray<KeyControl> allKeys => new ReadOnlyArray<KeyControl>(m_Keys, 1, m_Keys.Length - 1);

        /// <summary>
        /// Key.None returns null here because slot 0 is never filled, whereas the Input System
        /// throws an ArgumentOutOfRangeException for it.
        /// </summary>
        public KeyControl this[Key key] => m_Keys[(int)key];

        public Keyboard()
        {
            Key[] keys = (Key[])Enum.GetValues(typeof(Key));
            m_Keys = new KeyControl[keys.Length];
            foreach (Key key in keys)
            {
                if (key == Key.None)
                    continue;
                string keyName = key.ToString();
                string controlName = char.ToLowerInvariant(keyName[0]) + keyName.Substring(1);
                string[] aliases = new string[0];
                if (keyName.StartsWith("Digit"))
                {
                    aliases = new[] { controlName };
                    controlName = keyName.Substring(5);
                }
                KeyControl control = Add(new KeyControl(), controlName, keyName, aliases);
                control.keyCode = key;
                m_Keys[(int)key] = control;
            }
            anyKey = Button("anyKey", "Any Key");
            anyKey.m_Reader = () =>
            {
                for (int i = 1; i < m_Keys.Length; i++)
                {
                    if (m_Keys[i].isPressed)
                        return 1;
                }
                return 0;
            };
            FinishSetup();
        }

        public override void MakeCurrent()
        {
            s_Current = this;
        }

        internal static void ClearCurrent(InputDevice device)
        {
            if (s_Current == device)
                s_Current = null;
        }
    }

    public class Mouse : InputDevice
    {
        private static Mouse s_Current;

        public static Mouse current
        {
            get
            {
                InputSystem.EnsureInitialized();
                return s_Current;
            }
        }

        public Vector2Control position { get; }
        public DeltaControl delta { get; }
        public DeltaControl scroll { get; }
        public ButtonControl leftButton { get; }
        public ButtonControl rightButton { get; }
        public ButtonControl middleButton { get; }

        public Mouse()
        {
            position = Add(new Vector2Control(), "position", "Position");
            position.AddAxes();
            delta = Add(new DeltaControl(), "delta", "Delta");
            scroll = Add(new DeltaControl(), "scroll", "Scroll");
            delta.m_ResetEachFrame = true;
            scroll.m_ResetEachFrame = true;
            leftButton = Button("leftButton", "Left Button");
            rightButton = Button("rightButton", "Right Button");
            middleButton = Button("middleButton", "Middle Button");
            FinishSetup();
        }

        public override void MakeCurrent()
        {
            s_Current = this;
        }

        internal static void ClearCurrent(InputDevice device)
        {
            if (s_Current == device)
                s_Current = null;
        }
    }

    public class Gamepad : InputDevice
    {
        private static readonly List<Gamepad> s_All = new List<Gamepad>();

        private static Gamepad s_Current;

        public static Gamepad current
        {
            get
            {
                InputSystem.EnsureInitialized();
                return s_Current;
            }
        }
        public static ReadOnlyArray<Gamepad> all => new ReadOnlyArray<Gamepad>(s_All.ToArray());

        public ButtonControl buttonSouth { get; }
        public ButtonControl buttonEast { get; }
        public ButtonControl buttonWest { get; }
        public ButtonControl buttonNorth { get; }
        public ButtonControl leftShoulder { get; }
        public ButtonControl rightShoulder { get; }
        public ButtonControl leftTrigger { get; }
        public ButtonControl rightTrigger { get; }
        public ButtonControl startButton { get; }
        public ButtonControl selectButton { get; }
        public ButtonControl leftStickButton { get; }
        public ButtonControl rightStickButton { get; }
        public DpadControl dpad { get; }
        public StickControl leftStick { get; }
        public StickControl rightStick { get; }

        public Gamepad()
        {
            displayName = "Gamepad";
            buttonSouth = Button("buttonSouth", "Button South", "a", "cross");
            buttonEast = Button("buttonEast", "Button East", "b", "circle");
            buttonWest = Button("buttonWest", "Button West", "x", "square");
            buttonNorth = Button("buttonNorth", "Button North", "y", "triangle");
            leftShoulder = Button("leftShoulder", "Left Shoulder", "l1", "lb");
            rightShoulder = Button("rightShoulder", "Right Shoulder", "r1", "rb");
            leftTrigger = Button("leftTrigger", "Left Trigger", "l2", "lt");
            rightTrigger = Button("rightTrigger", "Right Trigger", "r2", "rt");
            startButton = Button("start", "Start", "startButton", "options", "menu", "plus");
            selectButton = Button("select", "Select", "selectButton", "share", "view", "minus");
            leftStickButton = Button("leftStickPress", "Left Stick Press", "l3", "leftStickButton");
            rightStickButton = Button("rightStickPress", "Right Stick Press", "r3", "rightStickButton");
            dpad = Add(new DpadControl(), "dpad", "D-Pad");
            leftStick = Add(new StickControl(), "leftStick", "Left Stick");
            rightStick = Add(new StickControl(), "rightStick", "Right Stick");
            FinishSetup();
        }

        /// <summary>
        /// This method does nothing in this stub, unlike the Input System's Gamepad, which sends
        /// the motor speeds to the device as a rumble command.
        /// </summary>
        public void SetMotorSpeeds(float lowFrequency, float highFrequency)
        {
        }

        public override void MakeCurrent()
        {
            s_Current = this;
        }

        internal static void Register(Gamepad gamepad, bool add)
        {
            if (add)
            {
                if (!s_All.Contains(gamepad))
                    s_All.Add(gamepad);
                return;
            }
            s_All.Remove(gamepad);
            if (s_Current == gamepad)
                s_Current = s_All.Count > 0 ? s_All[s_All.Count - 1] : null;
        }
    }
}

namespace UnityEngine.InputSystem.DualShock
{
    public class DualShockGamepad : Gamepad
    {
        public DualShockGamepad()
        {
            displayName = "PlayStation Controller";
        }
    }

    public class DualShock4GamepadHID : DualShockGamepad
    {
        public DualShock4GamepadHID()
        {
            displayName = "Wireless Controller";
        }
    }

    public class DualSenseGamepadHID : DualShockGamepad
    {
        public DualSenseGamepadHID()
        {
            displayName = "DualSense Wireless Controller";
        }
    }
}

namespace UnityEngine.InputSystem.XInput
{
    public class XInputController : Gamepad
    {
        public XInputController()
        {
            displayName = "Xbox Controller";
        }
    }
}

namespace UnityEngine.InputSystem.Switch
{
    public class SwitchProControllerHID : Gamepad
    {
        public SwitchProControllerHID()
        {
            displayName = "Pro Controller";
        }
    }
}
