/*
 * Caches the Light components of four assigned objects on Start and, 2.5 seconds later, tweens
 * them up with DOTween; TurnOffLight tweens all four to zero over 0.3 seconds.
 */
using UnityEngine;
using nUtil;
using DG.Tweening;

public class LightControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The reflect light peaks at 0.28 rather than 1, so it stays dimmer than the other three.
        rl_max = 0.28f;
        ml = _mainLlight.GetComponent<Light>();
        al = _areaLight.GetComponent<Light>();
        rl = _reflectLight.GetComponent<Light>();
        mol = _monitorLight.GetComponent<Light>();

        // Invoke looks the method up by name, so renaming TurnOnLight stops the delayed switch-on.
        Invoke("TurnOnLight",2.5f);
    }


    public void TurnOnLight(){
        ml.DOIntensity(1, 0.3f).SetEase(Ease.OutQuad);
        al.DOIntensity(1, 0.4f).SetEase(Ease.InSine);
        rl.DOIntensity(rl_max, 0.3f).SetEase(Ease.OutQuad);
        mol.DOIntensity(1, 0.4f).SetEase(Ease.InSine);
    }

    public void TurnOffLight(){
        ml.DOIntensity(0, 0.3f).SetEase(Ease.OutQuad);
        al.DOIntensity(0, 0.3f).SetEase(Ease.OutQuad);
        rl.DOIntensity(0, 0.3f).SetEase(Ease.OutQuad);
        mol.DOIntensity(0, 0.3f).SetEase(Ease.OutQuad);
    }


    public GameObject _mainLlight;
    public GameObject _areaLight;
    public GameObject _reflectLight;
    public GameObject _monitorLight;
    Light ml;//mainLight
    Light al;// areaLight
    Light rl;// reflectLight
    Light mol;
    float rl_max;
}
