/*
 * Edits a list of Unity Light objects and their matching LightSetting records through a light
 * dropdown, a colour-temperature slider, a strength slider and a colour panel. Set must supply the
 * lists before any control event fires, because every handler indexes into them with the shared
 * m_selectedLight. Each handler writes both the setting and the live Light. The temperature slider
 * is an index into the temperature–colour pairs. The strength slider is a 0–1 fraction mapped
 * between the min and max of a LightIntensity chosen by light type.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SRDPlayer.Theme
{
    public class ThemeLightController : MonoBehaviour
    {
        [Header("Light")]
        [SerializeField]
        private TMP_Dropdown m_lightDropdown;

        [Header("Temperature")]
        [SerializeField]
        private Slider m_temperatureSlider;
        [SerializeField]
        private TextMeshProUGUI m_temperatureText;

        [Header("Strength")]
        [SerializeField]
        private Slider m_strengthSlider;
        [SerializeField]
        private TextMeshProUGUI m_strengthText;

        [Header("Color")]
        [SerializeField]
        private Button m_colorEditButton;
        [SerializeField]
        private Image m_colorImage;
        [SerializeField]
        private TextMeshProUGUI m_colorText;

        [Header("Misc")]
        [SerializeField]
        private Button m_doneButton;
        [SerializeField]
        private Button m_previewButton;
        [SerializeField]
        private Button m_resetButton;

        [Header("Dependencies")]
        [SerializeField]
        private LightColorController m_lightColorController;
        [SerializeField]
        private Menu m_lightPreviewMenu;

        private AddLocalization m_localization;
        private ThemeUIController m_themeUIController;
        private List<LightSetting> m_lightSettings;
        private List<Light> m_lights;
        private List<TemperatureColorPair> m_temperatureColorPairs;
        private List<LightIntensity> m_lightIntensities;
        /// <summary>
        /// Index shared by m_lights and m_lightSettings; the two lists must line up entry for
        /// entry.
        /// </summary>
        private int m_selectedLight;
        /// <summary>
        /// Intensity range for the selected light, refreshed by Set and by dropdown changes before
        /// any strength conversion.
        /// </summary>
        private LightIntensity m_lightIntensity;
        /// <summary>
        /// Light colour saved when the colour panel opens, so RevertColor can put it back.
        /// </summary>
        private Color m_colorBeforeGoingToColorPanel;

        private void OnEnable()
        {
        }
        
        private void OnDisable()
        {
        }

        /// <summary>
        /// Acts by the active menu category. In the light adjustment menu it restores the last
        /// saved settings and goes to the parent menu. In the preview menu it closes the preview
        /// and reactivates this menu.
        /// </summary>
        private void GoBack()
        {
            if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.LIGHTADJUSTMENTMENU)
            {
                m_themeUIController.SetLastSavedLightSettings();
                GetComponent<Menu>().GoToParentMenu();
            }
            else if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.LIGHTSETTINGPREVIEW)
            {
                m_lightPreviewMenu.DeActivate();
                GetComponent<Menu>().Activate();
            }
        }

        /// <summary>
        /// 初期化処理を行うメソッド
        /// </summary>
        /// <param name="_localization"></param>
        /// <param name="_themeUIController"></param>
        public void Initialize(AddLocalization _localization, ThemeUIController _themeUIController)
        {
            m_localization = _localization;
            m_themeUIController = _themeUIController;
            // ライトカラー設定コンポーネントの初期化を行う
            m_lightColorController.Initialize(this);

            // Each call adds the handlers again, so a second call would make every event invoke
            // them twice.
            AddListeners();
        }

        /// <summary>
        /// スライダーなどでChange Eventが発火した時に呼び出される関数を登録する
        /// </summary>
        private void AddListeners()
        {
            m_lightDropdown.onValueChanged.AddListener(LightDropdownChanged);
            m_temperatureSlider.onValueChanged.AddListener(TemperatureSliderChanged);
            m_strengthSlider.onValueChanged.AddListener(StrengthSliderChanged);
            m_colorEditButton.onClick.AddListener(ClickedColorEditButton);
            m_doneButton.onClick.AddListener(ClickedDoneButton);
            m_previewButton.onClick.AddListener(ClickedPreviewButton);
            m_resetButton.onClick.AddListener(ClickedResetButton);
        }

        /// <summary>
        /// ライトを切り替える
        /// </summary>
        /// <param name="_value"></param>
        private void LightDropdownChanged(int _value)
        {
            m_selectedLight = _value;
            // The range must be refreshed before UpdateUI, because UpdateStrengthUI normalises the
            // stored strength with it; otherwise the previous light's range would be used.
            m_lightIntensity = GetLightIntensity(m_lights[m_selectedLight]);
            UpdateUI(m_lightSettings[_value]);
        }

        /// <summary>
        /// 色温度の変更
        /// </summary>
        /// <param name="_value"></param>
        private void TemperatureSliderChanged(float _value)
        {
            // The slider value is truncated to an int index into the pairs; its maximum is set to
            // Count - 1 in UpdateTemperatureUI.
            var temperature = m_temperatureColorPairs[(int) _value].temperature;
            // The pair stores its colour as an HTML colour string that is parsed here; the
            // TryParse result is not checked.
            ColorUtility.TryParseHtmlString(m_temperatureColorPairs[(int) _value].color, out var color);

            UpdateTemperatureText(temperature);
            UpdateColorUI(color);

            // Both the stored setting and the live Light receive the new temperature and colour,
            // so the scene updates at once.
            m_lightSettings[m_selectedLight].temperature = temperature;
            m_lightSettings[m_selectedLight].color = color;
            m_lights[m_selectedLight].colorTemperature = temperature;
            m_lights[m_selectedLight].color = color;
        }

        /// <summary>
        /// 強さの変更
        /// </summary>
        /// <param name="_value"></param>
        private void StrengthSliderChanged(float _value)
        {
            // Lerp maps the fraction into the range: with min 0, max 10 and a slider value of
            // 0.25, the strength is 2.5. Values outside 0–1 are clamped by Lerp.
            var strength = Mathf.Lerp(m_lightIntensity.minIntensity, m_lightIntensity.maxIntensity, _value);
            // The label shows the slider fraction as a percentage, not the actual strength.
            UpdateStrengthText(_value);
            m_lightSettings[m_selectedLight].strength = strength;
            m_lights[m_selectedLight].intensity = strength;
        }

        /// <summary>
        /// 色変更パネルを開く
        /// </summary>
        private void ClickedColorEditButton()
        {
            // The original colour is kept before the colour panel opens; the colour controller
            // receives the stored colour and the live Light.
            m_colorBeforeGoingToColorPanel = m_lights[m_selectedLight].color;
            m_lightColorController.Set(m_lightSettings[m_selectedLight].color, m_lights[m_selectedLight]);
            GetComponent<Menu>().GoToChildMenu();
        }

        /// <summary>
        /// 編集を終了して、テーマパネルに戻る
        /// </summary>
        private void ClickedDoneButton()
        {
            // Saving goes through ThemeUIController before leaving for the parent menu.
            m_themeUIController.SaveLightSettings();
            GetComponent<Menu>().GoToParentMenu();
        }

        /// <summary>
        /// ライトを肉眼で見る
        /// </summary>
        private void ClickedPreviewButton()
        {
            // Preview hides this menu and shows the preview menu; GoBack reverses this when the
            // preview category is active.
            GetComponent<Menu>().DeActivate();
            m_lightPreviewMenu.Activate();
        }

        /// <summary>
        /// Copies temperature, strength and colour from a setting onto a light in one step.
        /// </summary>
        private void SetLightProperties(LightSetting _lightSetting, Light _light)
        {
            _light.colorTemperature = _lightSetting.temperature;
            _light.intensity = _lightSetting.strength;
            _light.color = _lightSetting.color;
        }

        private void ClickedResetButton()
        {
            m_themeUIController.ResetLight(m_selectedLight);
           // The controls are refreshed from the setting at the same index after the reset;
           // m_lightIntensity is not recomputed.
           UpdateUI(m_lightSettings[m_selectedLight]);
        }
        
        /// <summary>
        /// 色調整に必要な変数を準備する
        /// </summary>
        /// <param name="_lightSettings"></param>
        /// <param name="_lights"></param>
        /// <param name="_temperatureColorPairs"></param>
        /// <param name="_lightIntensities"></param>
        public void Set(List<LightSetting> _lightSettings,
            List<Light> _lights,
            List<TemperatureColorPair> _temperatureColorPairs,
            List<LightIntensity> _lightIntensities)
        {
            // Selection restarts at 0, so both lists must contain at least one entry or the
            // indexing below throws.
            m_selectedLight = 0;
            m_lightSettings = _lightSettings;
            m_lights = _lights;
            m_temperatureColorPairs = _temperatureColorPairs;
            m_lightIntensities = _lightIntensities;

            // The range is computed before UpdateUI for the same reason as in
            // LightDropdownChanged.
            m_lightIntensity = GetLightIntensity(m_lights[m_selectedLight]);

            UpdateLightDropdown(_lights);
            UpdateUI(m_lightSettings[0]);
        }

        private LightIntensity GetLightIntensity(Light _light)
        {
            // The range is looked up by the light's type and falls back to the Directional entry.
            // If neither exists, the result is null and UpdateStrengthUI throws when it reads the
            // range.
            var lightIntensity = m_lightIntensities.Find(x => x.type == _light.type);
            if (lightIntensity == null)
            {
                lightIntensity = m_lightIntensities.Find(x => x.type == LightType.Directional);
            }

            return lightIntensity;
        }

        /// <summary>
        /// ライトを選択するドロップダウンを更新する
        /// </summary>
        /// <param name="_lights"></param>
        private void UpdateLightDropdown(List<Light> _lights)
        {
            var options = new List<TMP_Dropdown.OptionData>();
            for (int i = 0; i < _lights.Count; i++)
            {
                // Option order follows the list order, so the dropdown index equals the light
                // index used everywhere else.
                options.Add(new TMP_Dropdown.OptionData {text = _lights[i].name});
            }

            m_lightDropdown.options = options;
            // Setting the value without notify keeps LightDropdownChanged from firing during the
            // rebuild.
            m_lightDropdown.SetValueWithoutNotify(m_selectedLight);
        }

        private void UpdateUI(LightSetting _lightSetting)
        {
            // The stored temperature is truncated to an int, for example 6500.7 becomes 6500, and
            // must equal a pair's temperature exactly to be found.
            UpdateTemperatureUI((int) _lightSetting.temperature);
            UpdateStrengthUI(_lightSetting.strength);
            UpdateColorUI(_lightSetting.color);
        }

        private void UpdateTemperatureUI(int _temperature)
        {
            UpdateTemperatureText(_temperature);

            // When no pair has that temperature, the slider falls back to index 0, while the label
            // still shows the stored temperature.
            var temperaturePair = m_temperatureColorPairs.Find(x => x.temperature == _temperature);
            var index = m_temperatureColorPairs.IndexOf(temperaturePair);

            m_temperatureSlider.minValue = 0;
            m_temperatureSlider.maxValue = m_temperatureColorPairs.Count - 1;
            m_temperatureSlider.SetValueWithoutNotify(index == -1 ? 0 : index);
        }

        private void UpdateTemperatureText(int _temperature)
        {
            m_temperatureText.text = _temperature.ToString() + "k";
        }

        private void UpdateStrengthUI(float _strength)
        {
            // Inverse of the Lerp in StrengthSliderChanged: with min 0 and max 10, a strength of
            // 2.5 gives 0.25. If min equals max, the float division gives NaN or infinity instead
            // of throwing.
            var sliderValue =
                (_strength - m_lightIntensity.minIntensity) /
                (m_lightIntensity.maxIntensity - m_lightIntensity.minIntensity);
            m_strengthSlider.SetValueWithoutNotify(sliderValue);
            UpdateStrengthText(sliderValue);
        }

        private void UpdateStrengthText(float _sliderValue)
        {
            // The fraction is truncated, not rounded: 0.257 shows "25%".
            m_strengthText.text = ((int) (_sliderValue * 100)).ToString() + "%";
        }

        // ライトの強さに応じて、適切なスライダーの値を返す
        private float GetSliderValueFromStrength(float _strength, float _maxValue)
        {
            // Returns the square root of strength times the maximum; for example, strength 4 with
            // maximum 100 gives 20.
            return Mathf.Sqrt(_strength * _maxValue);
        }

        /// <summary>
        /// Colorパネルの色を更新する
        /// </summary>
        /// <param name="_color"></param>
        private void UpdateColorUI(Color _color)
        {
            // The text holds only the RGB hex digits, with no "#" and no alpha.
            m_colorText.text = ColorUtility.ToHtmlStringRGB(_color);
            m_colorImage.color = _color;
        }

        /// <summary>
        /// 変更した色を適用する
        /// </summary>
        /// <param name="_color"></param>
        public void ApplyColor(Color _color)
        {
            // Only the stored setting and the swatch are updated here; the Light object itself is
            // not written.
            m_lightSettings[m_selectedLight].color = _color;
            UpdateColorUI(_color);
        }

        public void RevertColor()
        {
            // Restores only the live Light's colour; the stored setting is left as it is.
            m_lights[m_selectedLight].color = m_colorBeforeGoingToColorPanel;
        }
    }
}
