// Stand-in for the Unity Input System (UnityEngine.InputSystem): value conversion, composites and processors of bindings.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.InputSystem
{
    internal static class InputValues
    {
        public static TValue Convert<TValue>(object value) where TValue : struct
        {
            if (value is TValue same)
                return same;
            object converted = null;
            Type target = typeof(TValue);
            switch (value)
            {
                case null:
                    return default;
                case float f:
                    if (target == typeof(bool)) converted = f >= InputSystem.kPressPoint;
                    else if (target == typeof(double)) converted = (double)f;
                    else if (target == typeof(int)) converted = (int)f;
                    else if (target == typeof(Vector2)) converted = new Vector2(f, 0);
                    else if (target == typeof(Vector3)) converted = new Vector3(f, 0, 0);
                    break;
                case Vector2 v2:
                    if (target == typeof(Vector3)) converted = new Vector3(v2.x, v2.y, 0);
                    else if (target == typeof(float)) converted = v2.magnitude;
                    else if (target == typeof(bool)) converted = v2.magnitude >= InputSystem.kPressPoint;
                    break;
                case Vector3 v3:
                    if (target == typeof(Vector2)) converted = new Vector2(v3.x, v3.y);
                    else if (target == typeof(float)) converted = v3.magnitude;
                    else if (target == typeof(bool)) converted = v3.magnitude >= InputSystem.kPressPoint;
                    break;
            }
            return converted is TValue result ? result : default;
        }

        public static float Magnitude(object value)
        {
            switch (value)
            {
                case float f: return Math.Abs(f);
                case Vector2 v2: return v2.magnitude;
                case Vector3 v3: return v3.magnitude;
                case bool b: return b ? 1 : 0;
                default: return 0;
            }
        }

        public static object DefaultFor(string expectedControlType)
        {
            switch ((expectedControlType ?? "").ToLowerInvariant())
            {
                case "vector2":
                case "stick":
                case "dpad":
                    return Vector2.zero;
                case "vector3":
                    return Vector3.zero;
                default:
                    return 0f;
            }
        }

        public static object ToExpected(string expectedControlType, object value)
        {
            switch ((expectedControlType ?? "").ToLowerInvariant())
            {
                case "vector2":
                case "stick":
                case "dpad":
                    return Convert<Vector2>(value);
                case "vector3":
                    return Convert<Vector3>(value);
                case "axis":
                case "button":
                case "key":
                case "analog":
                case "integer":
                    return Convert<float>(value);
                default:
                    return value;
            }
        }

        public static List<KeyValuePair<string, Dictionary<string, float>>> ParseNamesAndParameters(string text)
        {
            List<KeyValuePair<string, Dictionary<string, float>>> result = new List<KeyValuePair<string, Dictionary<string, float>>>();
            if (string.IsNullOrEmpty(text))
                return result;
            int i = 0;
            while (i < text.Length)
            {
                int open = text.IndexOf('(', i);
                int comma = text.IndexOf(',', i);
                Dictionary<string, float> parameters = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
                string itemName;
                if (open >= 0 && (comma < 0 || open < comma))
                {
                    itemName = text.Substring(i, open - i);
                    int close = text.IndexOf(')', open);
                    if (close < 0)
                        close = text.Length;
                    foreach (string pair in text.Substring(open + 1, close - open - 1).Split(','))
                    {
                        string[] kv = pair.Split('=');
                        if (kv.Length == 2)
                            parameters[kv[0].Trim()] = ParseNumber(kv[1].Trim());
                    }
                    i = close + 1;
                    if (i < text.Length && text[i] == ',')
                        i++;
                }
                else
                {
                    int end = comma < 0 ? text.Length : comma;
                    itemName = text.Substring(i, end - i);
                    i = end + 1;
                }
                itemName = itemName.Trim();
                if (itemName.Length > 0)
                    result.Add(new KeyValuePair<string, Dictionary<string, float>>(itemName, parameters));
            }
            return result;
        }

        private static float ParseNumber(string text)
        {
            if (string.Equals(text, "true", StringComparison.OrdinalIgnoreCase))
                return 1;
            if (string.Equals(text, "false", StringComparison.OrdinalIgnoreCase))
                return 0;
            float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float v);
            return v;
        }

        private static float Param(Dictionary<string, float> parameters, string key, float fallback)
        {
            return parameters.TryGetValue(key, out float v) ? v : fallback;
        }

        public static object ApplyProcessors(string processors, object value)
        {
            foreach (KeyValuePair<string, Dictionary<string, float>> processor in ParseNamesAndParameters(processors))
            {
                Dictionary<string, float> p = processor.Value;
                // Any other processor name, such as Unity's normalize, axisDeadzone or
                // stickDeadzone, leaves the value unchanged in this stub, whereas Unity applies
                // those processors.
                switch (processor.Key.ToLowerInvariant())
                {
                    case "invert":
                        if (value is float f) value = -f;
                        break;
                    case "invertvector2":
                        if (value is Vector2 v2)
                            value = new Vector2(Param(p, "invertX", 1) != 0 ? -v2.x : v2.x, Param(p, "invertY", 1) != 0 ? -v2.y : v2.y);
                        break;
                    case "invertvector3":
                        if (value is Vector3 v3)
                            value = new Vector3(Param(p, "invertX", 1) != 0 ? -v3.x : v3.x, Param(p, "invertY", 1) != 0 ? -v3.y : v3.y, Param(p, "invertZ", 1) != 0 ? -v3.z : v3.z);
                        break;
                    case "scale":
                        if (value is float fs) value = fs * Param(p, "factor", 1);
                        break;
                    case "scalevector2":
                        if (value is Vector2 s2) value = new Vector2(s2.x * Param(p, "x", 1), s2.y * Param(p, "y", 1));
                        break;
                    case "scalevector3":
                        if (value is Vector3 s3) value = new Vector3(s3.x * Param(p, "x", 1), s3.y * Param(p, "y", 1), s3.z * Param(p, "z", 1));
                        break;
                    case "normalizevector2":
                        if (value is Vector2 n2) value = n2.normalized;
                        break;
                    case "normalizevector3":
                        if (value is Vector3 n3) value = n3.normalized;
                        break;
                    case "clamp":
                        if (value is float c) value = Math.Min(Math.Max(c, Param(p, "min", 0)), Param(p, "max", 0));
                        break;
                }
            }
            return value;
        }

        public static object CompositeDefault(string composite)
        {
            List<KeyValuePair<string, Dictionary<string, float>>> parsed = ParseNamesAndParameters(composite);
            string kind = parsed.Count > 0 ? parsed[0].Key.ToLowerInvariant() : "";
            if (kind == "2dvector" || kind == "dpad")
                return Vector2.zero;
            if (kind == "3dvector")
                return Vector3.zero;
            return 0f;
        }

        public static object EvaluateComposite(string composite, List<KeyValuePair<InputBinding, List<InputControl>>> parts, out InputControl source)
        {
            List<KeyValuePair<string, Dictionary<string, float>>> parsed = ParseNamesAndParameters(composite);
            string kind = parsed.Count > 0 ? parsed[0].Key.ToLowerInvariant() : "";
            Dictionary<string, float> p = parsed.Count > 0 ? parsed[0].Value : new Dictionary<string, float>();
            InputControl strongest = null;
            float strongestValue = 0;

            float Part(string partName)
            {
                float best = 0;
                foreach (KeyValuePair<InputBinding, List<InputControl>> part in parts)
                {
                    if (!string.Equals(part.Key.name, partName, StringComparison.OrdinalIgnoreCase))
                        continue;
                    foreach (InputControl control in part.Value)
                    {
                        float v = Convert<float>(ApplyProcessors(part.Key.processors, control.ReadValueAsObject()));
                        if (Math.Abs(v) > Math.Abs(best))
                            best = v;
                        if (Math.Abs(v) > strongestValue)
                        {
                            strongestValue = Math.Abs(v);
                            strongest = control;
                        }
                    }
                }
                return best;
            }

            object result;
            switch (kind)
            {
                case "2dvector":
                case "dpad":
                {
                    Vector2 v = new Vector2(Part("right") - Part("left"), Part("up") - Part("down"));
                    // A mode of 1 normalizes here and an explicit mode of 0 does not. In Unity's
                    // 2D vector composite, 0 is DigitalNormalized and 1 is Digital, so only the
                    // default, normalized, agrees with Unity.
                    if (Param(p, "mode", 1) == 1 && v.sqrMagnitude > 0)
                        v = v.normalized;
                    result = v;
                    break;
                }
                case "3dvector":
                {
                    Vector3 v = new Vector3(Part("right") - Part("left"), Part("up") - Part("down"), Part("forward") - Part("backward"));
                    if (Param(p, "mode", 0) == 1 && v.sqrMagnitude > 0)
                        v = v.normalized;
                    result = v;
                    break;
                }
                case "1daxis":
                case "axis":
                {
                    float negative = Part("negative");
                    float positive = Part("positive");
                    float min = Param(p, "minValue", -1);
                    float max = Param(p, "maxValue", 1);
                    float side = Param(p, "whichSideWins", 0);
                    bool neg = negative >= InputSystem.kPressPoint;
                    bool pos = positive >= InputSystem.kPressPoint;
                    if (neg && pos)
                        result = side == 1 ? max * positive : side == 2 ? min * negative : (min + max) / 2;
                    else if (neg)
                        result = min * negative;
                    else if (pos)
                        result = max * positive;
                    else
                        result = 0f;
                    break;
                }
                case "buttonwithonemodifier":
                case "onemodifier":
                    result = Part("modifier") >= InputSystem.kPressPoint ? Part(kind == "onemodifier" ? "binding" : "button") : 0f;
                    break;
                case "buttonwithtwomodifiers":
                case "twomodifiers":
                    result = Part("modifier1") >= InputSystem.kPressPoint && Part("modifier2") >= InputSystem.kPressPoint
                        ? Part(kind == "twomodifiers" ? "binding" : "button") : 0f;
                    break;
                default:
                    result = 0f;
                    break;
            }
            source = strongest;
            return result;
        }
    }
}
