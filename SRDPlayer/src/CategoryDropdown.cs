/*
 * Turns the dropdown's selected index into a single-bit Category flag and broadcasts it. Static
 * events reach any listener, and instance events reach only this dropdown's subscribers.
 */
using UnityEngine;
using TMPro;
using System;

public class CategoryDropdown : MonoBehaviour
{
    public static System.Action<int, Category> OnAnyDefaultValueEvent;
    public System.Action<int, Category> OnDefaultValueEvent;

    public static System.Action<int, Category> OnAnyValueChangeEvent;
    public System.Action<int, Category> OnValueChangeEvent;

    [SerializeField] private TMP_Dropdown dropdownComponent;

    private void OnEnable() 
    {
        dropdownComponent.onValueChanged.AddListener(OnValueChanged);
    }

    private void OnDisable() 
    {
        // Removes every runtime listener on the dropdown, not only OnValueChanged.
        dropdownComponent.onValueChanged.RemoveAllListeners();
    }

    private void Start() 
    {
        // Start reports the initial selection once, after handlers added in OnEnable elsewhere
        // have subscribed. Index 2 becomes (Category)(1 << 2), the flag with value 4, so the
        // dropdown order must match the Category bit order.
        OnAnyDefaultValueEvent?.Invoke(dropdownComponent.value, (Category)(1 << dropdownComponent.value));
        OnDefaultValueEvent?.Invoke(dropdownComponent.value, (Category)(1 << dropdownComponent.value));
    }

    private void OnValueChanged(int value)
    {
        CategoryDropdown.OnAnyValueChangeEvent?.Invoke(value, (Category)(1 << value));
        OnValueChangeEvent?.Invoke(value, (Category)(1 << value));
    }

}
