/*
 * Lets the user edit the colour temperature of the selected light with a slider covering 3500 K to
 * 15000 K in 100 K steps. Start turns on the global GraphicsSettings switches for linear intensity
 * and colour temperature. While the panel is shown, Update captures the stored temperature once,
 * when LightDataManager's setPreValueFlag is set, and clears the flag. It then places the slider
 * and the Kelvin label each frame. Slider moves set the temperature on the selected light object
 * for preview. OK stores the value in m_lightSettings at the selected index and saves, while
 * Cancel or the back button restores the original on the light object and saves. Both close the
 * panel and reactivate the detail settings menu.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

namespace SRDPlayer.Theme
{

    public class ThemeColorTemperatureController : MonoBehaviour
    {
        // Temperature slider min and max value
        private float m_temperatureSlider_minValue = 3500;
        /// <summary>
        /// Slider positions count 100 K steps above the minimum, so the top position is (15000 -
        /// 3500) / 100 = 115.
        /// </summary>
        private float m_temperatureSlider_maxValue = 15000;

        // Serialized Fields
        [Header("Panel")]
        [SerializeField] private GameObject m_Panel;
        [SerializeField] private GameObject m_LightDetailSettingsPanel;

        [Header("Slider")]
        [SerializeField] private Slider m_temperatureSlider;

        [Header("Slider")]
        [SerializeField] private TextMeshProUGUI m_temperatureMinValueText;
        [SerializeField] private TextMeshProUGUI m_temperatureMaxValueText;

        [Header("Misc")]
        [SerializeField] private Button m_okButton;
        [SerializeField] private Button m_cancelButton;

        // Private Fields
        private float m_TemperatureColorValue;
        private float m_preTemperatureColorValue;
        /// <summary>
        /// Span of the range, 11500, computed in Start and used for the top slider position.
        /// </summary>
        private float m_diffNormalizedTemperatureValue;

        private void OnEnable()
        {
            // Register back button event.
            Controls.BackButtonPressedAction += GoBack;
        }

        private void OnDisable()
        {
            // Unregister back button event.
            Controls.BackButtonPressedAction -= GoBack;
        }

        // back button event. Activate or Deactivate Panel.
        private void GoBack()
        {
            // Acts only in the light adjustment menu with this panel shown, and then behaves like
            // Cancel.
            if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.LIGHTUIADJUSTMENTMENU)
            {
                if (m_Panel.activeSelf == true)
                {
                    ClickedCancelButton();
                }
            }
        }

        // Start is called before the first frame update
        private void Start()
        {
            m_diffNormalizedTemperatureValue = m_temperatureSlider_maxValue - m_temperatureSlider_minValue;

            // Project-wide settings; with lightsUseColorTemperature enabled, Unity uses a light's
            // colorTemperature value when rendering it.
            GraphicsSettings.lightsUseLinearIntensity = true;
            GraphicsSettings.lightsUseColorTemperature = true;

            AddListeners();
        }

        //Update is called once per frame
        void Update()
        {
            if (m_Panel.activeSelf == true)
            {
                if (Singleton<LightDataManager>.Instance.setPreValueFlag == true)
                {
                    // The range labels are refreshed each time a stored value is captured.
                    m_temperatureMinValueText.text = m_temperatureSlider_minValue.ToString();
                    m_temperatureMaxValueText.text = m_temperatureSlider_maxValue.ToString();

                    // The original comes from m_lightSettings at the selected index and is kept
                    // for Cancel.
                    m_preTemperatureColorValue = Singleton<LightDataManager>.Instance.m_lightSettings[Singleton<LightDataManager>.Instance.m_SelectedLightIndex].temperature;

                    m_TemperatureColorValue = m_preTemperatureColorValue;

                    Singleton<LightDataManager>.Instance.setPreValueFlag = false;
                }

                // Convert the temperature to the slider value in steps of 100K
                if (m_TemperatureColorValue > m_temperatureSlider_maxValue)
                {
                    // Only the slider is clamped. A stored 20000 puts it at 11500 / 100 = 115, and
                    // 2000 puts it at 0, while the label below still shows the unclamped value.
                    m_temperatureSlider.SetValueWithoutNotify((m_diffNormalizedTemperatureValue) / 100.0f);
                }
                else if (m_TemperatureColorValue < m_temperatureSlider_minValue)
                {
                    m_temperatureSlider.SetValueWithoutNotify(0);
                }
                else
                {
                    // Example: 6500 K gives (6500 - 3500) / 100 = 30.
                    m_temperatureSlider.SetValueWithoutNotify((m_TemperatureColorValue - m_temperatureSlider_minValue) / 100.0f);
                }

                m_Panel.transform.Find("ColorTemperature_Value_Text").GetComponent<TextMeshProUGUI>().text = m_TemperatureColorValue.ToString() + "K";
            }
        }

        // Register button clicked events
        private void AddListeners()
        {
            m_temperatureSlider.onValueChanged.AddListener(OnTemperatureSliderChanged);
            m_okButton.onClick.AddListener(ClickedOkButton);
            m_cancelButton.onClick.AddListener(ClickedCancelButton);
        }

        // changed temperature color value
        private void OnTemperatureSliderChanged(float _value)
        {
            // Convert the slider value back to the temperature, starting at m_temperatureSlider_minValue
            m_TemperatureColorValue = (_value * 100.0f) + m_temperatureSlider_minValue;
            Debug.Log(m_TemperatureColorValue);
            // Preview only; nothing is stored until OK or Cancel.
            Singleton<LightDataManager>.Instance.m_selectedLightObject.colorTemperature = m_TemperatureColorValue;
        }

        private void ClickedCancelButton()
        {
            // Restore pre value and save
            Singleton<LightDataManager>.Instance.m_selectedLightObject.colorTemperature = m_preTemperatureColorValue;
            Singleton<LightDataManager>.Instance.SaveLightSettings();

            DeActiveColorTemperaturePanel();
            m_LightDetailSettingsPanel.transform.parent.GetComponent<Menu>().Activate(false);
        }

        //ok button event. save light value
        private void ClickedOkButton()
        {
            // Save Light dataFile
            Singleton<LightDataManager>.Instance.m_lightSettings[Singleton<LightDataManager>.Instance.m_SelectedLightIndex].temperature = m_TemperatureColorValue;
            Singleton<LightDataManager>.Instance.SaveLightSettings();

            DeActiveColorTemperaturePanel();
            m_LightDetailSettingsPanel.transform.parent.GetComponent<Menu>().Activate(false);
        }

        /// <summary>
        /// Shows the panel and activates its parent Menu; the stored value is captured only if
        /// setPreValueFlag has been set.
        /// </summary>
        public void ActiveColorTemperaturePanel()
        {
            m_Panel.SetActive(true);
            m_Panel.transform.parent.GetComponent<Menu>().Activate(false);
        }

        public void DeActiveColorTemperaturePanel()
        {
            // Hides the panel and deactivates its parent Menu.
            m_Panel.SetActive(false);
            m_Panel.transform.parent.GetComponent<Menu>().DeActivate();
        }
    }
}
