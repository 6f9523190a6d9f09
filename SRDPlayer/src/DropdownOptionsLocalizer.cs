/*
 * On Start, finds the scene's AddLocalization and binds each TextMeshProUGUI under this object to
 * the key equal to the text of the dropdown option at the same index, stopping at the shorter of
 * the two lists.
 */
using UnityEngine;
using TMPro;

public class DropdownOptionsLocalizer : MonoBehaviour
{
    public AddLocalization localization;
    private void Start()
    {
        localization = FindObjectOfType<AddLocalization>();
        TMP_Dropdown dropdown = GetComponentInParent<TMP_Dropdown>();

        // Objects with no TMP_Dropdown among their parents are left unchanged.
        if (dropdown == null)
        {
            return;
        }

        var optionDatas = GetComponentsInChildren<TextMeshProUGUI>();

        for (int i = 0; i < dropdown.options.Count && i < optionDatas.Length; i++)
        {
            localization.setTextProperties(optionDatas[i], dropdown.options[i].text);
        }
    }
}
