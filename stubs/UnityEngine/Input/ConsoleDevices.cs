// Stand-in for the player's keyboard, mouse, gamepad and screen: one line of text input a frame drives the stand-in devices; `type` types text into the focused input field; `wheel` turns the mouse wheel; `screen` prints the active objects and their texts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem.DualShock;
using UnityEngine.InputSystem.Switch;
using UnityEngine.InputSystem.XInput;
using UnityEngine.UI;

namespace UnityEngine.InputSystem
{
    public static class ConsoleDevices
    {
        private static TextReader s_Reader;
        private static TextWriter s_Output;
        private static int s_WaitFrames;
        private static bool s_Ended;
        private static readonly List<InputControl> s_ToRelease = new List<InputControl>();

        public static void Attach(TextReader input)
        {
            Attach(input, Console.Out);
        }

        public static void Attach(TextReader input, TextWriter output)
        {
            Detach();
            s_Reader = input;
            s_Output = output;
            InputSystem.EnsureInitialized();
            InputSystem.onBeforeUpdate += ReadFrame;
        }

        public static void Detach()
        {
            InputSystem.onBeforeUpdate -= ReadFrame;
            s_Reader = null;
            s_WaitFrames = 0;
            s_Ended = false;
            s_ToRelease.Clear();
        }

        private static void ReadFrame()
        {
            foreach (InputControl control in s_ToRelease)
                InputSystem.QueueValue(control, 0f);
            s_ToRelease.Clear();
            if (s_Ended || s_Reader == null)
                return;
            if (s_WaitFrames > 0)
            {
                s_WaitFrames--;
                return;
            }
            while (true)
            {
                string line = s_Reader.ReadLine();
                if (line == null)
                {
                    s_Ended = true;
                    Application.Quit();
                    return;
                }
                line = line.Trim();
                if (line.StartsWith("#"))
                    continue;
                Execute(line);
                return;
            }
        }

        private static void Execute(string line)
        {
            if (line.Length == 0)
                return;
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string argument = space < 0 ? "" : line.Substring(space + 1).Trim();
            try
            {
                switch (command.ToLowerInvariant())
                {
                    case "wait":
                        int frames = argument.Length == 0 ? 1 : int.Parse(argument, CultureInfo.InvariantCulture);
                        s_WaitFrames = Math.Max(0, frames - 1);
                        return;
                    case "screen":
                        PrintScreen();
                        return;
                    case "click":
                        Click(argument);
                        return;
                    case "hold":
                        InputSystem.QueueValue(InputSystem.Resolve(argument), 1f);
                        return;
                    case "release":
                        InputSystem.QueueValue(InputSystem.Resolve(argument), 0f);
                        return;
                    case "move":
                        string[] xy = argument.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                        if (EventSystem.current != null)
                            EventSystem.current.hoveredGameObject = null;
                        InputSystem.QueueValue("<Mouse>/position", new Vector2(
                            float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
                        return;
                    case "connect":
                        Connect(argument);
                        return;
                    case "type":
                        TypeText(argument);
                        return;
                    case "wheel":
                        Wheel(argument.Length == 0 ? 1f : float.Parse(argument, CultureInfo.InvariantCulture));
                        return;
                    case "disconnect":
                        foreach (Gamepad pad in Gamepad.all)
                            InputSystem.RemoveDevice(pad);
                        return;
                }
                InputControl control = InputSystem.Resolve(line);
                InputSystem.QueueValue(control, 1f);
                s_ToRelease.Add(control);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.Error.WriteLine("input: cannot use line '" + line + "': " + e.Message);
            }
        }

        private static void Connect(string kind)
        {
            switch (kind.ToLowerInvariant())
            {
                case "xbox":
                case "xinput":
                    InputSystem.AddDevice<XInputController>();
                    break;
                case "playstation":
                case "dualshock":
                case "ps":
                    InputSystem.AddDevice<DualShock4GamepadHID>();
                    break;
                case "dualsense":
                case "ps5":
                    InputSystem.AddDevice<DualSenseGamepadHID>();
                    break;
                case "switch":
                    InputSystem.AddDevice<SwitchProControllerHID>();
                    break;
                case "gamepad":
                case "":
                    InputSystem.AddDevice<Gamepad>();
                    break;
                default:
                    throw new ArgumentException("unknown gamepad kind '" + kind + "'");
            }
        }

        // Turns the mouse wheel by notches (up positive) for one frame: a notch is 120, as a wheel reports it; the UI object
        // under the pointer gets the scroll, as the input module sends it.
        private static void Wheel(float notches)
        {
            InputSystem.QueueValue("<Mouse>/scroll", new Vector2(0f, 120f * notches));
            if (EventSystem.current != null && EventSystem.current.IsPointerOverGameObject())
            {
                PointerEventData data = new PointerEventData(EventSystem.current) { scrollDelta = new Vector2(0f, notches) };
                ExecuteEvents.ExecuteHierarchy(EventSystem.current.hoveredGameObject, data, ExecuteEvents.scrollHandler);
            }
        }

        private static void TypeText(string text)
        {
            GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
            InputFieldBase field = selected != null ? selected.GetComponent<InputFieldBase>() : null;
            if (field == null || !field.isFocused)
                throw new ArgumentException("no input field has the focus");
            field.Type(text);
        }

        private static void Click(string path)
        {
            // The pointer events go straight to the named object and then up its parents, with no
            // raycast. The object therefore gets the click even when another UI element covers it
            // or it ignores raycasts. Unity's input module sends clicks to whatever the pointer
            // ray hits.
            GameObject target = GameObject.Find(path);
            if (target == null)
                throw new ArgumentException("no active GameObject '" + path + "'");
            if (EventSystem.current != null)
                EventSystem.current.hoveredGameObject = target;
            PointerEventData data = new PointerEventData(EventSystem.current);
            ExecuteEvents.Execute(target, data, ExecuteEvents.pointerEnterHandler);
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerClickHandler);
        }

        private static void PrintScreen()
        {
            TextWriter output = s_Output ?? Console.Out;
            foreach (Transform root in Object.FindObjectsOfType<Transform>())
            {
                if (root.parent == null)
                    PrintObject(output, root, root.name);
            }
            output.Flush();
        }

        private static void PrintObject(TextWriter output, Transform transform, string path)
        {
            if (!transform.gameObject.activeSelf)
                return;
            StringBuilder line = new StringBuilder(path);
            string separator = ": ";
            foreach (Component component in transform.gameObject.GetComponents<Component>())
            {
                string text = TextOf(component);
                if (string.IsNullOrEmpty(text))
                    continue;
                line.Append(separator).Append(text.Replace("\r", "").Replace("\n", "\\n"));
                separator = " | ";
            }
            output.WriteLine(line.ToString());
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                PrintObject(output, child, path + "/" + child.name);
            }
        }

        private static string TextOf(Component component)
        {
            if (component == null || (component is Behaviour behaviour && !behaviour.enabled))
                return null;
            foreach (PropertyInfo property in component.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.Name != "text" || property.PropertyType != typeof(string) || !property.CanRead
                    || property.GetIndexParameters().Length > 0)
                    continue;
                try
                {
                    return (string)property.GetValue(component);
                }
                catch (TargetInvocationException)
                {
                    return null;
                }
            }
            return null;
        }
    }
}
