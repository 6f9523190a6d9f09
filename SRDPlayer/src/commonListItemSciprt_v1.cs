/*
 * Drives a list item's look through two groups of faders: the normal group is shown while the item
 * is unselected and the selected group while it is selected. select and unselect swap the two
 * groups using the same fade calls, and hide fades both groups out. The Immediately variants
 * switch the groups with each fader's instant calls instead.
 */
using UnityEngine;
using nUtil;

public class commonListItemSciprt_v1 : MonoBehaviour {
    public fadeClass2[] normalFaders;
    public fadeClass2[] selectedFaders;
    public TextMesh[] tms;
    /// <summary>
    /// Showing an item always puts it in the unselected state.
    /// </summary>
    public void show()
    {
        unselect();
    }
    public void hide()
    {
        for (int i = 0; i < normalFaders.Length; i++)
        {
            normalFaders[i].hide(0, true);
        }
        for (int i = 0; i < selectedFaders.Length; i++)
        {
            selectedFaders[i].hide(0, true);
        }
    }
    public void hideImmediately()
    {
        for (int i = 0; i < normalFaders.Length; i++)
        {
            normalFaders[i].hideImmediately();
        }
        for (int i = 0; i < selectedFaders.Length; i++)
        {
            selectedFaders[i].hideImmediately();
        }
    }
    public void select()
    {
        for (int i = 0; i < normalFaders.Length; i++)
        {
            normalFaders[i].hide(0, true);
        }
        for (int i = 0; i < selectedFaders.Length; i++)
        {
            selectedFaders[i].show(0, true, 1);
        }
    }
    public void unselect()
    {
        for (int i = 0; i < normalFaders.Length; i++)
        {
            normalFaders[i].show(0, true, 1);
        }
        for (int i = 0; i < selectedFaders.Length; i++)
        {
            selectedFaders[i].hide(0, true);
        }
    }
    /// <summary>
    /// Together with hideImmediately, this resets an item to its normal look without any fades.
    /// </summary>
    public void unselectImmediately()
    {
        for (int i = 0; i < normalFaders.Length; i++)
        {
            normalFaders[i].showImmediately();
        }
        for (int i = 0; i < selectedFaders.Length; i++)
        {
            selectedFaders[i].hideImmediately();
        }
    }
}
