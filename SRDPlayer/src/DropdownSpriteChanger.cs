/*
 * Gives a dropdown a selected look while its object is active and a deselected look while it is
 * disabled. On start or enable it turns off the selectable's colour-tint transition so that
 * transition cannot override the manual colouring, then about 0.01 s later applies the selected
 * sprite and blue text. On disable it restores colour tint, the deselected sprite and light grey
 * text. TMP and legacy dropdowns and texts are each optional and null-checked, but dropDownImage
 * must be assigned.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class DropdownSpriteChanger : MonoBehaviour
{
    public Image dropDownImage;
    public Sprite selectedSprite;
    public Sprite deSelectedSprite;
    public TMP_Text dropDownText;
    public UnityEngine.UI.Text dropDownTextLegacy;
    public UnityEngine.UI.Dropdown legacyDropdown;

    public TMP_Dropdown _dropdown;
    void Start()
    {
        // ドロップダウンの子カタログとか後から追加される前提なのでInvokeで
        if (_dropdown != null)
        {
            _dropdown.transition = Selectable.Transition.None;
        }

        if (legacyDropdown != null)
        {
            legacyDropdown.transition = Selectable.Transition.None;
        }
        // Invoke looks up the method by its string name, so renaming RefreshDropdownUI silently
        // stops this call.
        Invoke("RefreshDropdownUI", 0.01f);
    }

    private void OnEnable()
    {
        if (_dropdown != null)
        {
            _dropdown.transition = Selectable.Transition.None;
        }

        if (legacyDropdown != null)
        {
            legacyDropdown.transition = Selectable.Transition.None;
        }

        // On first activation both OnEnable and Start schedule a refresh, so it runs twice; it
        // only assigns values, so the repeat is harmless.
        Invoke("RefreshDropdownUI", 0.01f);
    }
    private void OnDisable()
    {
        if (_dropdown != null)
        {
            _dropdown.transition = Selectable.Transition.ColorTint;
        }

        if (legacyDropdown != null)
        {
            legacyDropdown.transition = Selectable.Transition.ColorTint;
        }

        // Unlike the other references, dropDownImage is not null-checked here or in
        // RefreshDropdownUI.
        dropDownImage.sprite = deSelectedSprite;
        if (dropDownText != null)
        {
            dropDownText.color = new Vector4(224f / 255, 224f / 255, 224f / 255, 1f);
        }

        if (dropDownTextLegacy != null)
        {
            dropDownTextLegacy.color = new Vector4(224f / 255, 224f / 255, 224f / 255, 1f);
        }
    }

    public void RefreshDropdownUI()
    {
        if (dropDownText != null)
        {
            // The TMP and legacy texts get slightly different blues: red 67 versus 61, green about
            // 0.737 versus 152/255.
            dropDownText.color = new Vector4(67f / 255, 0.7372f, 255f / 255, 1f);
        }

        if (dropDownTextLegacy != null)
        {
            dropDownTextLegacy.color = new Vector4(61f / 255, 152f / 255, 255f / 255, 1f);
        }

        dropDownImage.sprite = selectedSprite;
    }
}
