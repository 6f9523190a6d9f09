/*
 * Builds a Unity material from an Assimp material. It first scans the Assimp material's textures
 * into flags on textueTypeSet, then uses those flags to pick a shader path and to set shader
 * properties and keywords. A specular map with no glossiness map takes the
 * GetUnityMaterialURPSimpleLit path. Otherwise an HDRP Unlit or Lit shader is chosen from the file
 * extension, and workflow settings follow. Emissive and base colours are applied on both paths.
 * MaterialAndTexturesPair is a serializable holder that pairs one AssimpMaterial with its texture
 * array behind read-only properties.
 */
using UnityEngine;
using Assimp.Managed;
using System;
using Material = UnityEngine.Material;

#region Animation Material Components
/// <summary>
/// Both fields are set only by the constructor and exposed through getters. [SerializeField] marks
/// the private fields for Unity serialization.
/// </summary>
[Serializable]
internal struct MaterialAndTexturesPair
{
    [SerializeField] private AssimpMaterial assimpMat;
    [SerializeField] private Assimp.Managed.Texture[] assimpTextures;
    public MaterialAndTexturesPair(AssimpMaterial _assimpMat, Assimp.Managed.Texture[] _assimpTextures)
    {
        assimpMat = _assimpMat;
        assimpTextures = _assimpTextures;
    }
    public AssimpMaterial GetAssimpMat
    {
        get { return assimpMat; }
    }
    public Assimp.Managed.Texture[] AssimpTextures
    {
        get { return assimpTextures; }
    }
}
/// <summary>
/// Holds the Unity material produced for one Assimp material, plus the texture flags gathered while
/// producing it. Both are public fields written by the methods below.
/// </summary>
public class AssimpMaterial
{
    public Material material;
    public TextureTypeSet textueTypeSet;

    /// <summary>
    /// Only sets flags to true and never clears them, so calling it again on the same instance
    /// keeps flags from earlier materials. The mapping is not one-to-one by name: METALNESS sets
    /// hasSpecularMap, DIFFUSE_ROUGHNESS sets hasGlossinessMap and REFLECTION sets hasMetalnessMap.
    /// DIFFUSE and BASE_COLOR both set the albedo flag, and HEIGHT and NORMALS both set the normal
    /// flag.
    /// </summary>
    internal void SetTextureTypeURPLit(Assimp.Managed.Material _assimpMaterial)
    {
        foreach (Assimp.Managed.Texture tex in _assimpMaterial.textures)
        {
            if (tex.type == TextureType.METALNESS) textueTypeSet.hasSpecularMap = true;
            if (tex.type == TextureType.DIFFUSE_ROUGHNESS) textueTypeSet.hasGlossinessMap = true;
            if (tex.type == TextureType.REFLECTION) textueTypeSet.hasMetalnessMap = true;
            if (tex.type == TextureType.EMISSIVE) textueTypeSet.hasEmissiveMap = true;
            if (tex.type == TextureType.DIFFUSE) textueTypeSet.hasDiffuseAlbedoMap = true;
            if (tex.type == TextureType.BASE_COLOR) textueTypeSet.hasDiffuseAlbedoMap = true;
            if (tex.type == TextureType.OPACITY) textueTypeSet.hasOpacityMap = true;
            if (tex.type == TextureType.AMBIENT) textueTypeSet.hasAmbientOcclusionMap = true;
            if (tex.type == TextureType.HEIGHT || tex.type == TextureType.NORMALS) textueTypeSet.hasNormalMap = true;
        }
    }

    internal Material GetUnityMaterial(Assimp.Managed.Material _assimpMaterial, string extension)
    {
        SetTextureTypeURPLit(_assimpMaterial);
        // Example: a material with a METALNESS texture but no DIFFUSE_ROUGHNESS texture has
        // hasSpecularMap true and hasGlossinessMap false. It therefore takes the simple path and
        // skips the smoothness and workflow settings below.
        if (!textueTypeSet.hasGlossinessMap && textueTypeSet.hasSpecularMap)
        {
            material = GetUnityMaterialURPSimpleLit(_assimpMaterial);
        }
        else
        {
       // The extension is compared exactly, so PLY files get the unlit shader only when it is
       // passed as lower-case "ply" with no leading dot.
       if (extension == "ply")
		{
			material = new Material(Shader.Find("HDRP/Unlit"));
		}
		else
		{
			material = new Material(Shader.Find("HDRP/Lit"));
		}

        material.name = _assimpMaterial.name;
        // Negative normalized shininess is floored to 0; values above 1 pass through unchanged.
        float _assimpSmoothnessTexture = _assimpMaterial.shininessNormalized;
        if (_assimpSmoothnessTexture < 0f) _assimpSmoothnessTexture = 0f;
        material.SetFloat("_Smoothness", _assimpSmoothnessTexture);

        if (textueTypeSet.hasSpecularMap && textueTypeSet.hasGlossinessMap)
        {
            material.SetFloat("_WorkflowMode", 0f);//specular workflow
            material.EnableKeyword("_SPECULAR_SETUP");

            material.EnableKeyword("_SPECGLOSSMAP");
            material.SetFloat("_Smoothness", 0.2f);
        }
        // Not exclusive with the block above. With the specular, metalness and glossiness flags
        // all set, both blocks run and this one wins, leaving _WorkflowMode 1 and _Smoothness 0.5.
        if (textueTypeSet.hasMetalnessMap && textueTypeSet.hasGlossinessMap)
        {
            material.SetFloat("_WorkflowMode", 1f);//set to metalness workflow. metalness assigned, with smoothness set in ggxMap
            material.SetFloat("_Metallic", _assimpMaterial.reflectivityMetallicNormalized);
            material.SetFloat("_Smoothness", 0.5f);
            material.EnableKeyword("_METALLICSPECGLOSSMAP");//enable for ggx smoothness map
        }
        }
        // Runs after the if/else, so emissive and base colours apply to materials from either
        // path.
        if (textueTypeSet.hasEmissiveMap)
        {
            material.EnableKeyword("_EMISSION");
            material.SetColor("_EmissionColor", new Color(_assimpMaterial.emissive.x, _assimpMaterial.emissive.y, _assimpMaterial.emissive.z));
        }
        material.SetColor("_BaseColor", new Color(_assimpMaterial.diffuse.x, _assimpMaterial.diffuse.y, _assimpMaterial.diffuse.z));
        return material;
    }

    /// <summary>
    /// Creates an HDRP Lit material with specular highlights on, smoothness 1 and _SpecColor taken
    /// from the Assimp specular vector. The result is stored in the material field as well as
    /// returned.
    /// </summary>
    internal Material GetUnityMaterialURPSimpleLit(Assimp.Managed.Material _assimpMaterial)
    {
		material = new Material(Shader.Find("HDRP/Lit"));
        material.name = _assimpMaterial.name;
        material.DisableKeyword("_SPECULARHIGHLIGHTS_OFF");
        material.SetFloat("_SpecularHighlights", 1);
        material.EnableKeyword("_SPECGLOSSMAP");
        material.SetFloat("_Smoothness", 1);
        material.SetColor("_SpecColor", new Color(_assimpMaterial.specular.x, _assimpMaterial.specular.y, _assimpMaterial.specular.z));
        return material;
    }
}
#endregion
