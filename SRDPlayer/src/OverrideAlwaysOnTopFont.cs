/*
 * Replaces the text component's font 0.3 seconds after each enable.
 */
using TMPro;
using UnityEngine;

public class OverrideAlwaysOnTopFont : MonoBehaviour
{
    public TMP_Text tmp_text;
    public TMP_FontAsset tmp_fontAsset;

    void OnEnable()
    {
        
        if (tmp_text == null) tmp_text = GetComponent<TMP_Text>();
        Invoke("OverrideFont", 0.3f);
    }

    void OverrideFont()
    {
        tmp_text.font = tmp_fontAsset;
    }
}
