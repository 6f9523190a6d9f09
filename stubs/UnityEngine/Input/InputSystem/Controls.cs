// Stand-in for the Unity Input System (UnityEngine.InputSystem, .Controls): device controls holding the stand-in devices' state.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public class InputControl
    {
        internal readonly List<InputControl> m_Children = new List<InputControl>();
        internal string[] m_Aliases = new string[0];
        internal Func<float> m_Reader;
        internal Action<float> m_Writer;
        internal float m_State;
        internal float m_PrevFrame;
        internal bool m_ResetEachFrame;

        public string name { get; internal set; }
        public string displayName { get; internal set; }
        public InputControl parent { get; internal set; }
        public InputDevice device { get; internal set; }

        public string path => parent == null ? "/" + name : parent.path + "/" + name;

        internal virtual float ReadFloat()
        {
            return m_Reader != null ? m_Reader() : m_State;
        }

        internal virtual void WriteFloat(float value)
        {
            if (m_Writer != null)
                m_Writer(value);
            else
                m_State = value;
        }

        internal virtual float magnitude => Math.Abs(ReadFloat());

        internal virtual object ReadValueBoxed()
        {
            return ReadFloat();
        }

        public object ReadValueAsObject()
        {
            return ReadValueBoxed();
        }

        internal T Add<T>(T child, string childName, string display = null, params string[] aliases) where T : InputControl
        {
            child.name = childName;
            child.displayName = display ?? childName;
            child.parent = this;
            child.m_Aliases = aliases;
            m_Children.Add(child);
            return child;
        }

        internal bool Matches(string part)
        {
            if (string.Equals(part, name, StringComparison.OrdinalIgnoreCase))
                return true;
            foreach (string alias in m_Aliases)
            {
                if (string.Equals(part, alias, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Each path part is matched only against a child's name or alias, ignoring case. Unity's
        /// lookup also takes wildcards and usages, and this stub does not. A part with no match
        /// ends the search with null.
        /// </summary>
        public InputControl TryGetChildControl(string relativePath)
        {
            InputControl current = this;
            foreach (string part in relativePath.Trim('/').Split('/'))
            {
                InputControl next = null;
                foreach (InputControl child in current.m_Children)
                {
                    if (child.Matches(part))
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                    return null;
                current = next;
            }
            return current;
        }

        internal void CollectAll(List<InputControl> list)
        {
            list.Add(this);
            foreach (InputControl child in m_Children)
                child.CollectAll(list);
        }

        public override string ToString()
        {
            return GetType().Name + ":" + path;
        }
    }

}

namespace UnityEngine.InputSystem.Controls
{
    public class AxisControl : InputControl
    {
        public float ReadValue()
        {
            return ReadFloat();
        }

        public float value => ReadFloat();
    }

    public class ButtonControl : AxisControl
    {
        /// <summary>
        /// This stub fixes the default at 0.5. In Unity the field defaults to -1, which means the
        /// press point is taken from the input settings' defaultButtonPressPoint.
        /// </summary>
        public float pressPoint { get; set; } = 0.5f;

        public bool isPressed => ReadFloat() >= pressPoint;

        public bool wasPressedThisFrame => isPressed && m_PrevFrame < pressPoint;

        public bool wasReleasedThisFrame => !isPressed && m_PrevFrame >= pressPoint;

        public bool IsPressed(float buttonPressPoint = 0)
        {
            return ReadFloat() >= (buttonPressPoint > 0 ? buttonPressPoint : pressPoint);
        }
    }

    public class KeyControl : ButtonControl
    {
        public Key keyCode { get; internal set; }
    }

    public class Vector2Control : InputControl
    {
        public AxisControl x { get; internal set; }
        public AxisControl y { get; internal set; }

        public Vector2 ReadValue()
        {
            return ReadVector();
        }

        internal virtual Vector2 ReadVector()
        {
            return new Vector2(x.ReadFloat(), y.ReadFloat());
        }

        public Vector2 value => ReadValue();

        internal override float ReadFloat()
        {
            return ReadValue().magnitude;
        }

        internal override float magnitude => ReadValue().magnitude;

        internal override object ReadValueBoxed()
        {
            return ReadValue();
        }

        internal void WriteVector(Vector2 v)
        {
            x.WriteFloat(v.x);
            y.WriteFloat(v.y);
        }

        internal override void WriteFloat(float value)
        {
            WriteVector(new Vector2(0, value));
        }

        internal void AddAxes()
        {
            x = Add(new AxisControl(), "x", "X");
            y = Add(new AxisControl(), "y", "Y");
        }

        internal ButtonControl AddDirection(string dirName, Func<float> reader, Action<float> writer)
        {
            ButtonControl button = Add(new ButtonControl(), dirName, char.ToUpperInvariant(dirName[0]) + dirName.Substring(1));
            button.m_Reader = reader;
            button.m_Writer = writer;
            return button;
        }
    }

    public class StickControl : Vector2Control
    {
        public ButtonControl up { get; internal set; }
        public ButtonControl down { get; internal set; }
        public ButtonControl left { get; internal set; }
        public ButtonControl right { get; internal set; }

        internal StickControl()
        {
            AddAxes();
            up = AddDirection("up", () => Math.Max(0, y.ReadFloat()), v => SetAxis(y, v));
            down = AddDirection("down", () => Math.Max(0, -y.ReadFloat()), v => SetAxis(y, -v));
            left = AddDirection("left", () => Math.Max(0, -x.ReadFloat()), v => SetAxis(x, -v));
            right = AddDirection("right", () => Math.Max(0, x.ReadFloat()), v => SetAxis(x, v));
        }

        private static void SetAxis(AxisControl axis, float signed)
        {
            if (signed != 0)
                axis.WriteFloat(signed);
            else
                axis.WriteFloat(0);
        }
    }

    public class DeltaControl : StickControl
    {
    }

    public class DpadControl : Vector2Control
    {
        public ButtonControl up { get; internal set; }
        public ButtonControl down { get; internal set; }
        public ButtonControl left { get; internal set; }
        public ButtonControl right { get; internal set; }

        internal DpadControl()
        {
            up = Add(new ButtonControl(), "up", "Up");
            down = Add(new ButtonControl(), "down", "Down");
            left = Add(new ButtonControl(), "left", "Left");
            right = Add(new ButtonControl(), "right", "Right");
            x = Add(new AxisControl(), "x", "X");
            y = Add(new AxisControl(), "y", "Y");
            x.m_Reader = () => right.ReadFloat() - left.ReadFloat();
            y.m_Reader = () => up.ReadFloat() - down.ReadFloat();
            x.m_Writer = v => { right.WriteFloat(Math.Max(0, v)); left.WriteFloat(Math.Max(0, -v)); };
            y.m_Writer = v => { up.WriteFloat(Math.Max(0, v)); down.WriteFloat(Math.Max(0, -v)); };
        }

        internal override Vector2 ReadVector()
        {
            Vector2 v = base.ReadVector();
            return v.sqrMagnitude > 1 ? v.normalized : v;
        }
    }
}
