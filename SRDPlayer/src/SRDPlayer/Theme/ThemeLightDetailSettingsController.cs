/*
 * Shows the selected light's colour temperature, colour, intensity and spot angle, and opens a
 * separate editor panel for each one. While the panel is active, Update takes a snapshot of the
 * stored settings whenever setPreValueFlag is raised, then refreshes the labels every frame from
 * LightDataManager. Each edit button activates its editor's parent Menu, hides this panel and
 * raises setPreValueFlag, so the editor captures its own starting value. Cancel writes the
 * snapshot back onto the light object and saves; OK just saves. Both return to the light source
 * menu.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.UI;

namespace SRDPlayer.Theme
{
    /// <summary>
    /// Snapshot of one light's four editable values. Every field is a value type (float or Color),
    /// so Clone yields a copy that shares no state with the original.
    /// </summary>
    public class initLightDetailLightData
    {
        public float colorTemperature;
        public Color color;
        public float intensity;
        public float angle;

        public initLightDetailLightData Clone()
        {
            return new initLightDetailLightData
            {
                colorTemperature = colorTemperature, color = color, intensity = intensity, angle = angle
            };
        }
    }
    public class ThemeLightDetailSettingsController : MonoBehaviour
    {
        /// <summary>
        /// Until the first capture its fields are zero, so a Cancel before any capture writes zeros
        /// and a default colour.
        /// </summary>
        private initLightDetailLightData m_initLightDetailLightData = new initLightDetailLightData();
        [Header("Panel")]
        // 本体のpanel
        [SerializeField]
        private GameObject m_Panel;
        // 光源設定のpanel
        [SerializeField]
        private GameObject m_LightSourcePanel;

        [Header("Color Temperature")]
        // 色温度を変更するためのボタン
        [SerializeField]
        private Button m_colorTemperatureButton;
        // 色温度の編集パネル
        [SerializeField]
        private GameObject m_colorTemperaturePanel;

        [Header("Color")]
        // 色を変更するためのボタン
        [SerializeField]
        private Button m_colorButton;
        // 色の編集パネル
        [SerializeField]
        private GameObject m_colorPanel;

        [Header("Intensity")]
        // 強さを変更するためのボタン
        [SerializeField]
        private Button m_intensityButton;
        // 強さの編集パネル
        [SerializeField]
        private GameObject m_intensityPanel;

        [Header("Angle")]
        // 角度を変更するためのボタン
        [SerializeField]
        private Button m_angleButton;
        // 角度の編集パネル
        [SerializeField]
        private GameObject m_anglePanel;

        [Header("Misc")]
        private ThemeController m_themesController;
        // 決定ボタン
        [SerializeField]
        private Button m_okButton;
        // キャンセルボタン
        [SerializeField]
        private Button m_cancelButton;
        // 初期化ボタン
        [SerializeField]
        private Button m_resetButton;
        private ThemeUIController m_themeUIController;

        // Menu.csが購読している、BackButtonPressedActionに対し、GoBackメソッドを追加で登録している
        private void OnEnable()
        {
            Controls.BackButtonPressedAction += GoBack;
        }
        
        private void OnDisable()
        {
            Controls.BackButtonPressedAction -= GoBack;
        }
        
        // 色温度、色、強さ、角度の設定値反映
        private void Update()
        {
            // Labels and the snapshot are only updated while this panel is visible.
            if (m_Panel.activeSelf)
            {
                if (Singleton<LightDataManager>.Instance.setPreValueFlag)
                {
                    // The snapshot is taken from the stored m_lightSettings entry, not from the
                    // live light object.
                    m_initLightDetailLightData.colorTemperature = Singleton<LightDataManager>.Instance.m_lightSettings[Singleton<LightDataManager>.Instance.m_SelectedLightIndex].temperature;
                    m_initLightDetailLightData.color = Singleton<LightDataManager>.Instance.m_lightSettings[Singleton<LightDataManager>.Instance.m_SelectedLightIndex].color;
                    m_initLightDetailLightData.intensity = Singleton<LightDataManager>.Instance.m_lightSettings[Singleton<LightDataManager>.Instance.m_SelectedLightIndex].strength;
                    m_initLightDetailLightData.angle = Singleton<LightDataManager>.Instance.m_lightSettings[Singleton<LightDataManager>.Instance.m_SelectedLightIndex].angle;
                    // Cleared after one capture; the edit buttons below raise it again, which
                    // hides this panel first.
                    Singleton<LightDataManager>.Instance.setPreValueFlag = false;
                }
                // Each label is found by child name every frame; if a name is missing, Find
                // returns null and GetComponent throws.
                m_Panel.transform.Find("ColorTemperature_Value").GetComponent<TextMeshProUGUI>().text =
                    Singleton<LightDataManager>.Instance
                        .m_lightSettings[Singleton<LightDataManager>.Instance.m_SelectedLightIndex].temperature
                        .ToString() + "K";

                // The hex text is "#" followed by the element at index 3 of the list that
                // ConvertColorCodeList returns for the live light's colour.
                m_Panel.transform.Find("Hex_Text").GetComponent<TextMeshProUGUI>().text = "#" +
                    Singleton<LightDataManager>.Instance
                        .ConvertColorCodeList(Singleton<LightDataManager>.Instance
                            .m_LightObjectList[Singleton<LightDataManager>.Instance.m_SelectedLightIndex].color)[3];
                // The swatch and hex text read the live light, while the temperature label reads
                // the stored setting.
                m_Panel.transform.Find("Color_Image").GetComponent<Image>().color =
                    Singleton<LightDataManager>.Instance
                        .m_LightObjectList[Singleton<LightDataManager>.Instance.m_SelectedLightIndex].color;
                // Intensity is floored for display: 123.9 shows "123".
                m_Panel.transform.Find("Strength_Value").GetComponent<TextMeshProUGUI>().text =
                    Mathf.Floor(Singleton<LightDataManager>.Instance.m_selectedLightObject
                        .GetComponent<HDAdditionalLightData>().intensity).ToString();
                // The spot angle is floored and shown with a degree sign.
                m_Panel.transform.Find("Angle_Value").GetComponent<TextMeshProUGUI>().text =
                    Mathf.Floor(Singleton<LightDataManager>.Instance.m_selectedLightObject.spotAngle) + "°";
            }
        }

        /// <summary>
        /// 前へ戻る操作が行われた場合の処理をまとめるメソッド
        /// </summary>
        private void GoBack()
        {
            // Other controllers subscribe to the same back event, so this one acts only when its
            // own menu category is active and its panel is showing.
            if (
                Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.LIGHTDETAILADJUSTMENTMENU &&
                m_Panel.activeSelf) ClickedCancelButton(); // 光源設定のパネルの場合
        }

        private void Start()
        {
            AddListeners();
        }

        /// <summary>
        /// 色温度、色、強さ、角度のコールバック登録
        /// </summary>
        private void AddListeners()
        {
            m_colorTemperatureButton.onClick.AddListener(ClickedGotoColorTemperatureEditButton);
            m_colorButton.onClick.AddListener(ClickedGotoColorEditButton);
            m_intensityButton.onClick.AddListener(ClickedGotoIntensityEditButton);
            m_angleButton.onClick.AddListener(ClickedGotoAngleEditButton);
            m_okButton.onClick.AddListener(ClickedOkButton);
            m_cancelButton.onClick.AddListener(ClickedCancelButton);
            m_resetButton.onClick.AddListener(ClickedResetButton);
        }

        /// <summary>
        /// 温度の設定パネルを開く
        /// </summary>
        private void ClickedGotoColorTemperatureEditButton()
        {
            // 各設定パネルを開く
            m_colorTemperaturePanel.transform.parent.GetComponent<Menu>().Activate();
            // 色温度、色、強さ、角度の設定パネルを閉じる
            DeActiveLightSourcePanel();
            // 初期値保存用のフラグを立てる
            Singleton<LightDataManager>.Instance.setPreValueFlag = true;
        }

        /// <summary>
        /// 色の設定パネルを開く
        /// </summary>
        private void ClickedGotoColorEditButton()
        {
            // Order: open the target editor, hide this panel, then raise the flag so the editor's
            // Update captures its starting value.
            m_colorPanel.transform.parent.GetComponent<Menu>().Activate();
            DeActiveLightSourcePanel();
            Singleton<LightDataManager>.Instance.setPreValueFlag = true;
        }

        /// <summary>
        /// 強さの設定パネルを開く
        /// </summary>
        private void ClickedGotoIntensityEditButton()
        {
            m_intensityPanel.transform.parent.GetComponent<Menu>().Activate();
            DeActiveLightSourcePanel();
            Singleton<LightDataManager>.Instance.setPreValueFlag = true;
        }

        /// <summary>
        /// 角度の設定パネルを開く
        /// </summary>
        private void ClickedGotoAngleEditButton()
        {
            m_anglePanel.transform.parent.GetComponent<Menu>().Activate();
            DeActiveLightSourcePanel();
            Singleton<LightDataManager>.Instance.setPreValueFlag = true;
        }

        /// <summary>
        /// キャンセルボタンを押した時に呼び出される
        /// </summary>
        private void ClickedCancelButton()
        {
            // The snapshot is restored onto m_LightObjectList at the selected index before saving.
            var _index = Singleton<LightDataManager>.Instance.m_SelectedLightIndex;
            Singleton<LightDataManager>.Instance.m_LightObjectList[_index].colorTemperature = m_initLightDetailLightData.colorTemperature;
            Singleton<LightDataManager>.Instance.m_LightObjectList[_index].color = m_initLightDetailLightData.color;
            Singleton<LightDataManager>.Instance.m_LightObjectList[_index].GetComponent<HDAdditionalLightData>().intensity = m_initLightDetailLightData.intensity;
            Singleton<LightDataManager>.Instance.m_LightObjectList[_index].spotAngle = m_initLightDetailLightData.angle;
            Singleton<LightDataManager>.Instance.SaveLightSettings();
            // 光源設定パネルを閉じる
            DeActiveLightSourcePanel();
            // 光源パネルを開く
            m_LightSourcePanel.transform.parent.GetComponent<Menu>().Activate();
        }
        /// <summary>
        /// リセットボタンを押した時に呼び出される
        /// </summary>
        private void ClickedResetButton()
        {
            // Reset goes through ThemeController with the active theme and selected light indices;
            // the snapshot is left as it is.
            Singleton<ThemeController>.Instance.ResetLight(Singleton<LightDataManager>.Instance.m_ActiveThemeIndex,
                Singleton<LightDataManager>.Instance.m_SelectedLightIndex);
        }

        /// <summary>
        /// 決定ボタンを押した時に呼び出される
        /// </summary>
        private void ClickedOkButton()
        {
            // 値の保存をする
            Singleton<LightDataManager>.Instance.SaveLightSettings();
            // 光源設定パネルを閉じる
            DeActiveLightSourcePanel();
            // 光源パネルを開く
            m_LightSourcePanel.transform.parent.GetComponent<Menu>().Activate();
        }

        /// <summary>
        /// 光源設定パネルを開く
        /// </summary>
        public void ActiveLightSourcePanel()
        {
            // Shows the panel and activates its parent Menu, which the category check in GoBack
            // relies on.
            m_Panel.SetActive(true);
            m_Panel.transform.parent.GetComponent<Menu>().Activate();
        }

        /// <summary>
        /// 光源設定パネルを閉じる
        /// </summary>
        public void DeActiveLightSourcePanel()
        {
            // Hides the panel and deactivates its parent Menu; every edit button, OK and Cancel
            // call this.
            m_Panel.SetActive(false);
            m_Panel.transform.parent.GetComponent<Menu>().DeActivate();
        }
    }
}
