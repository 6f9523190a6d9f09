/*
 * Fades a theme's meshes and fixed lights towards per-element target values, through IThemeFader's
 * FadeIn and FadeOut. Mesh alpha goes through the material float "_Alpha", and lights go through
 * Light.intensity. The target arrays are parallel to meshRenderers and lights, matched by index,
 * and must be at least as long as them. On an active object the change is animated by a coroutine.
 * On an inactive one, where a coroutine cannot be started, the targets are applied at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SRDPlayer.Theme
{
    public class ThemeAlphaFader : MonoBehaviour, IThemeFader
    {
        [Header("Meshes")]
        [SerializeField] private MeshRenderer[] meshRenderers;
        [SerializeField] private float[] fadeInAlphas;
        [SerializeField] private float[] fadeOutAlphas;
        
        [Header("Fixed lights")]
        [SerializeField] private Light[] lights;
        [SerializeField] private float[] fadeInIntensities;
        [SerializeField] private float[] fadeOutIntensities;

        public void FadeIn(float _time)
        {
            // Stopping first lets a new fade replace one still running instead of both writing the
            // same values.
            StopAllCoroutines();
            if (gameObject.activeInHierarchy)
                StartCoroutine(IFade(fadeInAlphas, fadeInIntensities, _time));
            else
            {
                for (int m = 0; m < meshRenderers.Length; m++)
                    SetMaterialAlpha(meshRenderers[m], fadeInAlphas[m]);
                for (int l = 0; l < lights.Length; l++)
                    SetLightIntensity(lights[l], fadeInIntensities[l]);
            }
        }

        public void FadeOut(float _time)
        {
            StopAllCoroutines();
            if (gameObject.activeInHierarchy)
                StartCoroutine(IFade(fadeOutAlphas, fadeOutIntensities, _time));
            else
            {
                for (int m = 0; m < meshRenderers.Length; m++)
                    SetMaterialAlpha(meshRenderers[m], fadeOutAlphas[m]);
                for (int l = 0; l < lights.Length; l++)
                    SetLightIntensity(lights[l], fadeOutIntensities[l]);
            }
        }

        /// <summary>
        /// Starts from the current values rather than the opposite targets, so reversing mid-fade
        /// continues smoothly from where it stopped.
        /// </summary>
        private IEnumerator IFade(float[] _endAlphas, float[] _endIntensities, float _time)
        {
            float[] _startAlphas = new float[meshRenderers.Length];
            for (int m = 0; m < _startAlphas.Length; m++)
                _startAlphas[m] = meshRenderers[m].material.GetFloat("_Alpha");

            float[] _startIntensities = new float[lights.Length];
            for (int l = 0; l < _startIntensities.Length; l++)
                _startIntensities[l] = lights[l].intensity;

            float _t = 0;
            while (_t < 1)
            {
                // With _time = 0.5 and a 0.02 s frame, _t grows by 0.04 per frame, so the fade
                // takes about 25 frames. Mathf.Lerp clamps _t, so an overshoot on the last frame
                // lands exactly on the targets.
                _t             += Time.deltaTime / _time;

                for (int m = 0; m < meshRenderers.Length; m++)
                    SetMaterialAlpha(meshRenderers[m], Mathf.Lerp(_startAlphas[m], _endAlphas[m], _t));
                for (int l = 0; l < lights.Length; l++)
                    SetLightIntensity(lights[l], Mathf.Lerp(_startIntensities[l], _endIntensities[l], _t));

                yield return null;
            }
        }

        private void SetMaterialAlpha(MeshRenderer _mr, float _alpha)
        {
            _mr.material.SetFloat("_Alpha", _alpha);
        }

        private void SetLightIntensity(Light _light, float _lightIntensity)
        {
            _light.intensity = _lightIntensity;
        }
    }
}
