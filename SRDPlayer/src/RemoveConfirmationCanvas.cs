/*
 * Confirmation dialog for removing a model. On enable it clears MenuController's current menu and
 * moves UI focus to the chosen button, and on disable it clears every child highlight. Cancel and
 * confirm both close the dialog and then act on MenuController's last menu category, either the
 * single-view options menu or the explore options menu.
 */
using UnityEngine;

public class RemoveConfirmationCanvas : MonoBehaviour
{
    public GameObject m_FirstSelectedGameObject;
    private void OnEnable()
    {
        Singleton<MenuController>.Instance.SetCurrentMenu(null);
        GameController.Instance.m_EventSystem.SetSelectedGameObject(m_FirstSelectedGameObject);
        GameController.Instance.m_EventSystem.firstSelectedGameObject = m_FirstSelectedGameObject;
    }

    private void OnDisable()
    {
        foreach (UI_Highlight _highlight in GetComponentsInChildren<UI_Highlight>())
        {
            _highlight.DeHighlight();
        }
    }

    public TextAnimation resetTextAnimation;
    public void OnCancelButtonPressed()
    {
        // Closing first runs OnDisable, which de-highlights the children before the previous menu
        // is restored.
        gameObject.SetActive(false);

        if (Singleton<MenuController>.Instance.LastMenuCategory == MenuCategory.SINGLEVIEWOPTIONSMENU)
        {
            Singleton<MenuController>.Instance.m_SingleViewMenu.Activate(true);
            ((Singleton<MenuController>.Instance.m_SingleViewOptionsMenu)).gameObject.SetActive(true);
        }
        else if (Singleton<MenuController>.Instance.LastMenuCategory == MenuCategory.EXPLOREOPTIONSMENU)
        {
            Singleton<MenuController>.Instance.GoToExploreMenu();
        }
    }

    /// <summary>
    /// Resets the text animation before removal; if the last category is neither options menu,
    /// nothing is removed.
    /// </summary>
    public void RemoveCurrentModel()
    {
        gameObject.SetActive(false);
        resetTextAnimation.ResetTextPlacement();

        if (Singleton<MenuController>.Instance.LastMenuCategory == MenuCategory.SINGLEVIEWOPTIONSMENU)
            Singleton<MenuController>.Instance.m_OptionsMenuOperations.RemoveModelFromSingleViewMenu();
        else if(Singleton<MenuController>.Instance.LastMenuCategory == MenuCategory.EXPLOREOPTIONSMENU)
            Singleton<MenuController>.Instance.m_OptionsMenuOperations.RemoveModelFromExploreMenu();
    }
}
