// Stand-in for the HSV Color Picker asset: the picker component holding one colour as RGBA and HSV.
using UnityEngine;

namespace HSVPicker
{
    public enum ColorValues
    {
        R,
        G,
        B,
        A,
        Hue,
        Saturation,
        Value
    }

    public class ColorPicker : MonoBehaviour
    {
        private float _hue = 0;
        private float _saturation = 0;
        private float _brightness = 1;

        private float _red = 1;
        private float _green = 1;
        private float _blue = 1;
        private float _alpha = 1;

        public ColorChangedEvent onValueChanged = new ColorChangedEvent();
        public HSVChangedEvent onHSVChanged = new HSVChangedEvent();

        public Color CurrentColor
        {
            get { return new Color(_red, _green, _blue, _alpha); }
            set
            {
                if (CurrentColor == value)
                    return;
                AssignColor(value);
            }
        }

        public float H
        {
            get { return _hue; }
            set { AssignColor(ColorValues.Hue, value); }
        }

        public float S
        {
            get { return _saturation; }
            set { AssignColor(ColorValues.Saturation, value); }
        }

        public float V
        {
            get { return _brightness; }
            set { AssignColor(ColorValues.Value, value); }
        }

        public void AssignColor(Color color)
        {
            _red = color.r;
            _green = color.g;
            _blue = color.b;
            _alpha = color.a;
            RGBChanged();
            SendChangedEvent();
        }

        public void AssignColor(ColorValues type, float value)
        {
            switch (type)
            {
                case ColorValues.R:
                    _red = value;
                    RGBChanged();
                    break;
                case ColorValues.G:
                    _green = value;
                    RGBChanged();
                    break;
                case ColorValues.B:
                    _blue = value;
                    RGBChanged();
                    break;
                case ColorValues.A:
                    _alpha = value;
                    break;
                case ColorValues.Hue:
                    _hue = value;
                    HSVChanged();
                    break;
                case ColorValues.Saturation:
                    _saturation = value;
                    HSVChanged();
                    break;
                case ColorValues.Value:
                    _brightness = value;
                    HSVChanged();
                    break;
            }
            SendChangedEvent();
        }

        internal void AssignHsv(float hue, float saturation, float brightness)
        {
            _hue = hue;
            _saturation = saturation;
            _brightness = brightness;
            HSVChanged();
            SendChangedEvent();
        }

        public float GetValue(ColorValues type)
        {
            switch (type)
            {
                case ColorValues.R:
                    return _red;
                case ColorValues.G:
                    return _green;
                case ColorValues.B:
                    return _blue;
                case ColorValues.A:
                    return _alpha;
                case ColorValues.Hue:
                    return _hue;
                case ColorValues.Saturation:
                    return _saturation;
                default:
                    return _brightness;
            }
        }

        private void RGBChanged()
        {
            HsvColor hsv = HSVUtil.ConvertRgbToHsv(CurrentColor);
            // A grey has no hue, so the last hue is kept.
            if (hsv.S > 0)
                _hue = (float)(hsv.H % 360 / 360);
            _saturation = (float)hsv.S;
            _brightness = (float)hsv.V;
        }

        private void HSVChanged()
        {
            Color color = HSVUtil.ConvertHsvToRgb(_hue * 360, _saturation, _brightness, _alpha);
            _red = color.r;
            _green = color.g;
            _blue = color.b;
        }

        private void SendChangedEvent()
        {
            onValueChanged.Invoke(CurrentColor);
            onHSVChanged.Invoke(_hue, _saturation, _brightness);
        }
    }
}
