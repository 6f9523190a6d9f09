using System;

/// <summary>
/// Texture maps a material has: bit n is set for a texture of Assimp.Managed.TextureType n
/// (MaterialProcessor.GetFlags). The project reads its metalness map from the REFLECTION slot
/// (TextureProcessor.flagTypeMap) and its lightmap as occlusion. The two combined masks pair a
/// specular or metalness map with a glossiness (SHININESS) map.
/// </summary>
[Flags]
public enum MaterialMapFlags
{
    HasDiffuse = 1 << 0,
    HasSpecular = 1 << 1,
    HasAmbient = 1 << 2,
    HasEmissive = 1 << 3,
    HasHeight = 1 << 4,
    HasNormals = 1 << 5,
    HasShininess = 1 << 6,
    HasOpacity = 1 << 7,
    HasDisplacement = 1 << 8,
    HasOcclusionAndLightmap = 1 << 9,
    HasMetalness = 1 << 10,
    HasDiffuseRoughness = 1 << 14,
    HasOcclusion = 1 << 15,
    HasSpecularAndGlossinessMap = HasSpecular | HasShininess,
    HasMetalnessAndGlossinessMap = HasMetalness | HasShininess
}
