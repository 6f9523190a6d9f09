/// <summary>
/// Looks up a key in the app's string table for the current locale (TextLocalizerUI's texts).
/// </summary>
public static class LocalizationSystem
{
    public const string TableName = "SRDPlayerLocals";

    public static string GetLocalizedValue(string key)
    {
        return new UnityEngine.Localization.LocalizedString(TableName, key).GetLocalizedString();
    }
}
