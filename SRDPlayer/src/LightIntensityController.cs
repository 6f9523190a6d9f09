/*
 * On each enable, drops every listed light to zero, waits half a second, then eases each back
 * toward the intensity captured in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightIntensityController : MonoBehaviour
{
    private float[] originalIntensities;
    [SerializeField]
    private Light[] lights;
    public float fadeSpeed = 1f;

    private void Awake()
    {
        // Store original intensities
        originalIntensities = new float[lights.Length];
        for (int i = 0; i < lights.Length; i++)
        {
            originalIntensities[i] = lights[i].intensity;
        }
    }

    private void OnEnable()
    {
        StartCoroutine(FadeLights());
    }

    IEnumerator FadeLights()
    {
        // Fade out
        while (lights[0].intensity > 0)
        {
            foreach (Light light in lights)
            {
                light.intensity = 0f;
            }
            yield return null;
        }


        yield return new WaitForSeconds(0.5f);
        // Fade in
        while (lights[0].intensity < originalIntensities[0])
        {
            for (int i = 0; i < lights.Length; i++)
            {
                lights[i].intensity = Mathf.Lerp(lights[i].intensity, originalIntensities[i], Time.deltaTime * fadeSpeed);
            }
            yield return null;
        }
    }
}
