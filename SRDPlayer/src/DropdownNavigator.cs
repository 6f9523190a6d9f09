/*
 * Points the owning Menu's current Selectable at the entry that matches the parent dropdown's
 * selected value, so gamepad navigation starts on the chosen item.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DropdownNavigator : MonoBehaviour
{
    [SerializeField] private Menu m_menu;

    private IEnumerator Start()
    {
        yield return null;
        SetCurrentSelectableOfMenu();
    }

    private void SetCurrentSelectableOfMenu()
    {
        int currentValue = -1;
        if (transform.parent.GetComponent<TMP_Dropdown>())
        {
            currentValue = transform.parent.GetComponent<TMP_Dropdown>().value;
        }
        else if(transform.parent.GetComponent<UnityEngine.UI.Dropdown>())
        {
            currentValue = transform.parent.GetComponent<UnityEngine.UI.Dropdown>().value;
        }
        
        if (currentValue == -1)
        {
            currentValue = 0;
        }
        
        // Selectables are indexed in hierarchy order, so value 2 picks the third one; with no
        // dropdown parent, the first one is picked.
        m_menu.m_CurrentSelectable = transform.GetComponentsInChildren<UnityEngine.UI.Selectable>()[currentValue];
    }
  
}
