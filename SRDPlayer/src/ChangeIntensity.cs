using System.Collections;
using DG.Tweening;
using UnityEngine;

public class ChangeIntensity : MonoBehaviour
{
    private Light spotLight;
    private float revertTimer;
    private float baseIntensity;

    public FocusLightMover focusLightMover;

    void Start()
    {
        spotLight = GetComponent<Light>();
        baseIntensity = spotLight.intensity;
    }

    public void ChangePosition()
    {
        transform.position = new Vector3(focusLightMover.target.transform.position.x, 0.12f, focusLightMover.target.transform.position.z);
    }

    // When Puck Is placed on model Add Intensity
    public void ChangeFocusIntensity()
    {
        StartCoroutine(ChangeSpotlightAngle());

        // Tweens intensity slightly above its value at Start, then back after 0.2
        // seconds. Intensity is set to 0 right away, so each tween starts from 0.
        spotLight.DOIntensity(baseIntensity + 0.04f, 0.1f).OnComplete(() =>
        {
            spotLight.DOIntensity(baseIntensity, 0.1f).SetDelay(0.2f);
        });

        //Reset To 0
        spotLight.intensity = 0f;
    }

    // Change Angle - Clamp to max angle
    private IEnumerator ChangeSpotlightAngle()
    {
        // The angle shrinks from 15 to 10 over 0.3 seconds. revertTimer is shared, so a second
        // call during a run finishes the narrowing sooner.
        spotLight.spotAngle = 15;

        while (revertTimer < 0.3f)
        {
            revertTimer += Time.deltaTime;
            spotLight.spotAngle = Mathf.Lerp(15, 10, revertTimer / 0.3f);
            yield return null;
        }

        spotLight.spotAngle = 10;
        revertTimer = 0;
    }
}
