using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;

/// <summary>
/// Runs one of six ContentManager sorts, picked by dropdown index.
/// </summary>
public class SortControlPanel : Singleton<SortControlPanel>
{
    [SerializeField] private TMP_Dropdown sortDropdown;
    private Dictionary<int, Action> sortDropdownActions = new Dictionary<int, Action>();
    private int mLastSortValue = 0;

    private void Awake()
    {
        // The key order must match the dropdown option order.
        sortDropdownActions = new Dictionary<int, Action>() 
        {
            {0, ContentManager.SortByFileSizeAscending},
            {1, ContentManager.SortByFileSizeDescending},
            {2, ContentManager.SortByNameAscending},
            {3, ContentManager.SortByNameDescending},
            {4, ContentManager.SortByDateModifiedAscending},
            {5, ContentManager.SortByDateModifiedDescending}
        };

        sortDropdown.value = 0; // Start with FileSizeAscending
    }
        
    public void Sort()
    {
        // Storing the last used value of the dropdown
        mLastSortValue = sortDropdown.value;
        // An index beyond 0–5 throws instead of being skipped.
        sortDropdownActions[sortDropdown.value]?.Invoke();
    }
        
    public void LoadDropdownValueOnEnable()
    {
        // This method ensures that the dropdown always gets reset back to the last used value
        sortDropdown.value = mLastSortValue;
    }
}
