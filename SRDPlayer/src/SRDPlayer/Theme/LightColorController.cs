/*
 * Edits a light's color with three sliders as a live preview. Set loads the starting color and the
 * target light, and each slider change rewrites one channel and pushes it straight to the light.
 * Done hands the color to ThemeLightController.ApplyColor, while the back button calls RevertColor
 * instead. Initialize must run before the sliders are used, and Set must run before any slider
 * moves, since the handlers write to the stored light.
 */
namespace SRDPlayer.Theme
{
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;
    using TMPro;
    public class LightColorController : MonoBehaviour
    {
        [SerializeField]
        private Slider m_redSlider;
        [SerializeField]
        private TextMeshProUGUI m_redText;
        [SerializeField]
        private Slider m_greenSlider;
        [SerializeField]
        private TextMeshProUGUI m_greenText;
        [SerializeField]
        private Slider m_blueSlider;
        [SerializeField]
        private TextMeshProUGUI m_blueText;
        [SerializeField]
        private Button m_doneButton;

        // Private variables
        private ThemeLightController m_themeLightController;
        private Color m_color;
        private Light m_light;

        // Unity functions
        private void OnEnable()
        {
            // Subscribed only while enabled; GoBack also filters the event by menu category.
            Controls.BackButtonPressedAction += GoBack;
        }
        private void OnDisable()
        {
            Controls.BackButtonPressedAction -= GoBack;
        }

        // Button listeners
        private void GoBack()
        {
            // The back event is static on Controls and fires whatever menu is open, so it is acted
            // on only when the light color menu is the active category.
            if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.LIGHTSETTINGCOLORMENU)
            {
                m_themeLightController.RevertColor();
                GetComponent<Menu>().GoToParentMenu();
            }
        }

        public void Initialize(ThemeLightController _themeLightController)
        {
            // Initialize variables
            m_themeLightController = _themeLightController;
            // Add listeners
            AddListeners();
        }

        /// <summary>
        /// Adds all the listeners for the UI elements.
        /// </summary>
        private void AddListeners()
        {
            m_redSlider.onValueChanged.AddListener(RedSliderChanged);
            m_greenSlider.onValueChanged.AddListener(GreenSliderChanged);
            m_blueSlider.onValueChanged.AddListener(BlueSliderChanged);
            m_doneButton.onClick.AddListener(ClickedDoneButton);
        }

        private void RedSliderChanged(float _value)
        {
            // Color is a struct, so the channel is changed in m_color and the whole value is
            // assigned back to the light for the change to show.
            m_color.r = _value;
            m_light.color = m_color;
            UpdateTexts(m_color);
        }

        private void GreenSliderChanged(float _value)
        {
            m_color.g = _value;
            m_light.color = m_color;
            UpdateTexts(m_color);
        }

        private void BlueSliderChanged(float _value)
        {
            m_color.b = _value;
            m_light.color = m_color;
            UpdateTexts(m_color);
        }

        private void ClickedDoneButton()
        {
            m_themeLightController.ApplyColor(m_color);
            GetComponent<Menu>().GoToParentMenu();
        }

        public void Set(Color _color, Light _light)
        {
            // Set the parameters
            m_color = _color;
            m_light = _light;
            // Update the UI elements
            UpdateSliders(_color);
            UpdateTexts(_color);
        }

        private void UpdateSliders(Color _color)
        {
            // SetValueWithoutNotify keeps these updates from running the channel handlers and
            // touching the light.
            m_redSlider.SetValueWithoutNotify(_color.r);
            m_greenSlider.SetValueWithoutNotify(_color.g);
            m_blueSlider.SetValueWithoutNotify(_color.b);
        }

        private void UpdateTexts(Color _color)
        {
            // ToHtmlStringRGB yields six hex digits, RRGGBB, split into one pair per channel; for
            // example, pure red gives FF0000, shown as FF, 00 and 00.
            string _hex = ColorUtility.ToHtmlStringRGB(_color);
            m_redText.text = _hex.Substring(0, 2);
            m_greenText.text = _hex.Substring(2, 2);
            m_blueText.text = _hex.Substring(4, 2);
        }
    }
}
