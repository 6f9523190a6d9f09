namespace SRDPlayer.Theme
{
    /// <summary>
    /// A theme, by its index in Themes.themes (Themes.DefaultTheme.themeIndex).
    /// </summary>
    public enum ThemeId
    {
    }
}
