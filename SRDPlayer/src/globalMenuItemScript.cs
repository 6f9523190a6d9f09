/*
 * Controls one entry of a global menu: a fader component on the same object dims or brightens the
 * entry, an array of fade elements is shown or hidden with it, and three optional bloom objects
 * receive shader strengths from a GlobalMenuFaderParam. Each hide or show call fetches the fader
 * on first use if it is not yet cached.
 */
using UnityEngine.Rendering.HighDefinition;
using UnityEngine;
using UnityEngine.Rendering;
using SRD;
using SRDPlayer.Theme;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;


public class globalMenuItemScript : MonoBehaviour
{
    nUtil.fadersScript _faders;

    public KeyCode _key;

    public nUtil.fadeClass2[] elements;

    [SerializeField] private GameObject underBloom;
    [SerializeField] private GameObject middleBloom;
    [SerializeField] private GameObject topBloom;

    void Start()
    {

    }
    public void showElement()
    {
        for(int i=0; i<elements.Length; i++)
        {
            elements[i].show(0f, true, 1f);
        }
    }

    public void hideElement()
    {
        if (_faders == null)
        {
            _faders = GetComponent<nUtil.fadersScript>();
        }
        // The fader is hidden at once before the elements start hiding, so the entry itself drops
        // out without a fade.
        _faders.hideImmediately();
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].hide(0f, true);
        }
    }

    public void hideElementImmediately()
    {
        if (_faders == null)
        {
            _faders = GetComponent<nUtil.fadersScript>();
        }
        _faders.hideImmediately();
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].hideImmediately();
        }
    }

    public void show()
    {
        if (_faders == null)
        {
            _faders = GetComponent<nUtil.fadersScript>();
        }
        // show and hide fade only the fader component; the elements array is left to showElement
        // and hideElement.
        _faders.show(0.01f);
    }

    public void hide()
    {
        if (_faders == null)
        {
            _faders = GetComponent<nUtil.fadersScript>();
        }
        _faders.hide(0.01f);
    }

    public void SetGlobalMenuFaderParam(GlobalMenuFaderParam globalMenuFaderParam)
    {
        if(underBloom != null)
        {
            // Renderer.material gives each bloom object its own material instance, so these
            // strengths do not change the shared asset; a missing bloom object is skipped.
            SetBloomShaderParam(underBloom.GetComponent<Renderer>().material, globalMenuFaderParam.GetUnderBaseColorStrength(), globalMenuFaderParam.GetUnderInterpolationStrength());
        }
        if (middleBloom != null)
        {
            SetBloomShaderParam(middleBloom.GetComponent<Renderer>().material, globalMenuFaderParam.GetMiddleBaseColorStrength(), globalMenuFaderParam.GetMiddleInterpolationStrength());
        }
        if (topBloom != null)
        {
            SetBloomShaderParam(topBloom.GetComponent<Renderer>().material, globalMenuFaderParam.GetTopBaseColorStrength(), globalMenuFaderParam.GetTopInterpolationStrength());
        }
    }

    private void SetBloomShaderParam(Material mat, float baseColorStrength, float interpolationStrength)
    {
        if (mat == null)
        {
            return;
        }
        // Each property is set only if the material's shader declares it, so bloom objects with
        // different shaders can go through this same call.
        if (mat.HasProperty("_BaseColorStrength"))
        {
            mat.SetFloat("_BaseColorStrength", baseColorStrength);
        }

        if (mat.HasProperty("_InterpolationStrength"))
        {
            mat.SetFloat("_InterpolationStrength", interpolationStrength);
        }
    }
}
