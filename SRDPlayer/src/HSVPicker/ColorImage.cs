/*
 * Mirrors a ColorPicker's chosen color onto the Image on the same GameObject: Awake caches the
 * Image and subscribes to the picker's value changes, OnDestroy unsubscribes, and each change
 * becomes image.color.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HSVPicker
{
    [RequireComponent(typeof(Image))]
    public class ColorImage : MonoBehaviour
    {
        public ColorPicker picker;

        private Image image;

        void Awake()
        {
            image = GetComponent<Image>();
            picker.onValueChanged.AddListener(ColorChanged);
        }

        void OnDestroy()
        {
            picker.onValueChanged.RemoveListener(ColorChanged);
        }

        private void ColorChanged(Color newColor)
        {
            image.color = newColor;
        }
    }
}
