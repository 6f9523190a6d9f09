/// <summary>
/// A display language, held as its index in the settings' language list (0 English, 1 Chinese,
/// 2 French, 3 Japanese, 4 British English, 5 French of France). The constants serve as case
/// labels both where an int index is switched on and where a Language is.
/// </summary>
public struct Language
{
    public const int ENGLISH = 0;
    public const int CHINESE_T = 1;
    public const int FRENCH = 2;
    public const int JAPANESE = 3;
    public const int KOREAN = 4;
    public const int SPANISH = 5;

    public const int English = ENGLISH;
    public const int Chinese = CHINESE_T;
    public const int French = FRENCH;
    public const int Japanese = JAPANESE;
    public const int Spanish = SPANISH;

    private int index;

    public static implicit operator int(Language language)
    {
        return language.index;
    }

    public static implicit operator Language(int index)
    {
        return new Language { index = index };
    }
}
