/*
 * Shows or hides Highlight_GO on Highlight and DeHighlight. For Button_Text elements it also
 * toggles AnimationButtonText; every other element type only toggles Highlight_GO.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Highlight : MonoBehaviour
{
    public GameObject Highlight_GO;

    public enum UIElementType { DefaultNull, Button_Text, Dropdown, Slider, Toggle, Status, Labels, BackButton, TextTMP };
    public UIElementType uIElementType = UIElementType.DefaultNull;

    [Header("Animation")]
    public GameObject AnimationButtonText;

    public void Highlight()
    {
        Highlight_GO.SetActive(true);

        if (uIElementType == UIElementType.Button_Text)
        {
            AnimationButtonText.SetActive(true);
        }
    }

    public void DeHighlight()
    {
        Highlight_GO.SetActive(false);

        if (uIElementType == UIElementType.Button_Text)
        {
            AnimationButtonText.SetActive(false);
        }
    }
}
