/*
 * Plays a one-off light pulse: pop disables the fade component and restarts a timer, and Update
 * then sets spot angle and intensity from the curve evaluated at elapsed time over duration.
 */
using UnityEngine.Rendering.HighDefinition;
using UnityEngine;
using UnityEngine.Rendering;
using SRD;
using SRDPlayer.Theme;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class lightPopScript : MonoBehaviour
{
    public AnimationCurve curve;

    public float duration;
    float t;

    public float spotZero;
    public float spotOne;
    public float intensityZero;
    public float intensityOne;

    nUtil.fadeClass2 fader;

    bool isActivated;

    Light _light;

    void Start()
    {
        fader = GetComponent<nUtil.fadeClass2>();
        _light = GetComponent<Light>();
    }

    void Update()
    {
        if (!isActivated)
        {
            return;
        }
        t += Time.deltaTime;
        // Once duration has passed the fade component is re-enabled, but this frame still applies
        // the curve past its end.
        if (t > duration)
        {
            isActivated = false;
            fader.enabled = true;
        }
        _light.spotAngle = nUtil.util.floatLerp(spotZero, spotOne, curve.Evaluate(t / duration));
        _light.GetComponent<HDAdditionalLightData>().intensity = nUtil.util.floatLerp(intensityZero, intensityOne, curve.Evaluate(t / duration));
    }

    public void pop()
    {
        // Does nothing before Start has cached the fader or when the object has none.
        if (fader != null)
        {
            fader.enabled = false;
            t = 0f;
            isActivated = true;
        }
    }
}
