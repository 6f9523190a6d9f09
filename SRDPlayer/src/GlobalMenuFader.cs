/*
 * Lets menu items follow the active theme. GlobalMenuFaderParam holds six serialized strengths, a
 * base-color and an interpolation value for each of the under, middle and top layers, and exposes
 * them only through getters. GlobalMenuFader subscribes to ThemeController.OnThemeChange in Start
 * and unsubscribes in OnDestroy. On each change it hands the theme's parameters to its item
 * scripts.
 */
using UnityEngine;

using SRDPlayer.Theme;

[System.Serializable]
public class GlobalMenuFaderParam
{
    [SerializeField]
    private float underBaseColorStrength;
    [SerializeField]
    private float underInterpolationStrength;
    [SerializeField]
    private float middleBaseColorStrength;
    [SerializeField]
    private float middleInterpolationStrength;
    [SerializeField]
    private float topBaseColorStrength;
    [SerializeField]
    private float topInterpolationStrength;

    public float GetUnderBaseColorStrength()
    {
        return underBaseColorStrength;
    }
    public float GetUnderInterpolationStrength()
    {
        return underInterpolationStrength;
    }
    public float GetMiddleBaseColorStrength()
    {
        return middleBaseColorStrength;
    }
    public float GetMiddleInterpolationStrength()
    {
        return middleInterpolationStrength;
    }
    public float GetTopBaseColorStrength()
    {
        return topBaseColorStrength;
    }
    public float GetTopInterpolationStrength()
    {
        return topInterpolationStrength;
    }
}



[RequireComponent(typeof(Menu))]
public class GlobalMenuFader : MonoBehaviour
{
    [SerializeField]
    private globalMenuItemScript[] m_globalItemScript;

    void Start()
    {
        ThemeController.OnThemeChange += ThemeChanged;     
    }

    void OnDestroy()
    {
        ThemeController.OnThemeChange -= ThemeChanged;
    }

    /// <summary>
    /// Passes the same parameter object from the new theme to every item script in the serialized
    /// array, in array order.
    /// </summary>
    private void ThemeChanged(Theme _theme)
    {
        for (int i = 0; i < m_globalItemScript.Length; i++)
        {
            m_globalItemScript[i].SetGlobalMenuFaderParam(_theme.globalMenuFaderParam);
        }
    }
}
