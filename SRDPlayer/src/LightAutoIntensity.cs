/*
 * Keeps an HDRP light's intensity tied to exposure. Start stores the inspector intensity divided
 * by 2^10 as a reference. Each frame, Update sets the light to that reference times 2^10 in the
 * explore and demo-creation scenes, and otherwise times 2 raised to the selected volume's fixed
 * exposure.
 */
using SRDPlayer.Theme;
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;


public class LightAutoIntensity : MonoBehaviour
{
    public Light Light;

    public float exposure;
    public float intensity;
    public float referenceLuminance;
    public MenuController menuController;

    void Start()
    {
        // Example: an intensity of 2048 gives a reference of 2, so an exposure of 12 makes Update
        // set 8192.
        referenceLuminance = intensity / (Mathf.Pow(2, 10));
    }


    void Update()
    {
        if (menuController.ActiveScene == ActiveScene.EXPLORE | menuController.ActiveScene == ActiveScene.DEMOCREATION)
        {
            Light.GetComponent<HDAdditionalLightData>().intensity = 0;
            intensity = referenceLuminance * (Mathf.Pow(2, 10));
            Light.GetComponent<HDAdditionalLightData>().intensity = intensity;
            return;
        }
        else
        {
            Light.GetComponent<HDAdditionalLightData>().intensity = 0;
            try
            {
                // Any failure reading the volume leaves intensity at its last value.
                if (Singleton<SkyBoxAndExposureDataManager>.Instance.m_selectedVolume.profile.TryGet(out Exposure expos))
                {
                    intensity = referenceLuminance * Mathf.Pow(2, expos.fixedExposure.value);
                }
            }
            catch (Exception)
            {
            }
            Light.GetComponent<HDAdditionalLightData>().intensity = intensity;
            return;
        }
    }
}
