// Stand-in for the HSV Color Picker asset: binds a UI Slider to one channel of the picker (hue, R, ...).
using UnityEngine;
using UnityEngine.UI;

namespace HSVPicker
{
    public class ColorSlider : MonoBehaviour
    {
        public ColorPicker hsvpicker;
        public ColorValues type = ColorValues.Hue;

        private Slider slider;
        private bool bound;
        private bool updating;

        private void Start()
        {
            Bind();
        }

        private void OnDestroy()
        {
            if (!bound)
                return;
            if (slider != null)
                slider.onValueChanged.RemoveListener(SliderChanged);
            if (hsvpicker != null)
                hsvpicker.onValueChanged.RemoveListener(ColorChanged);
        }

        public void SliderChanged(float newValue)
        {
            Bind();
            if (updating || hsvpicker == null)
                return;
            hsvpicker.AssignColor(type, newValue);
        }

        private void Bind()
        {
            if (bound)
                return;
            bound = true;
            slider = GetComponent<Slider>();
            if (hsvpicker == null)
                hsvpicker = GetComponentInParent<ColorPicker>();
            if (slider != null)
                slider.onValueChanged.AddListener(SliderChanged);
            if (hsvpicker != null)
            {
                hsvpicker.onValueChanged.AddListener(ColorChanged);
                ColorChanged(hsvpicker.CurrentColor);
            }
        }

        private void ColorChanged(Color color)
        {
            if (slider == null)
                return;
            updating = true;
            slider.value = hsvpicker.GetValue(type);
            updating = false;
        }
    }
}
