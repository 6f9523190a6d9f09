/*
 * Mirrors a color picker's value onto a renderer's material and the public Color field, and can
 * seed the picker with Color at start.
 */
using UnityEngine;

namespace HSVPicker.Examples
{
    public class ColorPickerTester : MonoBehaviour
    {
        public Color Color = Color.red;
        public Renderer renderer;
        public ColorPicker picker;
        public bool SetColorOnStart;

        private void Start()
        {
            picker.onValueChanged.AddListener(color =>
            {
                renderer.material.color = color;
                Color = color;
            });

            renderer.material.color = picker.CurrentColor;
            // Only when this flag is set does the inspector's Color replace the picker's current
            // value.
            if (SetColorOnStart)
                picker.CurrentColor = Color;
        }

        private void Update()
        {
        }
    }
}
