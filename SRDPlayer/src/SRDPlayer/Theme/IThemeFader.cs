namespace SRDPlayer.Theme
{
    /// <summary>
    /// A theme object that fades itself in or out over the given time (ThemeController).
    /// </summary>
    public interface IThemeFader
    {
        void FadeIn(float _time);
        void FadeOut(float _time);
    }
}
