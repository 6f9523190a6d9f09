/*
 * Lets UI sliders set the red, green or blue channel of the object's colour, and a pointer click
 * randomizes that colour. A Renderer's material colour is used first; a Light's colour is used
 * only when there is no Renderer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeColor : MonoBehaviour, IPointerClickHandler {

    void OnEnable()
    {
    }

    public void SetRed(float value)
    {
        OnValueChanged(value, 0);
    }

    public void SetGreen(float value)
    {
        OnValueChanged(value, 1);
    }

    public void SetBlue(float value)
    {
        OnValueChanged(value, 2);
    }

    /// <summary>
    /// Channels 0, 1 and 2 index r, g and b of the Color. With neither component present, the white
    /// default is changed but never written anywhere.
    /// </summary>
    public void OnValueChanged(float value, int channel)
    {
        Color col = Color.white;

        if(GetComponent<Renderer>() != null)
        {
            col = GetComponent<Renderer>().material.color;
        }
        else if (GetComponent<Light>() != null)
        {
            col = GetComponent<Light>().color;
        }

        col[channel] = value;

        if (GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().material.color = col;
        }
        else if(GetComponent<Light>() != null)
        {
            GetComponent<Light>().color = col;
        }
    }

    public void OnPointerClick (PointerEventData data)
    {
        if (GetComponent<Renderer>() != null)
        {
            // Alpha stays at 1 while each colour channel gets its own random value between 0 and
            // 1.
            GetComponent<Renderer>().material.color = new Color(Random.value, Random.value, Random.value, 1);
        }
        else if (GetComponent<Light>() != null)
        {
            GetComponent<Light>().color = new Color(Random.value, Random.value, Random.value, 1);
        }
    }
}
