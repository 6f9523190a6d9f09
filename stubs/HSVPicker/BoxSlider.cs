// Stand-in for the HSV Color Picker asset: a two-axis slider (x and y values) that is a UI Selectable.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace HSVPicker
{
    public class BoxSlider : Selectable
    {
        [Serializable]
        public class BoxSliderEvent : UnityEvent<float, float>
        {
        }

        [SerializeField]
        private float m_MinValue = 0;
        [SerializeField]
        private float m_MaxValue = 1;
        [SerializeField]
        private float m_Value = 0;
        [SerializeField]
        private float m_ValueY = 0;

        public BoxSliderEvent onValueChanged = new BoxSliderEvent();

        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                m_MinValue = value;
                Set(m_Value, m_ValueY, true);
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                Set(m_Value, m_ValueY, true);
            }
        }

        public float value
        {
            get { return m_Value; }
            set { Set(value, m_ValueY, true); }
        }

        public float valueY
        {
            get { return m_ValueY; }
            set { Set(m_Value, value, true); }
        }

        public float normalizedValue
        {
            get { return Normalize(value); }
            set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
        }

        public float normalizedValueY
        {
            get { return Normalize(valueY); }
            set { valueY = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
        }

        internal void Set(float x, float y, bool sendCallback)
        {
            x = ClampValue(x);
            y = ClampValue(y);
            if (m_Value == x && m_ValueY == y)
                return;
            m_Value = x;
            m_ValueY = y;
            if (sendCallback)
                onValueChanged.Invoke(x, y);
        }

        private float Normalize(float v)
        {
            if (Mathf.Approximately(m_MinValue, m_MaxValue))
                return 0;
            return Mathf.InverseLerp(m_MinValue, m_MaxValue, v);
        }

        private float ClampValue(float input)
        {
            return Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
        }
    }
}
