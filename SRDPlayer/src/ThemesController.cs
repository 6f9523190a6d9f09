/*
 * Keeps one of themeObjects active: the one at the chosen index. The choice is saved in
 * PlayerPrefs under "ThemeID" only on OK. Cancel reloads the saved index and reapplies it, undoing
 * any previewed theme. With no saved key, GetInt returns 0, so the first theme is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ThemesController : MonoBehaviour
{
    public List<GameObject> themeObjects;
    public int CurrentThemeID;

    public void Start()
    {
        CurrentThemeID = PlayerPrefs.GetInt("ThemeID");
        EnableTheme(CurrentThemeID);
    }

    public void EnableTheme(int index)
    {
        DisableAllThemes();
        themeObjects[index].SetActive(true);
        CurrentThemeID = index;
    }

    public void DisableAllThemes()
    {
        foreach(GameObject themeObject in themeObjects)
        {
            themeObject.SetActive(false);
        }
    }

    public void OnOkButtonPressed()
    {
        PlayerPrefs.SetInt("ThemeID", CurrentThemeID);
    }

    public void OnCancelButtonPressed()
    {
        CurrentThemeID = PlayerPrefs.GetInt("ThemeID");
        EnableTheme(CurrentThemeID);
    }
}
