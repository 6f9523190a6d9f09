/*
 * Colors this object's TMP text by whether judgeButton is interactable: once in Start and again on
 * each ButtonTextColorSwitch call.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TextColorSwitch : MonoBehaviour
{
    TextMeshProUGUI targetText = null;
    [SerializeField]
    Button judgeButton = null;
    [SerializeField]
    Color enableColor;
    [SerializeField]
    Color disableColor;

    private void Start()
    {
        targetText = GetComponent<TextMeshProUGUI>();
        if (judgeButton.interactable)
        {
            targetText.color = enableColor;
        }
        else
        {
            targetText.color = disableColor;
        }
    }

    /// <summary>
    /// Does nothing before Start has cached the text component. Callers must invoke it after every
    /// change to the button, since the button itself is not watched.
    /// </summary>
    public void ButtonTextColorSwitch()
    {
        if (targetText != null)
        {
            if (judgeButton.interactable)
            {
                targetText.color = enableColor;
            }
            else
            {
                targetText.color = disableColor;
            }
        }
    }
}
