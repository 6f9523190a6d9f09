/*
 * Holds the state of one scene light and re-places and re-tunes its Unity Light when the viewed
 * model is scaled, moved or orbited. Each update writes to the Light's transform, intensity or
 * range, then records currentPos, currentRotation and currentIntensity for logging. Several
 * methods treat the last entry of Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList as
 * the model, so that list must be non-empty when they run. targetPos and targetScale carry the
 * model's last position and scale between calls. DefaultLightValue is a separate serializable
 * record with matching light and slider fields.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SceneLight
{
    public string name;
    [Space(10)]
    public Light light;
    /// <summary>
    /// Written only by UpdateAngle, in degrees, and read through LightAngle.
    /// </summary>
    [SerializeField] private float lightAngle;
    /// <summary>
    /// Flipped by ToggleLight or set directly by SetLightOn; exposed read-only through IsOn.
    /// </summary>
    [SerializeField] private bool isOn;
    public Button button;
    public GameObject go;
    public SceneLightType type = SceneLightType.NONE;

    [Space(10)]
    public Vector3 initPos;
    public Vector3 currentPos;
    public Vector3 initRotation;
    public Vector3 currentRotation;

    public float initDist;
    public float currentDist;
    public float initIntensity;
    /// <summary>
    /// Scales how far the intensity slider lifts the light above initIntensity.
    /// </summary>
    public float intensityMultiplication = 1;
    public float currentIntensity;

    [Space(10)]
    public Vector3 initTargetPos;
    public Vector3 targetPos;
    public float targetScale = 1;

    [Space(10)]
    public float initRange;
    [SerializeField]
    internal Color initColor;

    public float LightAngle { get => lightAngle; }
    public bool IsOn { get => isOn; }

    public float boxSliderValue;
    public float boxSliderValueY;
    public float hueValue;
    public float intensitySliderValue;
    public float rotateSliderValue;

    /// <summary>
    /// When true in a debug build, lights of type SceneLight0 ignore scale and move updates.
    /// </summary>
    private bool showDebug = false;

    /// <summary>
    /// debug表示用
    /// サーバーに全ライトの値の情報を送る時用
    /// </summary>
    /// <param name="_showDebug"></param>
    public void SetShowDebug(bool _showDebug)
    {
        showDebug = _showDebug;
    }

    /// <summary>
    /// ライド全体の初期化
    /// </summary>
    public void Initialize(Vector3 _targetPos)
    {
    }

    /// <summary>
    /// 拡大率の値を変えた時に呼ぶ
    /// ライトのパラメーター調整
    /// </summary>
    /// <param name="_targetPos"></param>
    /// <param name="_targetScale"></param>
    /// <param name="_intensitySliderValue"></param>
    internal void UpdateLightPosOnModelScale(Vector3 _targetPos, float _targetScale, float _intensitySliderValue)
    {
        if (Debug.isDebugBuild && showDebug && type == SceneLightType.SceneLight0)
        {
            // カメラの逆ではないデバッグ用ライトだけは何もしない
            return;
        }
        currentDist = initDist * _targetScale;
        var dir = Vector3.Normalize(light.transform.position - targetPos);
        light.transform.position = _targetPos + dir * currentDist;
        // Example: initIntensity 1, slider 0.5, multiplication 1, scale 2 gives 1 + 1*0.5*1*2 = 2;
        // a slider of 0 leaves initIntensity at any scale.
        light.intensity = initIntensity + initIntensity * _intensitySliderValue * intensityMultiplication * _targetScale;
        light.range = initRange * _targetScale;
        targetPos = _targetPos;
        targetScale = _targetScale;

        // ログ用
        currentPos = targetPos + light.transform.localPosition;
        currentRotation = light.transform.localEulerAngles;
        currentIntensity = light.intensity;
    }

    /// <summary>
    /// 移動の値を変えた時に呼ぶ
    /// ライトのパラメーター調整
    /// </summary>
    /// <param name="horizontalMoveDelta"></param>
    /// <param name="verticalMoveDelta"></param>
    internal void UpdateLightPosOnModelMove(float horizontalMoveDelta, float verticalMoveDelta, Vector3 moveDir)
    {
        if (Debug.isDebugBuild && showDebug && type == SceneLightType.SceneLight0)
        {
            // カメラの逆ではないデバッグ用ライトだけは何もしない
            return;
        }
        // Each axis moves only by the sign of the matching moveDir component, and Z uses the
        // vertical delta like Y. For moveDir (1,0,-1) with deltas 0.2 and 0.3, x rises by 0.2, y
        // is unchanged and z falls by 0.3.
        var pos = light.transform.localPosition;

        // X
        if(moveDir.x < 0) pos.x -= horizontalMoveDelta;
        else if(moveDir.x > 0) pos.x += horizontalMoveDelta;
        // Y
        if(moveDir.y < 0) pos.y -= verticalMoveDelta;
        else if(moveDir.y > 0) pos.y += verticalMoveDelta;
        // Z
        if(moveDir.z < 0) pos.z -= verticalMoveDelta;
        else if(moveDir.z > 0) pos.z += verticalMoveDelta;
        
        light.transform.localPosition = pos;

        // Also refreshes targetPos and targetScale from the model, so a later scale update
        // measures direction from the model's new position.
        UpdateSceneLightParams();
    }

    /// <summary>
    /// 角度の値を変えた時に呼ぶ
    /// ライトのパラメーター調整
    /// </summary>
    /// <param name="_angle"></param>
    internal void UpdateAngle(float _angle)
    {
        // _angle is a fraction of a full turn: 0.25 becomes π/2 radians here and 90 in lightAngle.
        float angle = _angle * Mathf.Deg2Rad * 360;
        var pos = light.transform.localPosition;
        // Distance is measured in the XZ plane only, so orbiting keeps the light's height in
        // pos.y.
        float dist = Vector2.Distance(
                new Vector2(Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count-1].transform.position.x, Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count-1].transform.position.z),
                new Vector2(light.transform.position.x, light.transform.position.z)
            );
        // With angle 0 the light lands at dist along -Z from the orbit centre, which is the origin
        // when targetPos is zero and targetPos's x and z otherwise.
        if (targetPos == Vector3.zero)
        {
            pos.x = -Mathf.Sin(angle) * dist;
            pos.z = -Mathf.Cos(angle) * dist;
        }
        else
        {
            pos.x = targetPos.x - Mathf.Sin(angle) * dist;
            pos.z = targetPos.z - Mathf.Cos(angle) * dist;
        }
        light.transform.localPosition = pos;
        // Re-aims the light at the model after it has moved.
        light.transform.LookAt(Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count-1].transform);
        lightAngle = _angle * 360;
        // ログ用
        currentPos = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count-1].transform.position + light.transform.localPosition;
        currentRotation = light.transform.localEulerAngles;
        currentIntensity = light.intensity;
    }

    /// <summary>
    /// 強度の値を変えた時に呼ぶ
    /// ライトのパラメーター調整
    /// </summary>
    /// <param name="sliderMultiplication"></param>
    internal void UpdateIntensity(float sliderMultiplication)
    {
        // Same formula as the scale update, but it reads the scale from the model's localScale.x
        // instead of targetScale.
        light.intensity = initIntensity + initIntensity * sliderMultiplication * intensityMultiplication * Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count-1].transform.localScale.x;
    }

    /// <summary>
    /// 色を変えた時に呼ぶ
    /// ライトのパラメーター調整
    /// </summary>
    /// <param name="color"></param>
    internal void UpdateColor(Color color)
    {
        light.color = color;
    }
    /// <summary>
    /// Shows or hides go to match the new state and tints the button cyan when on, white when off.
    /// </summary>
    public void ToggleLight()
    {
        isOn = !isOn;
        go.SetActive(isOn);
        if (isOn)
        {
            button.image.color = Color.cyan;
        }
        else
        {
            button.image.color = Color.white;
        }
    }

    /// <summary>
    /// ライトのon/offを設定
    /// 保存時用
    /// </summary>
    /// <param name="_isOn"></param>
    public void SetLightOn(bool _isOn)
    {
        // Changes only the flag; go and the button colour are left as they are.
        isOn = _isOn;
    }

    /// <summary>
    /// ログ用
    /// モデルを動かした時など該当データが動いた時以外に更新する用
    /// </summary>
    internal void UpdateSceneLightParams()
    {
        // Reads the current model's transform, so callers can refresh these values after the model
        // changes without the light moving.
        targetPos = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count-1].transform.position;
        targetScale = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count-1].transform.localScale.x;
        currentPos = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count-1].transform.position + light.transform.localPosition;
        currentRotation = light.transform.localEulerAngles;
        currentIntensity = light.intensity;
    }
}

/// <summary>
/// Plain data holder with no behaviour; lightAngle is readable only through LightAngle.
/// </summary>
[Serializable]
public class DefaultLightValue
{
    public string name;
    [Space(10)]
    public Light light;
    [SerializeField] private float lightAngle;
    [SerializeField] public Vector3 lightRotation;
    public Vector3 lightPos;
    [SerializeField] internal float intensity;
    [SerializeField] internal float range;
    [SerializeField] internal Color color;

    public float radius;

    public float LightAngle { get => lightAngle; }
    public float intensityMultiplication = 1;

    public float boxSliderValue;
    public float boxSliderValueY;
    public float hueValue;
    public float intensitySliderValue;
    public float rotateSliderValue;
}
