/*
 * Fades two lighting setups, an explore view and a single view, by tweening or lerping light
 * intensities, spot angles, the HDRI sky exposure and the render-wide ambient sky color, and fades
 * a thumbnail material's emission along with them. Explore lights are snapshotted once in Awake
 * from an inspector array, while single-view lights arrive later through SetSingleViewLights, and
 * each fade-in restores the snapshotted intensities. Coroutine handles kept in fields let each new
 * fade stop the previous one that writes the same value, and thumbnail fades run on
 * CoroutineHandler's instance rather than on this object.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.UI;
using SRDPlayer.Theme;

/// <summary>
/// Pairs a light with the intensity it had when captured, which is the value fade-ins return to
/// after fade-outs drive it to zero.
/// </summary>
[System.Serializable]
public class LightData
{
    public Light light;
    public float originalIntensity;

    public LightData(Light _light, float _intensity)
    {
        light = _light;
        originalIntensity = _intensity;
    }
}


public class LightFadingController : Singleton<LightFadingController>
{
    /// <summary>
    /// Emission target of a thumbnail fade-in; only its red channel is compared when deciding that
    /// a fade has arrived.
    /// </summary>
    [SerializeField] Color ThumbnailDefaultColor = new Color(0.773585f,0.773585f,0.773585f,1f);
    [SerializeField] Light[] exploreViewLights;
    [SerializeField] GameObject quadLabel;
    [SerializeField] GameObject labelText;
    [SerializeField] GameObject panel;
    List<LightData> exploreViewLightData = new List<LightData>();
    List<LightData> singleViewLightData = new List<LightData>();
    
    [SerializeField]Volume Explorevolume;
    
    private HDRISky ExploreHdriSky;
    bool hasInitialized;

    public MeshRenderer meshRenderer;

    public Coroutine fadeCoroutine;
    public Coroutine fadeRatioCoroutine;

    public bool fadeStatus;

    Color exploreViewAmbientColor;
    Color singleViewAmbientColor;

    private bool isFadethumbnail;
    private bool isFadeRatioThumbnail;

    private Coroutine ambientLightCoroutine;
    private Coroutine ambientColorCoroutine;

    void Awake()
    {
        // Read before any fade runs, so this is the ambient color that explore-view fade-ins
        // restore.
        exploreViewAmbientColor = RenderSettings.ambientSkyColor;

        meshRenderer = gameObject.GetComponent<MeshRenderer>();

        GetExploreViewLights();
        // Shows the label and, unless the panel is active, starts fading the thumbnail emission
        // toward ThumbnailDefaultColor.
        EmissionAndText(true);

        fadeStatus = false;

        // hasInitialized stays false if the profile holds no HDRISky override; the fade methods
        // then retry this lookup and skip the exposure tween until it succeeds.
        if (Explorevolume.profile.TryGet(out ExploreHdriSky))
        {
            hasInitialized = true;
        }
    }

    void GetExploreViewLights()
    {
        // Cleared first so a repeated call replaces the snapshot instead of appending duplicates;
        // the values read are Light.intensity, the same property DOIntensity later tweens back.
        exploreViewLightData.Clear();


        for (int i = 0; i < exploreViewLights.Length; i++)
        {
            exploreViewLightData.Add(new LightData(exploreViewLights[i], exploreViewLights[i].intensity));
        }
      
    }

    /// <summary>
    /// Shows or hides the label renderer and text together with the thumbnail glow; fading in is
    /// skipped while the panel is active, but fading out always runs. The thumbnail uses
    /// sharedMaterial, so the emission change is seen by every renderer using that material.
    /// </summary>
    public void EmissionAndText(bool currentStatus)
    {
        quadLabel.gameObject.GetComponent<MeshRenderer>().enabled = currentStatus;
        labelText.gameObject.GetComponent<Text>().enabled = currentStatus;


        if (currentStatus)
        {
            if (!panel.activeSelf)
            {
                Fadethumbnail(meshRenderer.sharedMaterial, 1);
            }
            
        }
        else
        {
            
            Fadethumbnail(meshRenderer.sharedMaterial, 0);
        }
    }
    
    public void FadeInExploreView()
    {      
        fadeStatus = true;     
        // Invoke finds the method by name after a 0.5 second delay, so renaming
        // FadeInExploreViewLights stops this fade-in without a compile error.
        Invoke("FadeInExploreViewLights", 0.5f);
    }

    public void FadeInExploreViewLights()
    {
        for (int i = 0; i < exploreViewLightData.Count; i++)
        {
            exploreViewLightData[i].light.DOIntensity(exploreViewLightData[i].originalIntensity, 1f);
        }

        // Indexes 3 to 5 require at least six explore lights; these three spots open to 20, 20 and
        // 10 degrees over half a second, the reverse of the tweens to 0 in
        // FadeOutExploreViewLights.
        DOTween.To(() => exploreViewLights[3].spotAngle, x => exploreViewLights[3].spotAngle = x, 20, 0.5f);
        DOTween.To(() => exploreViewLights[4].spotAngle, x => exploreViewLights[4].spotAngle = x, 20, 0.5f);
        DOTween.To(() => exploreViewLights[5].spotAngle, x => exploreViewLights[5].spotAngle = x, 10, 0.5f);

        // Exposure is tweened to 10 here and back to 0 on fade-out.
        if (hasInitialized)  
        {
            
            DOTween.To(() => ExploreHdriSky.exposure.value, x => ExploreHdriSky.exposure.value = x, 10, 0.5f);
        }
        else if (Explorevolume.profile.TryGet(out ExploreHdriSky))
        {
            hasInitialized = true;
            DOTween.To(() => ExploreHdriSky.exposure.value, x => ExploreHdriSky.exposure.value = x, 10, 0.5f);
        }

        // Stopping first keeps two ambient lerps from writing RenderSettings.ambientSkyColor on
        // the same frames.
        StopAmbientColorCoroutine();
        ambientColorCoroutine = StartCoroutine(IChangeAmbientColor(exploreViewAmbientColor, 1f));
    }

    /// <summary>
    /// Stops and forgets the running ambient color lerp; a null handle is allowed, so this can be
    /// called before any fade has started.
    /// </summary>
    void StopAmbientColorCoroutine()
    {
        if (ambientColorCoroutine != null)
        {
            StopCoroutine(ambientColorCoroutine);
        }
        ambientColorCoroutine = null;
    }

    void StopAmbientLightCoroutine()
    {
        if (ambientLightCoroutine != null)
        {
            StopCoroutine(ambientLightCoroutine);
        }
        ambientLightCoroutine = null;
    }

    IEnumerator IChangeAmbientColor(Color _end, float _time)
    {
        // Starts from the current ambient color, so a lerp that replaces an interrupted one
        // continues without a jump. _t grows by deltaTime/_time per frame: with _time 1 at 60
        // frames per second it reaches 1 after about 60 frames, and Color.Lerp clamps the last
        // step's overshoot so the color ends exactly at _end.
        Color _start = RenderSettings.ambientSkyColor;
        float _t = 0;

        while (_t < 1)
        {
            _t += Time.deltaTime / _time;

            RenderSettings.ambientSkyColor = Color.Lerp(_start, _end, _t);
            yield return null;
        }

    }

    IEnumerator IChangeLightFadeIn(List<LightData> _lightData, float _time)
    {
        float _start = 0;
        float _t = 0;

        while (_t < 1)
        {
            _t += Time.deltaTime / _time;

            for (int i=0; i<_lightData.Count; i++)
            {
                // Lights whose parent object is inactive are skipped and keep their current
                // intensity; every light here must have a parent transform.
                if (_lightData[i].light.transform.parent.gameObject.activeSelf)
                {
                    // Writes through HDAdditionalLightData, the same component SetSingleViewLights
                    // read the original intensity from.
                    _lightData[i].light.GetComponent<HDAdditionalLightData>().intensity = Mathf.Lerp(_start, _lightData[i].originalIntensity, _t);
                }
            }
                       

            yield return null;
        }
    }

    IEnumerator IChangeLightFadeOut(List<LightData> _lightData, float _time)
    {
        float _start = 0;
        float _t = 0;

        while (_t < 1)
        {
            _t += Time.deltaTime / _time;

          
            for (int i=0; i<_lightData.Count;i++)
            {
                if (_lightData[i].light.transform.parent.gameObject.activeSelf)
                {
                    // Interpolates from the stored original, not the current intensity, so a
                    // fade-out started during a fade-in first jumps to near the original before
                    // falling to zero.
                    _lightData[i].light.GetComponent<HDAdditionalLightData>().intensity = Mathf.Lerp(_lightData[i].originalIntensity, _start, _t);
                }
            }
               
            yield return null;
        }
    }

    public void FadeOutExploreView()
    {
        fadeStatus = true;
        
        // Hides the label and fades the thumbnail glow to black before the lights go out.
        EmissionAndText(false);
        FadeOutExploreViewLights();
    }

    private void FadeOutExploreViewLights()
    {
        for (int i = 0; i < exploreViewLightData.Count; i++)
        {
            // Fades out in half the time of the 1 second fade-in; the original intensities stay in
            // exploreViewLightData for the next fade-in.
            exploreViewLightData[i].light.DOIntensity(0f, 0.5f);
        }

        DOTween.To(() => exploreViewLights[3].spotAngle, x => exploreViewLights[3].spotAngle = x, 0, 0.5f);
        DOTween.To(() => exploreViewLights[4].spotAngle, x => exploreViewLights[4].spotAngle = x, 0, 0.5f);
        DOTween.To(() => exploreViewLights[5].spotAngle, x => exploreViewLights[5].spotAngle = x, 0, 0.5f);

        if (hasInitialized)
        {
            DOTween.To(() => ExploreHdriSky.exposure.value, x => ExploreHdriSky.exposure.value = x, 0f, 0.5f);
        }
        else if (Explorevolume.profile.TryGet(out ExploreHdriSky))
        {
            hasInitialized = true;
            DOTween.To(() => ExploreHdriSky.exposure.value, x => ExploreHdriSky.exposure.value = x, 0, 0.5f);
        }

        StopAmbientColorCoroutine();
        // The ambient color takes a full second to reach black, outlasting the 0.5 second light
        // and exposure tweens.
        ambientColorCoroutine = StartCoroutine(IChangeAmbientColor(Color.black, 1f));
    }

    public void FetchSingleViewLights()
    {
    }

    /// <summary>
    /// Must run before the single-view fade methods, which use only what this stores; the list is
    /// replaced, not appended to. Intensities come from HDAdditionalLightData, the component the
    /// single-view coroutines write.
    /// </summary>
    public void SetSingleViewLights(List<Light> _lights, Color _ambientColor)
    {
        singleViewLightData.Clear();

        for (int i = 0; i < _lights.Count; i++)
        {
            singleViewLightData.Add(new LightData(_lights[i], _lights[i].GetComponent<HDAdditionalLightData>().intensity));

        }

        singleViewAmbientColor = _ambientColor;
    }

    public void FadeInSingleView()
    {
        // Same name-based delayed Invoke as the explore view; FadeInDemoPlay and
        // FastFadeInSingleView start the fade at once instead.
        Invoke("FadeInSingleViewLights", 0.5f);
    }

    public void FadeInDemoPlay()
    {
        FadeInSingleViewLights();
    }

    private void FadeInSingleViewLights()
    {
        for (int i = 0; i < singleViewLightData.Count; i++)
        {
            // Zeroing every light first also covers lights under inactive parents, which the
            // fade-in coroutine then skips, so those stay dark.
            singleViewLightData[i].light.GetComponent<HDAdditionalLightData>().intensity = 0f;            
        }

        StopAmbientLightCoroutine();
        ambientLightCoroutine = StartCoroutine(IChangeLightFadeIn(singleViewLightData, 1f));

        StopAmbientColorCoroutine();
        ambientColorCoroutine = StartCoroutine(IChangeAmbientColor(singleViewAmbientColor, 1f));
        // The theme fades in over the same 1 second as the lights and ambient color, but fades out
        // in 0.5 seconds in FadeOutSingleViewLights.
        Singleton<ThemeController>.Instance.FadeIn(1f);
    }

    public void FastFadeInSingleView()
    {
        fadeStatus = false;
        FadeInSingleViewLights();
    }

    public void FadeOutSingleView()
    {
        fadeStatus = true;
        
        // Leaving the single view shows the label again and fades the thumbnail back in, the
        // reverse of FadeOutExploreView.
        EmissionAndText(true);
        FadeOutSingleViewLights();
    }
    
    public void FadeOutDemoPlay()
    {
        FadeOutSingleViewLights();
    }

    private void FadeOutSingleViewLights()
    {      

        StopAmbientLightCoroutine();
        ambientLightCoroutine = StartCoroutine(IChangeLightFadeOut(singleViewLightData, 1f));

        StopAmbientColorCoroutine();
        ambientColorCoroutine = StartCoroutine(IChangeAmbientColor(Color.black, 1f));
        Singleton<ThemeController>.Instance.FadeOut(0.5f);
    }

    /// <summary>
    /// Both branches start the fade on CoroutineHandler.Instance, so it keeps running even if this
    /// object is disabled; while a fade is marked running, the old coroutine is stopped first so
    /// two loops never pull the emission toward opposite targets.
    /// </summary>
    public void Fadethumbnail(Material thumbnailMat,int fadeMode)
    {
        if (isFadethumbnail)
        {
            if (fadeCoroutine != null)
            {
                CoroutineHandler.Instance.StopCoroutine(fadeCoroutine);
                
                fadeCoroutine = null;
            }
                
            fadeCoroutine = CoroutineHandler.Instance.StartCoroutine(FadeOutThumbnailCoroutine(thumbnailMat,fadeMode));
        }
        else
        {
            fadeCoroutine = CoroutineHandler.Instance.StartCoroutine(FadeOutThumbnailCoroutine(thumbnailMat,fadeMode));
        }

    }
  
    /// <summary>
    /// Mode 0 eases the emission toward black and mode 1 toward ThumbnailDefaultColor, closing
    /// deltaTime times 5 of the remaining gap per fixed-update step. With deltaTime 0.02 each step
    /// closes 10 percent, so a red channel of 0.77 drops below 1e-06 after about 129 steps. Any
    /// other mode changes nothing and leaves isFadethumbnail true.
    /// </summary>
    public IEnumerator FadeOutThumbnailCoroutine(Material thumbnailMat,int fadeMode)
    {
        isFadethumbnail = true;
        if (fadeMode == 0)
        {
            while (thumbnailMat.GetColor("_EmissionColor").r >= 1e-06f)
            {
                thumbnailMat.SetColor("_EmissionColor", Color.Lerp(thumbnailMat.GetColor("_EmissionColor"), Color.black, Time.deltaTime * 5f));
                yield return new WaitForFixedUpdate();
            }
            isFadethumbnail = false;
        }
        else if (fadeMode == 1)
        {
            // Ends once red comes within 1e-06 of the default's red; if red already exceeds it,
            // the loop does not run at all.
            while (ThumbnailDefaultColor.r - thumbnailMat.GetColor("_EmissionColor").r >= 1e-06f)
            {
                thumbnailMat.SetColor("_EmissionColor", Color.Lerp(thumbnailMat.GetColor("_EmissionColor"), ThumbnailDefaultColor, Time.deltaTime * 5f));
                yield return new WaitForFixedUpdate();
            }
            isFadethumbnail = false;
        }
    }

    /// <summary>
    /// Same restart pattern as Fadethumbnail, but with its own handle and flag, so a ratio fade and
    /// a full fade are tracked separately.
    /// </summary>
    public void FadeRatioThumbnail(Material thumbnailMat,int fadeMode,float ratio)
    {
        if (isFadeRatioThumbnail)
        {
            if (fadeRatioCoroutine != null)
            {
                CoroutineHandler.Instance.StopCoroutine(fadeRatioCoroutine);
            }
           
            fadeRatioCoroutine = CoroutineHandler.Instance.StartCoroutine(FadeRatioThumbnailCoroutine(thumbnailMat,fadeMode,ratio));
        }
        else
        {
            fadeRatioCoroutine = CoroutineHandler.Instance.StartCoroutine(FadeRatioThumbnailCoroutine(thumbnailMat,fadeMode,ratio));
        }
    }

    public IEnumerator FadeRatioThumbnailCoroutine(Material thumbnailMat,int fadeMode,float ratio)
    {
        isFadeRatioThumbnail = true;
        if (fadeMode == 0)
        {
            // The target is the emission read at the start scaled by ratio on all four channels:
            // red 0.77 with ratio 0.5 gives a target red of 0.385.
            var targetColor = thumbnailMat.GetColor("_EmissionColor") * ratio;
            while (Mathf.Abs(thumbnailMat.GetColor("_EmissionColor").r - targetColor.r) >= 1e-06f)
            {
                // The ratio fade gives way whenever fadeCoroutine holds a handle, and it exits
                // without clearing isFadeRatioThumbnail.
                if(fadeCoroutine != null)
                {
                    yield break;
                }
                // A factor of 15 per second makes this approach three times faster than the full
                // fade's factor of 5.
                thumbnailMat.SetColor("_EmissionColor", Color.Lerp(thumbnailMat.GetColor("_EmissionColor"), targetColor, Time.deltaTime * 15f));
                yield return new WaitForFixedUpdate();
            }
            isFadeRatioThumbnail = false;
        }
        else if (fadeMode == 1)
        {
            // Mode 1 ignores ratio and returns to ThumbnailDefaultColor.
            var targetColor = ThumbnailDefaultColor;
            while (Mathf.Abs(thumbnailMat.GetColor("_EmissionColor").r - targetColor.r) >= 1e-06f)
            {
                if(fadeCoroutine != null)
                {
                    yield break;
                }
                thumbnailMat.SetColor("_EmissionColor", Color.Lerp(thumbnailMat.GetColor("_EmissionColor"), targetColor, Time.deltaTime * 15f));
                yield return new WaitForFixedUpdate();
            }
            isFadeRatioThumbnail = false;
        }
    }
}
