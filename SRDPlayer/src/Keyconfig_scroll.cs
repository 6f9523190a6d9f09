/*
 * Scrolls a key-config list with the up/down events from Controls, but only while the
 * highlighter's current object is the given selectable. Handlers are subscribed in OnEnable and
 * removed in OnDisable, so presses only act while this component is enabled. Each press moves the
 * scrollbar by 0.2, clamped to the 0–1 range.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Keyconfig_scroll : MonoBehaviour
{
    public Scrollbar scrollbar;

    public Selectable selectable;

    public UiElementHighlighter elementHighlighter;

    private void OnEnable()
    {
        Controls.UpButtonPressedAction += UpButtonPressed;
        Controls.DownButtonPressedAction += DownButtonPressed;

        // The scroll position is reset to 1 on both enable and disable.
        scrollbar.value = 1;
    }

    private void OnDisable()
    {
        Controls.UpButtonPressedAction -= UpButtonPressed;
        Controls.DownButtonPressedAction -= DownButtonPressed;
        scrollbar.value = 1;
    }

    private void Update()
    {
        
    }

    
    public void UpButtonPressed()
    {
        // Presses are ignored while any other element is highlighted.
        if (elementHighlighter.m_CurrentHighlightedGameObject == selectable.gameObject)
        {
            SetScrollbarUp(scrollbar, 0.2f);
        }
    }

    public void DownButtonPressed()
    {
        if (elementHighlighter.m_CurrentHighlightedGameObject == selectable.gameObject)
        {
            SetScrollbarDown(scrollbar, 0.2f);
        }
    }

    public void SetScrollbarDown(Scrollbar scrollbar, float qty)
    {
        // Example: a value of 0.1 minus 0.2 would fall below 0, so the value is clamped to 0.
        if (scrollbar.value - qty >= 0)
        { 
            scrollbar.value -= qty;
        }
        else
        {
            scrollbar.value = 0;
        }
    }

    public void SetScrollbarUp(Scrollbar scrollbar, float qty)
    {
        if (scrollbar.value + qty <= 1)
        {
            scrollbar.value += qty;
            // Highlight and selection are re-pointed at the selectable only when a full step up
            // fits; the clamped case below leaves them unchanged.
            elementHighlighter.m_CurrentHighlightedGameObject = selectable.gameObject;
            selectable.Select();
        }
        else
        {
            scrollbar.value = 1;
        }
    }
}
