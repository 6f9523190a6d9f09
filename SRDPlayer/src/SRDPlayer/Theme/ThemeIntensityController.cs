/*
 * Drives the panel that adjusts the intensity of the currently selected HDRP light with a slider,
 * arrow keys or a gamepad. While the panel is active, Update does three things each frame. When
 * LightDataManager.setPreValueFlag is raised, it captures the stored strength once as the value
 * that Cancel restores. It turns the summed input of four actions into accelerating steps through
 * the Right/Left methods. It then mirrors the light's intensity back into the slider and label. OK
 * saves, Cancel restores the captured value and saves, and both close this panel and reactivate
 * the light detail settings menu.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.UI;

namespace SRDPlayer.Theme
{
    public class ThemeIntensityController : MonoBehaviour
    {
        [Header("Panel")] [SerializeField] private GameObject m_Panel; // 本体のpanel
        [SerializeField] private GameObject m_LightDetailSettingsPanel; // 光源設定のpanel

        [Header("Slider")] [SerializeField]
        private Slider m_intensitySlider; // 強さを調整するためのスライダー

        [Header("Misc")] [SerializeField] private Button m_okButton; // 決定ボタン
        [SerializeField] private Button m_cancelButton; // キャンセルボタン

        /// <summary>
        /// Working value that key steps accumulate into and that is written to the light; slider
        /// drags overwrite it through OnIntensityValueChanged.
        /// </summary>
        private float m_Intensity; // 設定値初期化用
        /// <summary>
        /// Captured once per opening, when setPreValueFlag is set, and written back to the light by
        /// ClickedCancelButton.
        /// </summary>
        private float m_preIntensity; // 設定値初期化用

        private PlayerInput input; // キー操作を扱うインスタンス
        private InputAction keyControllerAction1; // キー操作を行う入力アクション
        private InputAction keyControllerAction2; // キー操作を行う入力アクション
        private InputAction GamePadControllerAction1; // キー操作を行う入力アクション
        private InputAction GamePadControllerAction2; // キー操作を行う入力アクション
        /// <summary>
        /// Per-frame step for each direction; it stays 0 until the key has been held for more than
        /// 0.5 seconds.
        /// </summary>
        private float valueForRight; // 右方向の変化値
        private float valueForLeft; // 左方向の変化値
        /// <summary>
        /// Seconds the current direction has been held. One counter is shared by both directions
        /// and is reset only when the summed input is exactly zero.
        /// </summary>
        private float time; // アクセル秒数計測用

        [SerializeField] private Image sliderFillImage; // スライダーを塗りつぶす領域のImage
        /// <summary>
        /// Fill colour captured at opening; key steps are applied only while the image still has
        /// this exact colour.
        /// </summary>
        private Color sliderFillColor; // スライダーを塗りつぶす領域の色情報

        // Menu.csが購読している、BackButtonPressedActionに対し、GoBackメソッドを追加で登録している
        private void OnEnable()
        {
            // The handler is registered in OnEnable and removed in OnDisable, so a disabled
            // component receives no back presses.
            Controls.BackButtonPressedAction += GoBack;
        }

        private void OnDisable()
        {
            Controls.BackButtonPressedAction -= GoBack;
        }

        /// <summary>
        /// 前へ戻る操作が行われた場合の処理をまとめるメソッド
        /// </summary>
        private void GoBack()
        {
            // Back キーが押され、なおかつ、現在強さ変更用画面のみ開いている場合
            if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.LIGHTUIADJUSTMENTMENU &&
                m_Panel.activeSelf) ClickedCancelButton();
        }

        /// <summary>
        /// Listeners are added in Start, which runs once, so each handler is registered a single
        /// time.
        /// </summary>
        private void Start()
        {
            AddListeners();
        }

        // 矢印キーやゲームパッドコントローラーで操作するための入力アクションを準備する
        private void Awake()
        {
            // インスタンス生成
            input = new PlayerInput();
            // Action Map "ThemeController_Preset" を使用
            input.ThemeController_Preset.Enable();
            // The action map is enabled in Awake before these actions are cached, so Update can
            // read them from the first frame.
            keyControllerAction1 = input.ThemeController_Preset.KeyController1;
            keyControllerAction2 = input.ThemeController_Preset.KeyController2;
            GamePadControllerAction1 = input.ThemeController_Preset.GamePadController1;
            GamePadControllerAction2 = input.ThemeController_Preset.GamePadController2;
        }

        // 強さParamの変更があった時にスライダーを更新する
        private void Update()
        {
            // All polling is skipped while the panel is hidden, so input meant for other menus
            // never changes the light.
            if (m_Panel.activeSelf)
            {
                // 初期値保存用のフラグが立っている場合は初期値を保持する
                if (Singleton<LightDataManager>.Instance.setPreValueFlag)
                {
                    // The stored strength is floored before use, for example 123.7 becomes 123,
                    // and the light is immediately set to that floored value.
                    m_preIntensity = Mathf.Floor(
                        Singleton<LightDataManager>.Instance.m_lightSettings[
                            Singleton<LightDataManager>.Instance.m_SelectedLightIndex].strength);
                    m_Intensity = m_preIntensity;
                    Singleton<LightDataManager>.Instance.m_selectedLightObject
                        .GetComponent<HDAdditionalLightData>().intensity = m_Intensity;
                    // Clearing the flag limits the capture to one per opening.
                    // ThemeLightDetailSettingsController raises the flag after hiding its own
                    // panel, so this Update is the one that consumes it.
                    Singleton<LightDataManager>.Instance.setPreValueFlag = false;
                    // スライダーの塗りつぶし色を保持しておく
                    sliderFillColor = sliderFillImage.color;
                }

                // スライダーの塗りつぶし色が保持した色と同じ場合のみキー操作を反映する
                if (sliderFillColor == sliderFillImage.color)
                {
                    // キー操作の入力値を合算する
                    float value = keyControllerAction1.ReadValue<float>() + keyControllerAction2.ReadValue<float>() +
                                  GamePadControllerAction1.ReadValue<float>() + GamePadControllerAction2.ReadValue<float>();
                    // Positive and negative inputs cancel out: right key 1 plus gamepad left -1
                    // sums to 0, which takes the reset branch and restarts acceleration.
                    if (value > 0)
                    {
                        RightKeyDownForThemeIntensityController();
                    }
                    else if (value < 0)
                    {
                        LeftKeyDownForThemeIntensityController();
                    }
                    else
                    {
                        // 時間初期化
                        time = 0;
                        // 加算値を 0 にする
                        valueForRight = 0;
                        // No input resets both the hold timer and the step sizes, so the next
                        // press again waits 0.5 seconds before moving.
                        valueForLeft = 0;
                    }
                }

                //強さ変更用スライダーがライトの状態を反映する
                m_intensitySlider.SetValueWithoutNotify(Singleton<LightDataManager>.Instance.m_selectedLightObject
                    .GetComponent<HDAdditionalLightData>().intensity);
                // The label is found by its child name on every frame. If no child has that name,
                // Find returns null and GetComponent throws.
                m_Panel.transform.Find("Strength_Value").GetComponent<TextMeshProUGUI>().text =
                    Singleton<LightDataManager>.Instance.m_selectedLightObject
                        .GetComponent<HDAdditionalLightData>().intensity
                        .ToString();
            }
        }

        /// <summary>
        /// Clamps at the slider maximum. Below it, the method adds frame time to the hold timer,
        /// and once the timer passes 0.5 s it adds GetSensitivity(time) to the intensity and pushes
        /// the result to the light.
        /// </summary>
        public void RightKeyDownForThemeIntensityController()
        {
            // 値が最大値以上になったら強制的に最大値にする
            if (m_Intensity >= m_intensitySlider.maxValue)
            {
                m_Intensity = m_intensitySlider.maxValue;
                valueForRight = 0;
            }
            else // 最大値未満の場合は規定の動作を行う
            {
                // The timer only advances while below the maximum, so holding the key at the limit
                // does not grow the step further.
                time += Time.deltaTime;
                // アクセル秒数が 0.5 を超えたら
                if (time > 0.5f)
                {
                    // 変化量を取得する
                    valueForRight = GetSensitivity(time);
                }
                else
                {
                    valueForRight = 0;
                }
            }

            // 算出した変化量を保持されている値に代入して、
            m_Intensity += valueForRight;
            // 強さが更新されたので、その値をライトに反映する。
            Singleton<LightDataManager>.Instance.m_selectedLightObject.GetComponent<HDAdditionalLightData>()
            .intensity = m_Intensity;
        }

        /// <summary>
        /// Mirror of the right-key method: it clamps at the slider minimum and applies the
        /// sensitivity step negated.
        /// </summary>
        public void LeftKeyDownForThemeIntensityController()
        {
            // 値が最小値以下になったら強制的に最小値にする
            if (m_Intensity <= m_intensitySlider.minValue)
            {
                m_Intensity = m_intensitySlider.minValue;
                valueForLeft = 0;
            }
            else
            {
                time += Time.deltaTime;
                // アクセル秒数が 0.5 を超えたら
                if (time > 0.5f)
                {
                    // 変化量を取得する
                    valueForLeft = GetSensitivity(time) * -1;
                }
                else
                {
                    valueForLeft = 0;
                }
            }

            m_Intensity += valueForLeft;
            // 強さが更新されたので、その値をライトに反映する。
            Singleton<LightDataManager>.Instance.m_selectedLightObject.GetComponent<HDAdditionalLightData>()
                .intensity = m_Intensity;
        }
        
        /// <summary>
        /// キー操作時の感度を算出して返すメソッド
        /// </summary>
        /// <param name="_time"></param>
        /// <returns>秒数を３乗して３倍した値の小数点を切り捨てた値を返す</returns>
        private float GetSensitivity(float _time)
        {
            // Step = floor(3t³). At t=0.6 it is floor(0.648)=0, at t=0.7 floor(1.029)=1, at t=1.0
            // it is 3, and at t=2.0 it is 24, so the change speeds up sharply the longer a key is
            // held.
            return Mathf.Floor(3 * _time * _time * _time);
        }

        /// <summary>
        /// Picks a step size by the band that _value falls in, scaled by _invert: below 50 gives 1,
        /// below 200 gives 2, below 2000 gives 10, and anything else gives 100. For example, 150
        /// with -1 gives -2.
        /// </summary>
        private float ConvertVariableIntensity(float _value, float _invert)
        {
            if (_value < 50)
            {
                return 1 * _invert;
            }

            if (_value < 200)
            {
                return 2 * _invert;
            }

            if (_value < 2000)
            {
                return 10 * _invert;
            }

            return 100 * _invert;
        }

        /// <summary>
        /// コールバック登録
        /// </summary>
        private void AddListeners()
        {
            // A slider drag sets both the working value and the light intensity directly, without
            // the acceleration logic.
            m_intensitySlider.onValueChanged.AddListener(OnIntensityValueChanged);
            m_okButton.onClick.AddListener(ClickedOkButton);
            m_cancelButton.onClick.AddListener(ClickedCancelButton);
        }
        
        /// <summary>
        /// スライダーが動かされた時に呼び出される（強さのスライダー）
        /// </summary>
        /// <param name="_value"></param>
        private void OnIntensityValueChanged(float _value)
        {
            m_Intensity = _value;
            Singleton<LightDataManager>.Instance.m_selectedLightObject.GetComponent<HDAdditionalLightData>().intensity =
                _value;
        }

        /// <summary>
        /// キャンセルボタンを押した時に呼び出される
        /// </summary>
        private void ClickedCancelButton()
        {
            // The light is reset to the value captured at opening before saving, so the save
            // happens after the restore.
            Singleton<LightDataManager>.Instance.m_selectedLightObject.GetComponent<HDAdditionalLightData>().intensity =
                m_preIntensity;
            Singleton<LightDataManager>.Instance.SaveLightSettings();
            // 強さパネルを閉じる
            DeActiveIntensityPanel();
            // 光源設定パネルを開く
            m_LightDetailSettingsPanel.transform.parent.GetComponent<Menu>().Activate();
        }

        /// <summary>
        /// 決定ボタンを押した時に呼び出される
        /// </summary>
        private void ClickedOkButton()
        {
            // 値の保存をする
            Singleton<LightDataManager>.Instance.SaveLightSettings();
            // 強さパネルを閉じる
            DeActiveIntensityPanel();
            // 光源設定パネルを開く
            m_LightDetailSettingsPanel.transform.parent.GetComponent<Menu>().Activate();
        }

        public void ActiveIntensityPanel()
        {
            // Shows the panel and activates the Menu on its parent, which the back-button category
            // check in GoBack depends on.
            m_Panel.SetActive(true);
            m_Panel.transform.parent.GetComponent<Menu>().Activate();
        }

        public void DeActiveIntensityPanel()
        {
            // Hides the panel and deactivates its parent Menu; both Cancel and OK call this before
            // reopening the detail settings menu.
            m_Panel.SetActive(false);
            m_Panel.transform.parent.GetComponent<Menu>().DeActivate();
        }
    }
}
