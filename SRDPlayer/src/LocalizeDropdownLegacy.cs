/*
 * Does the same job as LocalizeDropdown for a legacy UnityEngine.UI Dropdown and Text, through
 * AddLocalization.SetTextProperties. Caption and option binding are both delayed 0.01 seconds with
 * Invoke, and the first child Text found in the opened list is bound to the selected option.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocalizeDropdownLegacy : MonoBehaviour
{
    public UnityEngine.UI.Dropdown _Dropdown;
    public Text label;
    public Text[] optionDatas;
    public AddLocalization localization;
    public List<int> excludeOptions;
    /// <summary>
    /// Falls back to finding the scene's AddLocalization on first use and caches it in the public
    /// field.
    /// </summary>
    private AddLocalization m_localization
    {
        get
        {
            if (localization)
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
        SetLabel();
    }
    public void SetLabel()
    {
        Invoke("ChangeLabel", 0.01f);
    }
    public void ChangeLabel()
    {
        // An empty option list leaves the label untouched.
        if (_Dropdown.options.Count > 0)
        {
            m_localization.SetTextProperties(label, _Dropdown.options[_Dropdown.value].text);
        }
    }
    public void SeeOptions()
    {
        // The string must match the SetOptions method name for Invoke to find it.
        Invoke("SetOptions", 0.01f);
    }
    void SetOptions()
    {
        ClearData();
        optionDatas = GetComponentsInChildren<Text>();
        m_localization.SetTextProperties(optionDatas[0], _Dropdown.options[_Dropdown.value].text);
        for (int i = 1; i < optionDatas.Length; i++)
        {
            // Child text i shows option i - 1; indices listed in excludeOptions are left unbound.
            if(excludeOptions.IndexOf(i) <= -1)
            {
                m_localization.SetTextProperties(optionDatas[i], _Dropdown.options[i - 1].text);
            }
        }
        
    }
    public void ClearData()
    {
        optionDatas = new UnityEngine.UI.Text[0];
    }
}
