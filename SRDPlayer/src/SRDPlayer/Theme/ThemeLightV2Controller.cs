/*
 * Runs the light settings panel, where the user picks an exposure mode and a sky volume profile
 * and can open the manual exposure and light source panels. When SkyBoxAndExposureDataManager
 * raises setPreValueFlag while the panel is shown, Update records the current profile index,
 * exposure value and exposure mode and rebuilds both dropdowns from that state. Dropdown changes
 * are applied to the scene through the data manager at once. Cancel writes the recorded values
 * back to the data manager and saves, OK saves as is, and both return to the light home menu.
 */
using SRDPlayer.Theme;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace SRDPlayer.Theme
{
    public class ThemeLightV2Controller : MonoBehaviour
    {
        [SerializeField] GameObject m_Panel;
        [SerializeField] GameObject m_ManualExposurePanel;
        [SerializeField] GameObject m_LightSourcePanel;

        [Header("Exposure")]
        [SerializeField] TMP_Dropdown m_exposureDropdown;
        [SerializeField] Button m_exposureEditButton;

        [Header("Skybox")]
        [SerializeField] TMP_Dropdown m_skyboxDropdown;

        [Header("Light Source")]
        [SerializeField] Button m_LightsourceEditButton;

        [Header("Misc")]
        [SerializeField] Button m_okButton;
        [SerializeField] Button m_cancelButton;

        [Header("Dependencies")]
        [SerializeField] Menu m_lightHomeMenu;

        private AddLocalization m_localization;
        private ThemeUIController m_themeUIController;
        private bool m_listenersAdded;

        /// <summary>
        /// Exposure dropdown index now in effect; 0 is the "Auto" option, so this value also
        /// decides whether the edit button is usable.
        /// </summary>
        int m_selectedExposureOperationType;
        /// <summary>
        /// The m_pre fields hold the state recorded when the snapshot in Update ran;
        /// ClickedCancelButton writes them back.
        /// </summary>
        int m_preSelectedExposureOperationType;
        int m_selectedSkyBoxType;
        int m_preSelectedSkyBoxType;
        int m_preVolumeProfileIndex;
        float m_preExposureValue;



        private void OnEnable()
        {
            Controls.BackButtonPressedAction += GoBack;
        }

        private void OnDisable()
        {
            Controls.BackButtonPressedAction -= GoBack;
        }
        // Start is called before the first frame update
        void Start()
        {
            AddListeners();
        }
        // 露出ドロップダウン設定
        
        private void SetExposureDropdown()
        {
            List<TMP_Dropdown.OptionData> options = new List<TMP_Dropdown.OptionData>();

            options.Add(new TMP_Dropdown.OptionData() { text = "Auto" });
            options.Add(new TMP_Dropdown.OptionData() { text = "Manual_Ex" });
            m_exposureDropdown.options = options;
            // The stored mode is read from the settings entry of the current profile and used
            // directly as the dropdown index, 0 for "Auto" and 1 for "Manual_Ex".
            m_preSelectedExposureOperationType = SkyBoxAndExposureDataManager.Instance.skyBoxAndExposureSettings[SkyBoxAndExposureDataManager.Instance.volumeProfileIndex].selectedExposureMode;
            m_selectedExposureOperationType = m_preSelectedExposureOperationType;
            // Set without notify, so filling the dropdown does not call ExposureDropdownChanged
            // and reapply the mode to the scene.
            m_exposureDropdown.SetValueWithoutNotify(SkyBoxAndExposureDataManager.Instance.skyBoxAndExposureSettings[SkyBoxAndExposureDataManager.Instance.volumeProfileIndex].selectedExposureMode);

        }
        // スカイボックスドロップダウン設定
        private void SetSkyBoxDropdown()
        {
            List<TMP_Dropdown.OptionData> options = new List<TMP_Dropdown.OptionData>();

            // Option i is built from profile i, so the dropdown index and volumeProfileIndex are
            // interchangeable, which SkyBoxDropdownChanged relies on.
            for (int i = 0; i < SkyBoxAndExposureDataManager.Instance.m_volumeProfileList.Count; i++)
            {
                string _textName = ChangeVolumeProfileNameToText(SkyBoxAndExposureDataManager.Instance.m_volumeProfileList[i].name);

                options.Add(new TMP_Dropdown.OptionData() { text = _textName });
            }
            m_skyboxDropdown.options = options;
            // The recorded skybox mode comes from the settings entry, while the dropdown shows
            // volumeProfileIndex.
            m_preSelectedSkyBoxType = SkyBoxAndExposureDataManager.Instance.skyBoxAndExposureSettings[SkyBoxAndExposureDataManager.Instance.volumeProfileIndex].selectedSkyboxMode;
            m_skyboxDropdown.SetValueWithoutNotify(SkyBoxAndExposureDataManager.Instance.volumeProfileIndex);
        }
        /// <summary>
        /// Maps a profile asset name to its dropdown label. "Day" becomes "Noon"; "Night", "Indoor"
        /// and "None" keep their names; any other name falls back to "Default_".
        /// </summary>
        private string ChangeVolumeProfileNameToText(string _volumeProfileName)
        {
            string _result;
            switch (_volumeProfileName)
            {
                case "Day":
                    _result = "Noon";
                    break;
                case "Night":
                    _result = "Night";
                    break;
                case "Indoor":
                    _result = "Indoor";
                    break;
                case "None":
                    _result = "None";
                    break;
                default:
                    _result = "Default_";
                    break;
            }
            return _result;
        }
        // Update is called once per frame
        void Update()
        {
            if (m_Panel.activeSelf)
            {
                // Puts keyboard or controller focus on the exposure dropdown. The comparison is
                // against firstSelectedGameObject, so once that is set the dropdown is not
                // re-selected each frame when the user navigates elsewhere.
                if (GameController.Instance.m_EventSystem.firstSelectedGameObject != m_exposureDropdown.transform.gameObject)
                {
                    GameController.Instance.m_EventSystem.SetSelectedGameObject(m_exposureDropdown.transform.gameObject);
                    GameController.Instance.m_EventSystem.firstSelectedGameObject = m_exposureDropdown.transform.gameObject;

                }

                // The snapshot runs once per raise of the flag, on a frame when this panel is
                // active, and the flag is then cleared so later frames keep the recorded values.
                if(SkyBoxAndExposureDataManager.Instance.setPreValueFlag)
                {
                    m_preVolumeProfileIndex = SkyBoxAndExposureDataManager.Instance.volumeProfileIndex;
                    m_preExposureValue = SkyBoxAndExposureDataManager.Instance.currentExposureValue;
                    SetExposureDropdown();
                    SetSkyBoxDropdown();
                    SkyBoxAndExposureDataManager.Instance.setPreValueFlag = false;
                }

                //露出が「自動」の場合、「編集」ボタンを無効化する
                if (m_selectedExposureOperationType == 0)
                {
                    m_exposureEditButton.enabled = false;
                    m_exposureEditButton.interactable = false;
                }
                else
                {
                    m_exposureEditButton.enabled = true;
                    m_exposureEditButton.interactable = true;
                }
            }
        }


        void GoBack()
        {
            // Reacts only when LIGHTADJUSTMENTMENU is current and the panel is shown, so back
            // presses meant for other menu categories never cancel here.
            if (MenuController.Instance.ActiveMenuCategory == MenuCategory.LIGHTADJUSTMENTMENU)
            {
                if (m_Panel.activeSelf)
                {
                    ClickedCancelButton();
                }
            }
        }

        /// <summary>
        /// AddListeners also runs from Start; handlers are registered only once either way.
        /// </summary>
        public void Initialize(AddLocalization _localization, ThemeUIController _themeUIController)
        {
            m_localization = _localization;
            m_themeUIController = _themeUIController;

            AddListeners();

        }

        /// <summary>
        /// Add listeners to the dropdowns and buttons of the light settings panel.
        /// </summary>
        void AddListeners()
        {
            // Without this guard, calling Initialize after Start would add every handler again and
            // each click would run twice.
            if (m_listenersAdded) return;
            m_listenersAdded = true;
            m_exposureDropdown.onValueChanged.AddListener(ExposureDropdownChanged);
            m_exposureEditButton.onClick.AddListener(ClickedExposureEditButton);
            m_skyboxDropdown.onValueChanged.AddListener(SkyBoxDropdownChanged);
            m_LightsourceEditButton.onClick.AddListener(ClickedGoToLightSourceButton);
            m_okButton.onClick.AddListener(ClickedOkButton);
            m_cancelButton.onClick.AddListener(ClickedCancelButton);
        }

        private void ExposureDropdownChanged(int _value)
        {
            // Writes the mode to the data manager and applies it straight away; the edit button
            // follows on the next Update through m_selectedExposureOperationType.
            m_selectedExposureOperationType = _value;
            SkyBoxAndExposureDataManager.Instance.selectedExposureMode = m_selectedExposureOperationType;
            SkyBoxAndExposureDataManager.Instance.ChangeExposureMode(_value);
        }
        private void SkyBoxDropdownChanged(int _value)
        {
            //現在設定されている露出モードを保持
            int _temp = m_selectedExposureOperationType;
            //選択したスカイボックスのタイプを保持
            m_selectedSkyBoxType = _value;
            // Order matters here. The index is set first so that the exposure value is read from
            // the new profile's settings; then the profile is applied, then that value, and the
            // mode kept in _temp is reapplied last.
            SkyBoxAndExposureDataManager.Instance.volumeProfileIndex = m_selectedSkyBoxType;
            SkyBoxAndExposureDataManager.Instance.currentExposureValue = SkyBoxAndExposureDataManager.Instance.skyBoxAndExposureSettings[m_selectedSkyBoxType].exposureValue;
            SkyBoxAndExposureDataManager.Instance.SetVolumeProfile(m_selectedSkyBoxType);
            SkyBoxAndExposureDataManager.Instance.SetExposureValue(SkyBoxAndExposureDataManager.Instance.currentExposureValue);
            SkyBoxAndExposureDataManager.Instance.ChangeExposureMode(_temp);
            // Shows the kept mode without notify, so ExposureDropdownChanged is not triggered a
            // second time.
            m_exposureDropdown.SetValueWithoutNotify(_temp);
        }

        private void ClickedGoToLightSourceButton()
        {
            DeActiveLightSettingsPanel();
            // Rebuilds the light source buttons and raises LightDataManager's flag, so the light
            // source panel takes its snapshot on its next active frame.
            LightDataManager.Instance.DestoryLightButtonManager();
            LightDataManager.Instance.SetLightSourceButtonPosition();
            LightDataManager.Instance.setPreValueFlag = true;
            m_LightSourcePanel.transform.parent.GetComponent<Menu>().Activate(false);
        }

        void ClickedCancelButton()
        {
            // The recorded values are written back before saving, so the save stores the pre-edit
            // state. m_themeUIController is only set by Initialize, so Initialize must have run
            // before Cancel or OK is used.
            SkyBoxAndExposureDataManager.Instance.volumeProfileIndex = m_preVolumeProfileIndex;
            SkyBoxAndExposureDataManager.Instance.currentExposureValue = m_preExposureValue;
            SkyBoxAndExposureDataManager.Instance.selectedExposureMode = m_preSelectedExposureOperationType;
            SkyBoxAndExposureDataManager.Instance.selectedSkyboxMode = m_preSelectedSkyBoxType;
            SkyBoxAndExposureDataManager.Instance.SaveSkyBoxAndExposureSetting();
            m_themeUIController.SaveLightSettings();
            DeActiveLightSettingsPanel();
            m_lightHomeMenu.Activate(false);
        }

        void ClickedOkButton()
        {
            // Saves the state the dropdown handlers have already applied.
            SkyBoxAndExposureDataManager.Instance.SaveSkyBoxAndExposureSetting();
            m_themeUIController.SaveLightSettings();
            DeActiveLightSettingsPanel();
            m_lightHomeMenu.Activate(false);
        }
        
        private void ClickedExposureEditButton()
        {
            DeActiveLightSettingsPanel();
            m_ManualExposurePanel.transform.parent.GetComponent<Menu>().Activate(false);
            // Raised after the switch so that ThemeManualExposureController, which checks the same
            // flag, records the exposure value once its panel is active.
            SkyBoxAndExposureDataManager.Instance.setPreValueFlag = true;
        }

        public void ActiveLightSettingsPanel()
        {
            m_Panel.SetActive(true);
            // Panel visibility and its parent Menu's activation are changed together, mirrored in
            // DeActiveLightSettingsPanel.
            m_Panel.transform.parent.GetComponent<Menu>().Activate(false);
        }

        public void DeActiveLightSettingsPanel()
        {
            m_Panel.SetActive(false);
            m_Panel.transform.parent.GetComponent<Menu>().DeActivate();
        }
    }
}
