// Stand-in for the PreciseLocale asset: the operating system's language as "<language>_<REGION>".
using System.Globalization;

public static class PreciseLocale
{
    public static string GetLanguageID()
    {
        return CultureInfo.CurrentUICulture.Name.Replace('-', '_');
    }
}
