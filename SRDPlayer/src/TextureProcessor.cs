/*
 * Loads queued Assimp textures into Unity textures and binds them to the materials
 * MaterialProcessor created. ProcessBatches drains TextureBatches. For each batch,
 * LoadAssimpTextures decodes every image, packs a specular or metallic map with its gloss map on
 * the GPU, and binds plain maps by shader property name. For glTF files it also merges the mask
 * channels into one packed _MaskMap. Every created texture is recorded in LoadedTextures, which
 * FlushLoadedTextures destroys, and per model in CurrentModelTexture.
 */
using Assimp;
using System.Collections.Generic;
using Assimp.Managed;
using TexPacker;
using Texture = Assimp.Managed.Texture;
using TextureType = Assimp.Managed.TextureType;

public static class TextureProcessor
{
    /// <summary>
    /// Shader property for each flag. Flags accepted by CheckMaskTexture are not bound under their
    /// name here; their textures go into the packed mask instead.
    /// </summary>
    private static readonly Dictionary<MaterialMapFlags, string> flagKeywordMap = new() 
    {
        { MaterialMapFlags.HasAmbient, "_MainTex" },
        { MaterialMapFlags.HasDiffuse, "_BaseColorMap" },
        { MaterialMapFlags.HasOpacity, "_OpacityMap" },
        { MaterialMapFlags.HasNormals, "_NormalMap" },
        { MaterialMapFlags.HasHeight, "_HeightMap" },
        { MaterialMapFlags.HasSpecular, "_SpecGlossMap" },
        { MaterialMapFlags.HasMetalness, "_MetallicGlossMap" },
        { MaterialMapFlags.HasOcclusionAndLightmap, "_OcclusionMap" },
        { MaterialMapFlags.HasEmissive, "_EmissionMap" },
        { MaterialMapFlags.HasDisplacement, "_ParallaxMap" },
        { MaterialMapFlags.HasOcclusion, "_MaskMap" },
        { MaterialMapFlags.HasDiffuseRoughness, "_MaskMap" },
    };

    /// <summary>
    /// Texture type that each flag's image is looked up under; metalness maps are read from
    /// REFLECTION textures.
    /// </summary>
    private static readonly Dictionary<MaterialMapFlags, TextureType> flagTypeMap = new()
    {
        { MaterialMapFlags.HasAmbient, TextureType.AMBIENT },
        { MaterialMapFlags.HasDiffuse, TextureType.DIFFUSE },
        { MaterialMapFlags.HasOpacity, TextureType.OPACITY },
        { MaterialMapFlags.HasNormals, TextureType.NORMALS },
        { MaterialMapFlags.HasHeight, TextureType.HEIGHT },
        { MaterialMapFlags.HasSpecular, TextureType.SPECULAR },
        { MaterialMapFlags.HasMetalness, TextureType.REFLECTION },
        { MaterialMapFlags.HasOcclusionAndLightmap, TextureType.LIGHTMAP },
        { MaterialMapFlags.HasEmissive, TextureType.EMISSIVE },
        { MaterialMapFlags.HasDisplacement, TextureType.DISPLACEMENT },
        { MaterialMapFlags.HasOcclusion, TextureType.AMBIENT_OCCLUSION },
        { MaterialMapFlags.HasDiffuseRoughness, TextureType.DIFFUSE_ROUGHNESS },
    };

    /// <summary>
    /// Filled by MaterialProcessor and emptied by ProcessBatches.
    /// </summary>
    public static HashSet<MaterialTextureBatch> TextureBatches = new HashSet<MaterialTextureBatch>();
    /// <summary>
    /// Every texture created here, including packed results, so FlushLoadedTextures can destroy
    /// them.
    /// </summary>
    private static HashSet<UnityEngine.Texture2D> LoadedTextures = new HashSet<UnityEngine.Texture2D>();
    /// <summary>
    /// Each model's list is created when its first texture is kept.
    /// </summary>
    public static Dictionary<ModelUUID, List<UnityEngine.Texture2D>> CurrentModelTexture = new Dictionary<ModelUUID, List<UnityEngine.Texture2D>>();

    public static void ProcessBatches()
    {
        // LoadAssimpTextures always returns true, so every batch is processed once and the set
        // ends empty.
        TextureBatches.RemoveWhere(x=> LoadAssimpTextures(x));
    }

    public static void FlushLoadedTextures()
    {
        // Each texture is destroyed and, by returning true, removed, which leaves the set empty.
        LoadedTextures.RemoveWhere(x => {
            UnityEngine.Object.Destroy(x);
            return true;
        });
    }

    private static bool LoadAssimpTextures(MaterialTextureBatch batch)
    {
        Dictionary<TextureType, UnityEngine.Texture2D> loadedTexMap = new Dictionary<TextureType, UnityEngine.Texture2D>();
        //create texture
        foreach (Texture tx in batch.textures)
        {
            // Normal and height maps are created linear with mipmaps so they skip sRGB conversion.
            // LoadImage then replaces the 0x0 size with the image's own dimensions.
            UnityEngine.Texture2D texture = tx.type == TextureType.NORMALS || tx.type == TextureType.HEIGHT
                ? new UnityEngine.Texture2D(0, 0, UnityEngine.TextureFormat.DXT5Crunched, true, true)
                : new UnityEngine.Texture2D(0, 0);

            texture.LoadImage(tx.bytes);
            // Only the first texture of each type is kept and tracked; a later texture of the same
            // type is decoded but never bound.
            if (!loadedTexMap.ContainsKey(tx.type))
            {
                loadedTexMap.Add(tx.type, texture);
                LoadedTextures.Add(texture);
                if (CurrentModelTexture.ContainsKey(batch.uuid)) CurrentModelTexture[batch.uuid].Add(texture);
                else
                {
                    List<UnityEngine.Texture2D> texList = new List<UnityEngine.Texture2D>();
                    texList.Add(texture);
                    CurrentModelTexture.Add(batch.uuid, texList);
                }
            }
        }

        // Packs the SHININESS map into the specular map, or into the metalness map when only
        // metal-gloss is set, and replaces that entry. The gloss is inverted whenever metal-gloss
        // is set. Both source textures must have been loaded.
        if (batch.flags.HasSpecAndGloss() || batch.flags.HasMetalAndGloss())
        {
            loadedTexMap[batch.flags.HasSpecAndGloss() ? TextureType.SPECULAR : TextureType.REFLECTION] = PackTextureChannelGPU(
                loadedTexMap[batch.flags.HasSpecAndGloss() ? TextureType.SPECULAR : TextureType.REFLECTION],
                loadedTexMap[TextureType.SHININESS],
                batch.flags.HasMetalAndGloss());
            // The packed texture is already in LoadedTextures; here it is also recorded for the
            // model.
            CurrentModelTexture[batch.uuid].Add(loadedTexMap[batch.flags.HasSpecAndGloss() ? TextureType.SPECULAR : TextureType.REFLECTION]);
        }

        bool maskGenerated = false;
        List<TextureInput> texInputs = new List<TextureInput>();
        foreach (KeyValuePair<MaterialMapFlags, string> kvp in flagKeywordMap)
        {
            // A flag matches only when all of its bits are set.
            if ((batch.flags & kvp.Key) == kvp.Key)
            {
                if (kvp.Key == MaterialMapFlags.HasNormals)
                {
                    batch.material.EnableKeyword("_NORMALMAP_TANGENT_SPACE");
                    batch.material.EnableKeyword("_NORMALMAP");
                }

                // Mask flags are never bound on their own. For .gltf and .glb files their texture
                // becomes a packer input; for other formats it is not bound at all.
                if (CheckMaskTexture(kvp.Key))
                {
                    if(loadedTexMap[flagTypeMap[kvp.Key]] != null && (batch.uuid.Extension == ".gltf" || batch.uuid.Extension == ".glb"))
                    {
                        TextureInput texInput = new TextureInput();
                        texInput.texture = loadedTexMap[flagTypeMap[kvp.Key]];
                        // Remaps glTF's packed channels (occlusion R, roughness G, metalness B) to
                        // the HDRP mask layout. Metalness goes to red, occlusion to green, and
                        // roughness is inverted into smoothness in alpha; the source alpha is
                        // ignored.
                        texInput.SetChannelInput(TextureChannel.Red, new TextureChannelInput() { enabled = true, output = TextureChannel.Green, invert = false });
                        texInput.SetChannelInput(TextureChannel.Green, new TextureChannelInput() { enabled = true, output = TextureChannel.Alpha, invert = true });
                        texInput.SetChannelInput(TextureChannel.Blue, new TextureChannelInput() { enabled = true, output = TextureChannel.Red, invert = false });
                        texInput.SetChannelInput(TextureChannel.Alpha, new TextureChannelInput() { enabled = false, output = TextureChannel.Blue, invert = false });

                        // At most four inputs are kept; any further ones are dropped.
                        if (texInputs.Count < 4)
                        {
                            texInputs.Add(texInput);
                            maskGenerated = true;
                        }
                    }
                }
                else
                {
                    // For unlit models the diffuse map is also bound as the unlit color map, in
                    // addition to its usual property.
                    if(kvp.Key == MaterialMapFlags.HasDiffuse && batch.uuid.IsUnlit)
                    {
                        batch.material.SetTexture("_UnlitColorMap", loadedTexMap[flagTypeMap[kvp.Key]]);
                    }
                    batch.material.SetTexture(kvp.Value, loadedTexMap[flagTypeMap[kvp.Key]]);
                    GlobalModelLoaderEvents.OnTextureCreatedEvent?.Invoke(batch.uuid, loadedTexMap[flagTypeMap[kvp.Key]]);
                }
            }
        }


        // The mask is built only when at least one input was accepted; null entries are skipped.
        if (maskGenerated)
        {
            TexturePacker packer = new TexturePacker();
            packer.Initialize();
            for (int i = 0, icount = texInputs.Count; i < icount; ++i)
            {
                if (texInputs[i] != null)
                {
                    packer.Add(texInputs[i]);
                }
            }

            UnityEngine.Texture2D maskTexture = packer.Create();
            // The packed mask is tracked like every other texture so a flush destroys it.
            LoadedTextures.Add(maskTexture);
            CurrentModelTexture[batch.uuid].Add(maskTexture);
            batch.material.SetTexture("_MaskMap", maskTexture);

            batch.material.EnableKeyword("_MASKMAP");
        }

        return true;
    }

    private static UnityEngine.Texture2D PackTextureChannelGPU(
        UnityEngine.Texture2D rgbTexture,
        UnityEngine.Texture2D greyScaleTexture,
        bool invertGreyScale = false)
    {
        // The ChannelPackCompute shader is loaded from Resources on every call.
        UnityEngine.ComputeShader computeShader = (UnityEngine.ComputeShader)UnityEngine.Resources.Load("ChannelPackCompute");
        
        // The output matches the RGB texture's size, and random write lets the compute kernel
        // write into it.
        UnityEngine.RenderTexture rt = new UnityEngine.RenderTexture(rgbTexture.width, rgbTexture.height, 32);
        rt.enableRandomWrite = true;
        rt.Create();

        int kernelHandle = computeShader.FindKernel("CSMain");

        computeShader.SetTexture(kernelHandle, "specMetalRGBTexture", rgbTexture);
        computeShader.SetTexture(kernelHandle, "glossRoughRGBTexture", greyScaleTexture);
        computeShader.SetTexture(kernelHandle, "outPackedTexture", rt);
        computeShader.SetBool("invertGrayscale", invertGreyScale);
        // Dispatches width/8 by height/8 groups, e.g. 1024x512 dispatches 128x64 groups.
        computeShader.Dispatch(kernelHandle, rt.width / 8, rt.height / 8, 1);

        // ReadPixels copies from the active render target, so the target is switched to rt and
        // restored afterwards.
        UnityEngine.RenderTexture previousActive = UnityEngine.RenderTexture.active;
        UnityEngine.RenderTexture.active = rt;
        // Linear RGBA32 without mipmaps, so packed values are stored as-is.
        UnityEngine.Texture2D resultTexture = new UnityEngine.Texture2D(rt.width, rt.height, UnityEngine.TextureFormat.RGBA32, false, true);
        resultTexture.ReadPixels(new UnityEngine.Rect(0, 0, rt.width, rt.height), 0, 0);
        resultTexture.Apply();
        UnityEngine.RenderTexture.active = previousActive;
        // The temporary render texture is freed; only the read-back copy survives and is tracked
        // for flushing.
        rt.Release();
        UnityEngine.Object.Destroy(rt);
        LoadedTextures.Add(resultTexture);

        return resultTexture;
    }

    /// <summary>
    /// Flags whose texture feeds the packed mask map instead of being bound on its own.
    /// </summary>
    private static bool CheckMaskTexture(MaterialMapFlags flag)
    {
        switch(flag)
        {
            case MaterialMapFlags.HasMetalness:
            case MaterialMapFlags.HasDiffuseRoughness:
            case MaterialMapFlags.HasOcclusion:
            case MaterialMapFlags.HasOcclusionAndLightmap: return true;
            default: return false;
        }
    }
}
