/// <summary>
/// Which scale-size toast to show; NONE is zero, the default value.
/// </summary>
public enum ScaleSizeToast
{
    NONE,
    VALUE,
    SELECT_MODEL
}
