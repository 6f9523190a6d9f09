/*
 * Copies the looked-up text of localizedString into the sibling TMP_Text only when
 * SetLocalizedText is called, because Start and Update do nothing.
 */
using TMPro;
using UnityEngine;

[RequireComponent(typeof(TMP_Text))]
public class TextLocalizerUI : MonoBehaviour
{
    private TMP_Text textField;
    public LocalizedString localizedString;

    void Start()
    {
    }

    void Update() { }

    // Method to set text manually
    public void SetLocalizedText()
    {
        textField = GetComponent<TMP_Text>();
        if (textField != null)
        {
            textField.text = localizedString.value;
        }
    }
}
