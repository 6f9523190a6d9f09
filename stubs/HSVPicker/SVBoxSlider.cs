// Stand-in for the HSV Color Picker asset: binds a BoxSlider to the picker's saturation (x) and value (y).
using UnityEngine;

namespace HSVPicker
{
    public class SVBoxSlider : MonoBehaviour
    {
        public ColorPicker picker;

        private BoxSlider slider;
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
            if (picker != null)
                picker.onHSVChanged.RemoveListener(HSVChanged);
        }

        public void SetColor(float h, float s, float v)
        {
            Bind();
            if (picker != null)
                picker.AssignHsv(h, s, v);
            else if (slider != null)
                slider.Set(s, v, true);
        }

        private void Bind()
        {
            if (bound)
                return;
            bound = true;
            slider = GetComponent<BoxSlider>();
            if (picker == null)
                picker = GetComponentInParent<ColorPicker>();
            if (slider != null)
                slider.onValueChanged.AddListener(SliderChanged);
            if (picker != null)
            {
                picker.onHSVChanged.AddListener(HSVChanged);
                HSVChanged(picker.H, picker.S, picker.V);
            }
        }

        private void SliderChanged(float saturation, float value)
        {
            if (updating || picker == null)
                return;
            picker.AssignHsv(picker.H, saturation, value);
        }

        private void HSVChanged(float h, float s, float v)
        {
            if (slider == null)
                return;
            updating = true;
            slider.Set(s, v, true);
            updating = false;
        }
    }
}
