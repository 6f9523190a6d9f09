/// <summary>
/// Which kinds of texture map an imported material has (AssimpMaterial).
/// </summary>
public struct TextureTypeSet
{
    public bool hasSpecularMap;
    public bool hasGlossinessMap;
    public bool hasMetalnessMap;
    public bool hasEmissiveMap;
    public bool hasDiffuseAlbedoMap;
    public bool hasOpacityMap;
    public bool hasAmbientOcclusionMap;
    public bool hasNormalMap;
}
