/// <summary>
/// Which diorama toast to show; NONE is zero, the default value.
/// </summary>
public enum DioramaToast
{
    NONE,
    Diorama_LOADING,
    Diorama_SAVE,
    Diorama_CAUTION
}
