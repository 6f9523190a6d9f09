// Stand-in for the Unity engine (UnityEngine.Input): the legacy input manager, read from the same stand-in keyboard, mouse and gamepads as the Input System.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly Dictionary<KeyCode, Key> s_KeyMap = BuildKeyMap();

        private static Dictionary<KeyCode, Key> BuildKeyMap()
        {
            Dictionary<KeyCode, Key> map = new Dictionary<KeyCode, Key>
            {
                { KeyCode.Return, Key.Enter }, { KeyCode.BackQuote, Key.Backquote }, { KeyCode.KeypadPeriod, Key.NumpadPeriod },
                { KeyCode.KeypadDivide, Key.NumpadDivide }, { KeyCode.KeypadMultiply, Key.NumpadMultiply },
                { KeyCode.KeypadMinus, Key.NumpadMinus }, { KeyCode.KeypadPlus, Key.NumpadPlus },
                { KeyCode.KeypadEnter, Key.NumpadEnter }, { KeyCode.KeypadEquals, Key.NumpadEquals }, { KeyCode.Numlock, Key.NumLock },
                { KeyCode.RightControl, Key.RightCtrl }, { KeyCode.LeftControl, Key.LeftCtrl }, { KeyCode.RightCommand, Key.RightMeta },
                { KeyCode.LeftCommand, Key.LeftMeta }, { KeyCode.Print, Key.PrintScreen }, { KeyCode.Menu, Key.ContextMenu }
            };
            foreach (KeyCode code in Enum.GetValues(typeof(KeyCode)))
            {
                string codeName = code.ToString();
                if (map.ContainsKey(code))
                    continue;
                if (codeName.StartsWith("Alpha"))
                    map[code] = (Key)Enum.Parse(typeof(Key), "Digit" + codeName.Substring(5));
                else if (codeName.StartsWith("Keypad") && codeName.Length == 7)
                    map[code] = (Key)Enum.Parse(typeof(Key), "Numpad" + codeName.Substring(6));
                else if (code != KeyCode.None && Enum.TryParse(codeName, out Key key))
                    map[code] = key;
            }
            return map;
        }

        private static ButtonControl Control(KeyCode key)
        {
            if (s_KeyMap.TryGetValue(key, out Key mapped))
                return Keyboard.current?[mapped];
            switch (key)
            {
                case KeyCode.Mouse0: return Mouse.current?.leftButton;
                case KeyCode.Mouse1: return Mouse.current?.rightButton;
                case KeyCode.Mouse2: return Mouse.current?.middleButton;
            }
            Gamepad pad = Gamepad.current;
            if (pad == null)
                return null;
            switch (key)
            {
                case KeyCode.JoystickButton0: return pad.buttonSouth;
                case KeyCode.JoystickButton1: return pad.buttonEast;
                case KeyCode.JoystickButton2: return pad.buttonWest;
                case KeyCode.JoystickButton3: return pad.buttonNorth;
                case KeyCode.JoystickButton4: return pad.leftShoulder;
                case KeyCode.JoystickButton5: return pad.rightShoulder;
                case KeyCode.JoystickButton6: return pad.selectButton;
                case KeyCode.JoystickButton7: return pad.startButton;
                default: return null;
            }
        }

        public static bool GetKey(KeyCode key)
        {
            return Control(key)?.isPressed ?? false;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Control(key)?.wasPressedThisFrame ?? false;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Control(key)?.wasReleasedThisFrame ?? false;
        }

        private static ButtonControl MouseButton(int button)
        {
            Mouse mouse = Mouse.current;
            if (mouse == null)
                return null;
            return button == 0 ? mouse.leftButton : button == 1 ? mouse.rightButton : button == 2 ? mouse.middleButton : null;
        }

        public static bool GetMouseButton(int button)
        {
            return MouseButton(button)?.isPressed ?? false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return MouseButton(button)?.wasPressedThisFrame ?? false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return MouseButton(button)?.wasReleasedThisFrame ?? false;
        }

        public static Vector3 mousePosition
        {
            get
            {
                Vector2 p = Mouse.current?.position.ReadValue() ?? Vector2.zero;
                return new Vector3(p.x, p.y, 0);
            }
        }

        public static Vector2 mouseScrollDelta => (Mouse.current?.scroll.ReadValue() ?? Vector2.zero) / 120f;

        public static bool mousePresent => Mouse.current != null;

        /// <summary>
        /// This stub always returns 0, unlike Unity, which reports how many touches are currently
        /// active.
        /// </summary>
        public static int touchCount => 0;

        public static bool anyKey => AllButtons(b => b.isPressed);

        public static bool anyKeyDown => AllButtons(b => b.wasPressedThisFrame);

        private static bool AllButtons(Func<ButtonControl, bool> test)
        {
            foreach (InputDevice device in InputSystem.InputSystem.devices)
            {
                foreach (InputControl control in device.m_All)
                {
                    if (control is ButtonControl button && button.name != "anyKey" && !(button.parent is Vector2Control) && test(button))
                        return true;
                }
            }
            return false;
        }

        public static string[] GetJoystickNames()
        {
            List<string> names = new List<string>();
            foreach (Gamepad pad in Gamepad.all)
                names.Add(pad.displayName);
            return names.ToArray();
        }

        /// <summary>
        /// This stub returns the raw value unchanged, unlike Unity's GetAxis, which smooths
        /// keyboard-driven axes using the Input Manager's sensitivity and gravity settings.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return GetAxisRaw(axisName);
        }

        /// <summary>
        /// The axis names are fixed in the switch below, unlike Unity, which reads axes from the
        /// project's Input Manager settings.
        /// </summary>
        public static float GetAxisRaw(string axisName)
        {
            string axis = axisName.StartsWith("PS5") ? axisName.Substring(3) : axisName;
            Keyboard keyboard = Keyboard.current;
            Mouse mouse = Mouse.current;
            Gamepad pad = Gamepad.current;
            switch (axis)
            {
                case "Horizontal":
                    return Strongest(
                        keyboard == null ? 0 : Pair(keyboard[Key.RightArrow], keyboard[Key.LeftArrow]) + Pair(keyboard[Key.D], keyboard[Key.A]),
                        pad?.leftStick.x.ReadValue() ?? 0, pad?.dpad.x.ReadValue() ?? 0);
                case "Vertical":
                    return Strongest(
                        keyboard == null ? 0 : Pair(keyboard[Key.UpArrow], keyboard[Key.DownArrow]) + Pair(keyboard[Key.W], keyboard[Key.S]),
                        pad?.leftStick.y.ReadValue() ?? 0, pad?.dpad.y.ReadValue() ?? 0);
                case "Mouse X":
                    return (mouse?.delta.x.ReadValue() ?? 0) * 0.1f;
                case "Mouse Y":
                    return (mouse?.delta.y.ReadValue() ?? 0) * 0.1f;
                case "Mouse ScrollWheel":
                    return (mouse?.scroll.y.ReadValue() ?? 0) / 1200f;
                // An axis name not listed here falls back to the button of the same name, and
                // gives 0 if there is no such button, whereas Unity throws an ArgumentException
                // for an axis that is not set up.
                default:
                    return GetButton(axisName) ? 1 : 0;
            }
        }

        private static float Pair(ButtonControl positive, ButtonControl negative)
        {
            return (positive.isPressed ? 1 : 0) - (negative.isPressed ? 1 : 0);
        }

        private static float Strongest(params float[] values)
        {
            float best = 0;
            foreach (float v in values)
            {
                if (Math.Abs(v) > Math.Abs(best))
                    best = v;
            }
            return Math.Max(-1, Math.Min(1, best));
        }

        /// <summary>
        /// A button name not handled below yields no controls, so GetButton, GetButtonDown and
        /// GetButtonUp return false for it, whereas Unity throws an ArgumentException for a button
        /// that is not set up in the Input Manager.
        /// </summary>
        private static IEnumerable<ButtonControl> ButtonControls(string buttonName)
        {
            string button = buttonName.StartsWith("PS5") ? buttonName.Substring(3) : buttonName;
            Keyboard keyboard = Keyboard.current;
            Gamepad pad = Gamepad.current;
            switch (button)
            {
                case "Submit":
                    if (keyboard != null)
                    {
                        yield return keyboard[Key.Enter];
                        yield return keyboard[Key.NumpadEnter];
                        yield return keyboard[Key.Space];
                    }
                    if (pad != null)
                        yield return pad.buttonSouth;
                    break;
                case "Cancel":
                    if (keyboard != null)
                        yield return keyboard[Key.Escape];
                    if (pad != null)
                        yield return pad.buttonEast;
                    break;
                case "Fire1":
                    if (keyboard != null)
                        yield return keyboard[Key.LeftCtrl];
                    if (Mouse.current != null)
                        yield return Mouse.current.leftButton;
                    break;
                case "Jump":
                    if (keyboard != null)
                        yield return keyboard[Key.Space];
                    break;
            }
        }

        public static bool GetButton(string buttonName)
        {
            foreach (ButtonControl control in ButtonControls(buttonName))
            {
                if (control.isPressed)
                    return true;
            }
            return false;
        }

        public static bool GetButtonDown(string buttonName)
        {
            foreach (ButtonControl control in ButtonControls(buttonName))
            {
                if (control.wasPressedThisFrame)
                    return true;
            }
            return false;
        }

        public static bool GetButtonUp(string buttonName)
        {
            foreach (ButtonControl control in ButtonControls(buttonName))
            {
                if (control.wasReleasedThisFrame)
                    return true;
            }
            return false;
        }
    }
}
