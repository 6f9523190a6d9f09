/// <summary>
/// Return codes of the native model loader; Assimp.Model.LoadModel counts only 1 as success.
/// </summary>
public enum EnumReturnCode
{
    ASSIMP_RETURN_SUCCESS = 1
}
