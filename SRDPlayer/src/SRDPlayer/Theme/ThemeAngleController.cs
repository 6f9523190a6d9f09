/*
 * Drives the spot-angle panel for the light selected in LightDataManager. While the panel is
 * shown, Update snapshots the saved angle as the cancel value whenever setPreValueFlag is raised,
 * and mirrors the live spotAngle into the slider and label. Slider moves write straight to the
 * selected light. OK saves the live values with SaveLightSettings. Cancel first restores the
 * snapshot and then saves. The back button routes to Cancel only while the light adjustment menu
 * is active and the panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;


namespace SRDPlayer.Theme
{ 
    public class ThemeAngleController : MonoBehaviour
    {
        [Header("Panel")]
        [SerializeField] GameObject m_Panel;
        [SerializeField] GameObject m_LightDetailSettingsPanel;

        [Header("Slider")]
        [SerializeField] Slider         m_angleSlider;

        [Header("Misc")]
        [SerializeField] Button         m_okButton;
        [SerializeField] Button         m_cancelButton;

        float m_Angle, m_preAngle;

        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable keeps the back-button handler attached
        /// only while this component is enabled.
        /// </summary>
        void OnEnable()
        {
            Controls.BackButtonPressedAction                 += GoBack;
        }

        void OnDisable()
        {
            Controls.BackButtonPressedAction                 -= GoBack;
        }

        void GoBack()
        {
            if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.LIGHTUIADJUSTMENTMENU)
            {
                if (m_Panel.activeSelf == true)
                {
                    ClickedCancelButton();
                }
            }
        }

        // Start is called before the first frame update
        void Start()
        {
            AddListeners(); // Menambahkan fungsi button agar bisa melakukan logic
        }

        // Update is called once per frame
        void Update()
        {
            // m_SelectedLightIndex must point at a valid light while the panel is shown, because
            // both blocks below index with it.
            if (m_Panel.activeSelf == true)
            {
                if (Singleton<LightDataManager>.Instance.setPreValueFlag == true) // If setpre = ture maka masukkan angle setting ke variabel pre
                {
                    // The snapshot is floored, so a saved 45.7 degrees is restored by Cancel as
                    // 45.
                    m_preAngle = Mathf.Floor(Singleton<LightDataManager>.Instance.m_lightSettings[Singleton<LightDataManager>.Instance.m_SelectedLightIndex].angle);
                    m_Angle = m_preAngle;
                    Singleton<LightDataManager>.Instance.setPreValueFlag = false;
                }


                // Setting without notify keeps this per-frame sync from firing
                // OnAngleSliderValueChanged. The label also shows the floored value, so 30.9 is
                // shown as "30°".
                m_angleSlider.SetValueWithoutNotify(Singleton<LightDataManager>.Instance.m_LightObjectList[Singleton<LightDataManager>.Instance.m_SelectedLightIndex].spotAngle);
                m_Panel.transform.Find("Angle_Value_Text").GetComponent<TMPro.TextMeshProUGUI>().text = Mathf.Floor(Singleton<LightDataManager>.Instance.m_LightObjectList[Singleton<LightDataManager>.Instance.m_SelectedLightIndex].spotAngle).ToString() + "°"; // Fungsi agar data bergerak secara real time
            }
        }

        void AddListeners()
        {
            m_angleSlider.onValueChanged.AddListener(OnAngleSliderValueChanged); // Variabel untuk menyimpan nilai float dari slider
            m_okButton.onClick.AddListener(ClickedOkButton);
            m_cancelButton.onClick.AddListener(ClickedCancelButton);
        }

        void OnAngleSliderValueChanged(float _angleValue)
        {
            m_Angle = _angleValue; // Variabel m_A akan berubah sesuai dengan nilai slider
            Singleton<LightDataManager>.Instance.m_selectedLightObject.spotAngle = m_Angle; // Menyimpan nilai m_A ke data variabel Singleton
        }
        /// <summary>
        /// Restoring before saving makes m_lightSettings keep the pre-edit angle rather than the
        /// slider's last value.
        /// </summary>
        void ClickedCancelButton()
        {
            Singleton<LightDataManager>.Instance.m_selectedLightObject.spotAngle = m_preAngle;
            Singleton<LightDataManager>.Instance.SaveLightSettings();
            DeActiveAnglePanel();
            m_LightDetailSettingsPanel.transform.parent.GetComponent<Menu>().Activate(false);
        }

        void ClickedOkButton()
        {
            Singleton<LightDataManager>.Instance.SaveLightSettings();
            DeActiveAnglePanel();
            m_LightDetailSettingsPanel.transform.parent.GetComponent<Menu>().Activate(false);
        }

        /// <summary>
        /// Shows the panel and activates the Menu on its parent.
        /// </summary>
        public void ActiveAnglePanel()
        {
            m_Panel.SetActive(true);
            m_Panel.transform.parent.GetComponent<Menu>().Activate(false);
        }

        public void DeActiveAnglePanel() // Fungsi menunaktifkan panel adjustment
        {
            m_Panel.SetActive(false);
            m_Panel.transform.parent.GetComponent<Menu>().DeActivate();
        }


    }
}
