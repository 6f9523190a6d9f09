/*
 * Lets the user edit the RGB colour of the light selected in LightDataManager with three sliders
 * on a panel. While the panel is active, Update reads the stored colour once, when
 * LightDataManager's setPreValueFlag is set, and then clears that flag. On every such frame it
 * also redraws the sliders, the value texts and the swatch from m_Color. Slider moves write the
 * colour straight to the selected light object as a live preview. OK writes the working colour
 * into m_LightObjectList at the selected index and saves, while Cancel or the back button writes
 * back the remembered original and saves. Both then close the panel and reactivate the light
 * detail settings menu.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SRDPlayer.Theme
{
    // Class for controlling theme color
    public class ThemeColorController : MonoBehaviour
    {
        // Serialized Fields
        [Header("Panel")]
        [SerializeField] private GameObject m_Panel;
        [SerializeField] private GameObject m_LightDetailSettingsPanel;

        [Header("Slider")]
        [SerializeField] private Slider m_redColorSlider;
        [SerializeField] private Slider m_greenColorSlider;
        [SerializeField] private Slider m_blueColorSlider;

        [Header("Misc")]
        [SerializeField] private Button m_okButton;
        [SerializeField] private Button m_cancelButton;

        // Private Fields
        private Color m_Color;
        /// <summary>
        /// Colour captured when the panel picks up the stored value; Cancel writes it back, while
        /// m_Color is the working copy the sliders edit.
        /// </summary>
        private Color m_preColor;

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
            // Acts only while the light adjustment menu is the active category and this panel is
            // shown, so back presses elsewhere are ignored; it behaves exactly like Cancel.
            if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.LIGHTUIADJUSTMENTMENU)
            {
                if (m_Panel.activeSelf == true)
                {
                    ClickedCancelButton();
                }
            }
        }

        // Start is called before the first frame update.
        private void Start()
        {
            AddListeners();
        }

        // Update is called once per frame.
        void Update()
        {
            if (m_Panel.activeSelf == true)
            {
                // setPreValueFlag is a one-shot signal on the shared manager, and the temperature
                // controller clears it too. Capturing only once per opening keeps later frames
                // from overwriting the user's slider edits.
                if (Singleton<LightDataManager>.Instance.setPreValueFlag == true)
                {
                    m_preColor = Singleton<LightDataManager>.Instance.m_lightSettings[Singleton<LightDataManager>.Instance.m_SelectedLightIndex].color;
                    m_Color = m_preColor;
                    Singleton<LightDataManager>.Instance.setPreValueFlag = false;
                }

                // SetValueWithoutNotify keeps the sliders in step with m_Color without firing
                // onValueChanged, which would push the colour to the light again every frame.
                m_redColorSlider.SetValueWithoutNotify(m_Color.r);
                m_greenColorSlider.SetValueWithoutNotify(m_Color.g);
                m_blueColorSlider.SetValueWithoutNotify(m_Color.b);

                // Entries 0 to 2 of ConvertColorCodeList feed the channel labels and entry 3 feeds
                // the hex label, each prefixed with "#". The panel must have children with exactly
                // these names for Find to locate them.
                m_Panel.transform.Find("Color_Red_Value_Text").GetComponent<TextMeshProUGUI>().text = "#" + Singleton<LightDataManager>.Instance.ConvertColorCodeList(m_Color)[0];
                m_Panel.transform.Find("Color_Green_Value_Text").GetComponent<TextMeshProUGUI>().text = "#" + Singleton<LightDataManager>.Instance.ConvertColorCodeList(m_Color)[1];
                m_Panel.transform.Find("Color_Blue_Value_Text").GetComponent<TextMeshProUGUI>().text = "#" + Singleton<LightDataManager>.Instance.ConvertColorCodeList(m_Color)[2];
                m_Panel.transform.Find("Hex_Text").GetComponent<TextMeshProUGUI>().text = "#" + Singleton<LightDataManager>.Instance.ConvertColorCodeList(m_Color)[3];
                m_Panel.transform.Find("Color_Image").GetComponent<Image>().color = m_Color;
            }
        }

        // Register button clicked events.
        private void AddListeners()
        {
            // Called once from Start; calling it again would register every handler a second time.
            m_redColorSlider.onValueChanged.AddListener(OnRedColorSliderValueChanged);
            m_greenColorSlider.onValueChanged.AddListener(OnGreenColorSliderValueChanged);
            m_blueColorSlider.onValueChanged.AddListener(OnBlueColorSliderValueChanged);
            m_okButton.onClick.AddListener(ClickedOkButton);
            m_cancelButton.onClick.AddListener(ClickedCancelButton);
        }

        // Change Color AS Whole
        private void OnRedColorSliderValueChanged(float _value)
        {
            // Only the red channel changes and the whole colour is pushed to the light for
            // preview, so slider 0.5 on a white m_Color gives (0.5, 1, 1). Nothing is saved until
            // OK or Cancel.
            m_Color.r = _value;

            Singleton<LightDataManager>.Instance.m_selectedLightObject.color = m_Color;
        }

        private void OnGreenColorSliderValueChanged(float _value)
        {
            m_Color.g = _value;

            Singleton<LightDataManager>.Instance.m_selectedLightObject.color = m_Color;
        }

        private void OnBlueColorSliderValueChanged(float _value)
        {
            m_Color.b = _value;

            Singleton<LightDataManager>.Instance.m_selectedLightObject.color = m_Color;
        }

        private void ClickedCancelButton()
        {
            // Restore pre value and save
            Singleton<LightDataManager>.Instance.m_LightObjectList[Singleton<LightDataManager>.Instance.m_SelectedLightIndex].color = m_preColor;
            Singleton<LightDataManager>.Instance.SaveLightSettings();

            DeActiveColorPanel();
            // Returns control to the menu that owns the light detail settings panel.
            m_LightDetailSettingsPanel.transform.parent.GetComponent<Menu>().Activate(false);
        }

        //ok button event. save light value
        private void ClickedOkButton()
        {
            // Save Light dataFile
            Singleton<LightDataManager>.Instance.m_LightObjectList[Singleton<LightDataManager>.Instance.m_SelectedLightIndex].color = m_Color;
            Singleton<LightDataManager>.Instance.SaveLightSettings();

            DeActiveColorPanel();
            m_LightDetailSettingsPanel.transform.parent.GetComponent<Menu>().Activate(false);
        }

        /// <summary>
        /// Shows the panel and activates its parent Menu; the stored colour is only picked up if
        /// setPreValueFlag has been set.
        /// </summary>
        public void ActiveColorPanel()
        {
            m_Panel.SetActive(true);
            m_Panel.transform.parent.GetComponent<Menu>().Activate(false);
        }

        public void DeActiveColorPanel()
        {
            m_Panel.SetActive(false);
            m_Panel.transform.parent.GetComponent<Menu>().DeActivate();
        }
    }
}
