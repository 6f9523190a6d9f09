/*
 * Keeps a TMP dropdown's caption and its opened option list bound to table keys taken from the
 * option texts. Both actions are delayed 0.01 seconds with Invoke so they run after the dropdown
 * has built its label and option objects. In the opened list, the first TextMeshProUGUI found is
 * treated as the caption, and each later one at index i as option i - 1.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class LocalizeDropdown : MonoBehaviour
{
    public TMP_Dropdown _Dropdown;
    public TextMeshProUGUI label;
    public TextMeshProUGUI[] optionDatas;
    public AddLocalization localization;
    public List<int> excludeOptions;

    /// <summary>
    /// Returns the assigned AddLocalization, or on first use finds one in the scene and stores it
    /// in the field.
    /// </summary>
    private AddLocalization m_localization
    {
        get
        {
            if(localization)
            {
                return localization;
            }
            else
            {
                localization = FindObjectOfType<AddLocalization>();
                return localization;
            }
        }
    }
    private void OnEnable()
    {
        setLabel();
    }
    public void SeeOptions()
    {
        // Invoke looks the method up by name, so renaming optins without updating this string
        // stops the option list from being bound.
        Invoke("optins", 0.01f);
    }
    void optins()
    {
        ClearData();
        optionDatas = GetComponentsInChildren<TextMeshProUGUI>();
        // The first child text is bound to the key of the currently selected option.
        m_localization.setTextProperties(optionDatas[0], _Dropdown.options[_Dropdown.value].text);
        for (int i = 1; i < optionDatas.Length; i++)
        {
            // excludeOptions holds child-text indices, one more than option indices; for example,
            // listing 1 skips option 0.
            if (excludeOptions.IndexOf(i) <= -1)
            {
                m_localization.setTextProperties(optionDatas[i], _Dropdown.options[i - 1].text);
            }
        }
        
    }
    public void setLabel()
    {
        Invoke("ChangeLabel", 0.01f);
    }
    public void ChangeLabel()
    {
        // Skips empty dropdowns, where value has no option to index.
        if (_Dropdown.options.Count > 0)
        {
            m_localization.setTextProperties(label, _Dropdown.options[_Dropdown.value].text);
        }
    }
    public void ClearData()
    {
        optionDatas = new TextMeshProUGUI[0];
    }
}
