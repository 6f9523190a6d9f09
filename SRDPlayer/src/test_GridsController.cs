/// <summary>
/// Holds the language codes, in the order of the settings' language list (languageToUse). The
/// JA slot holds the Chinese texts.
/// </summary>
public class test_GridsController
{
    public enum LanguageCode
    {
        ENG_US,
        JA,
        FR_FR,
        OriginalJA,
        OriginalENG_US,
        OriginalFR_FR
    }
}
