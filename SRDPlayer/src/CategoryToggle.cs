/*
 * Relays a Toggle's state together with its Category, through static events any listener can watch
 * and per-instance events for one owner. Start reports the initial value once; later changes are
 * reported only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoryToggle : MonoBehaviour
{
    public static System.Action<CategoryToggle, Category, bool> OnAnyDefaultValueEvent;
    public System.Action<Category, bool> OnDefaultValueEvent;

    public static System.Action<CategoryToggle, Category, bool> OnAnyValueChangeEvent;
    public System.Action<Category, bool> OnValueChangeEvent;

    public Category category;
    public Toggle toggle;


    void OnEnable()
    {
        toggle.onValueChanged.AddListener(OnValueChanged);
    }

    void OnDisable()
    {
        // Removes every listener on the toggle, not only the one added in OnEnable.
        toggle.onValueChanged.RemoveAllListeners();
    }

    void Start()
    {
        OnAnyDefaultValueEvent?.Invoke(this, category, toggle.isOn);
        OnDefaultValueEvent?.Invoke(category, toggle.isOn);
    }

    private void OnValueChanged(bool value)
    {
        OnAnyValueChangeEvent?.Invoke(this, category, toggle.isOn);
        OnValueChangeEvent?.Invoke(category, toggle.isOn);
    }
}
