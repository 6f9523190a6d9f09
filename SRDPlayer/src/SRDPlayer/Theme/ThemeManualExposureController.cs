/*
 * Runs the manual exposure panel, where a slider sets the exposure value and pushes it to
 * SkyBoxAndExposureDataManager as it moves. When the manager's setPreValueFlag is raised while the
 * panel is shown, Update records the current profile's saved exposure value and moves the slider
 * to it without firing. Cancel puts the recorded value back as currentExposureValue before saving,
 * OK saves as is, and both return to the light settings menu.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.UI;

namespace SRDPlayer.Theme
{
    public class ThemeManualExposureController : MonoBehaviour
    {
        [SerializeField] GameObject m_Panel;
        [SerializeField] GameObject m_LightSettingsPanel;

        [Header("Exposure")]
        [SerializeField] private Slider m_exposureSlider;
        [SerializeField] private float m_preExpsureValue;
        /// <summary>
        /// The value shown and edited. It starts at 2 until the first snapshot replaces it, and
        /// Start moves the slider there without firing.
        /// </summary>
        [SerializeField] private float m_expsureValue = 2f;
        public Exposure _expsure;

        [Header("Misc")]
        [SerializeField] Button m_okButton;
        [SerializeField] Button m_cancelButton;
        [SerializeField] Volume m_VolumeProfile;

        [Header("Dependencies")]
        LightIntensity m_lightIntensity;

        private void OnEnable()
        {
            Controls.BackButtonPressedAction += GoBack;
        }

        private void OnDisable()
        {
            Controls.BackButtonPressedAction -= GoBack;
        }

        void GoBack()
        {
            // Back acts as Cancel only while LIGHTUIADJUSTMENTMENU is current and the panel is
            // shown.
            if (MenuController.Instance.ActiveMenuCategory == MenuCategory.LIGHTUIADJUSTMENTMENU)
            {
                if(m_Panel.activeSelf)
                {
                    ClickedCancelButton();
                }
            }
        }

        // Start is called before the first frame update
        void Start()
        {
            
            AddListeners();
            UpdateStrengthUI(m_expsureValue);

        }

        // Update is called once per frame
        void Update()
        {
            if(m_Panel.activeSelf)
            {
                if(SkyBoxAndExposureDataManager.Instance.setPreValueFlag)
                {
                    // Reads the saved value of the current profile rather than
                    // currentExposureValue, so the restore point is the stored setting.
                    m_preExpsureValue = SkyBoxAndExposureDataManager.Instance.skyBoxAndExposureSettings[SkyBoxAndExposureDataManager.Instance.volumeProfileIndex].exposureValue;
                    m_expsureValue = m_preExpsureValue;
                    m_exposureSlider.SetValueWithoutNotify(SkyBoxAndExposureDataManager.Instance.skyBoxAndExposureSettings[SkyBoxAndExposureDataManager.Instance.volumeProfileIndex].exposureValue);
                    SkyBoxAndExposureDataManager.Instance.setPreValueFlag = false;
                }


                // Refreshed every frame from m_expsureValue, so 1.5 shows as "1.5EV". This relies
                // on a child named Exposure_Current_Value that holds a TextMeshProUGUI.
                m_Panel.transform.Find("Exposure_Current_Value").GetComponent<TextMeshProUGUI>().text = m_expsureValue.ToString() + "EV";

            }

        }

        /// <summary>
        /// Add listeners to the exposure slider and the OK and Cancel buttons.
        /// </summary>
        void AddListeners()
        {
            m_exposureSlider.onValueChanged.AddListener(ExposureSliderChanged);
            m_okButton.onClick.AddListener(ClickedOkButton);
            m_cancelButton.onClick.AddListener(ClickedCancelButton);
        }

        private void ExposureSliderChanged(float _value)
        {
            // The value is stored in the manager and applied at once, so the scene follows the
            // slider while it is dragged. UpdateStrengthUI sets the slider without notify, so this
            // handler does not re-enter itself.
            m_expsureValue = _value;
            SkyBoxAndExposureDataManager.Instance.currentExposureValue = m_expsureValue;
            UpdateStrengthUI(m_expsureValue);
            SkyBoxAndExposureDataManager.Instance.SetExposureValue( m_expsureValue);
            SetExposureValue();
        }

        private void SetExposureValue()
        {
            m_expsureValue = m_exposureSlider.value;
        }

        void UpdateStrengthUI(float _strength)
        {
            m_exposureSlider.SetValueWithoutNotify(_strength);
        }


        /// <summary>
        /// Reverts currentExposureValue; SaveSkyBoxAndExposureSetting then reapplies it to the scene.
        /// </summary>
        void ClickedCancelButton()
        {
            SkyBoxAndExposureDataManager.Instance.currentExposureValue = m_preExpsureValue;
            SkyBoxAndExposureDataManager.Instance.SaveSkyBoxAndExposureSetting();
            DeActiveManualExposurePanel();
            m_LightSettingsPanel.transform.parent.GetComponent<Menu>().Activate(false);
        }

        void ClickedOkButton()
        {
            // Saves whatever value the slider last pushed into the manager.
            SkyBoxAndExposureDataManager.Instance.SaveSkyBoxAndExposureSetting();
            DeActiveManualExposurePanel();
            m_LightSettingsPanel.transform.parent.GetComponent<Menu>().Activate(false);
        }

        public void ActiveManualExposurePanel()
        {
            m_Panel.SetActive(true);
            m_Panel.transform.parent.GetComponent<Menu>().Activate(false);
        }

        public void DeActiveManualExposurePanel()
        {
            m_Panel.SetActive(false);
            m_Panel.transform.parent.GetComponent<Menu>().DeActivate();
        }
    }
}
