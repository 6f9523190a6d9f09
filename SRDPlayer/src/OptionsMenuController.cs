/*
 * Moves a single highlight through a fixed list of option entries, each with a highlight and a
 * dehighlight object. Moving the cursor swaps which of the pair is shown at the old and new index
 * and plays the cursor sound. The three arrays are indexed together, so the highlight arrays must
 * be at least as long as Options. The options menu object is hidden whenever this component is
 * enabled or disabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class OptionsMenuController : MonoBehaviour
{
    public GameObject OptionsMenu;

    [SerializeField] private GameObject[] Options;
    [SerializeField] private GameObject[] OptionsHighlight;
    [SerializeField] private GameObject[] OptionsDehighlight;

    /// <summary>
    /// Index of the highlighted entry, kept within 0 to Options.Length - 1 by the scroll methods.
    /// </summary>
    private int currentOptionIndex = 0;

    private void OnEnable()
    {
        OptionsMenu.SetActive(false);
    }

    internal void ToggleOptionsMenu()
    {
    }

    private void DisableHighlights()
    {
        // disables current highlight
        foreach (GameObject g in OptionsHighlight)
        {
            if (g.activeSelf == true)
            {
                g.SetActive(false);
            }
        }

        foreach (GameObject g in OptionsDehighlight)
        {
            if (g.activeSelf == false)
            {
                g.SetActive(true);
            }
        }

        // After every highlight is cleared, the first entry is selected and the cursor returns to
        // it.
        OptionsHighlight[0].SetActive(true);
        OptionsDehighlight[0].SetActive(false);
        currentOptionIndex = 0;
    }

    internal void ScrollDownOptions()
    {
        if (currentOptionIndex < Options.Length - 1)
        {
            OptionsHighlight[currentOptionIndex].SetActive(false);
            OptionsDehighlight[currentOptionIndex].SetActive(true);
            currentOptionIndex++;
            OptionsHighlight[currentOptionIndex].SetActive(true);
            OptionsDehighlight[currentOptionIndex].SetActive(false);
            AudioManager.instance.Play("Cursor");
        }
    }

    internal void ScrollUpOptions()
    {
        if (currentOptionIndex > 0)
        {
            OptionsHighlight[currentOptionIndex].SetActive(false);
            OptionsDehighlight[currentOptionIndex].SetActive(true);
            currentOptionIndex--;
            OptionsHighlight[currentOptionIndex].SetActive(true);
            OptionsDehighlight[currentOptionIndex].SetActive(false);
            AudioManager.instance.Play("Cursor");
        }
    }

    private void OnDisable()
    {
        OptionsMenu.SetActive(false);
    }
}
