/*
 * Builds one Unity material for each Assimp material of a model and queues its textures for later
 * binding. Process replaces the model's material list in ModelDataRegistry, then runs AddMaterial
 * for each material in order. AddMaterial uses the unlit builder when the model is flagged unlit,
 * and otherwise GetUnityMaterial. GetUnityMaterial derives texture flags, picks a shader setup,
 * then applies emission, alpha, occlusion, normal, parallax and clear-coat settings. Each material
 * is paired with its flags and raw textures in a MaterialTextureBatch added to
 * TextureProcessor.TextureBatches, and textures are only loaded and bound when
 * TextureProcessor.ProcessBatches runs afterwards.
 */
using System.Collections.Generic;
using Assimp.Managed;
using UnityEngine.Rendering;
using UnityEngine;
using Material = UnityEngine.Material;
using Texture = Assimp.Managed.Texture;

public static class MaterialProcessor
{
    public static void Process(ModelUUID uuid, Assimp.Model model)
    {
        // Replacing rather than appending gives a reprocessed uuid a fresh list, and list
        // positions follow the order of model.materials.
        ModelDataRegistry.modelMaterialMap[uuid] = new List<Material>();

        foreach(Assimp.Managed.Material m in model.materials)
        {
            AddMaterial(uuid, m);
        }
    }

    private static void AddMaterial(ModelUUID uuid, Assimp.Managed.Material aiMaterial)
    {
        // Assigned by whichever builder runs inside the initializer below. Object initializers
        // evaluate in written order, so material must stay before flags or flags would be read
        // while unassigned.
        MaterialMapFlags flags;

        MaterialTextureBatch batch = TextureProcessor.TextureBatches.AddAndGet(new MaterialTextureBatch
        {
            uuid = uuid,
            material = ModelDataRegistry.modelMaterialMap[uuid].AddAndGet(uuid.IsUnlit ? GetURPUnlit(aiMaterial, out flags) : GetUnityMaterial(aiMaterial, uuid.Extension, out flags)),
            flags = flags,
            textures = aiMaterial.textures
        });

        // Fires after the batch is queued but before any texture is bound, so listeners see the
        // material without its maps.
        GlobalModelLoaderEvents.OnMaterialCreatedEvent?.Invoke(uuid, batch.material, aiMaterial);
    }

    private static Material GetUnityMaterial(Assimp.Managed.Material aiMaterial,string extension, out MaterialMapFlags flags)
    {
        // Flags come only from which texture types the material carries, not from its scalar
        // factors.
        flags = aiMaterial.GetFlags();
        Material material;


        // Takes the specular path only when masking with the combined specular-gloss mask leaves
        // exactly the HasSpecular bit. Any other bit of that mask also being set sends the
        // material to GetURPLit instead.
        if ((flags & MaterialMapFlags.HasSpecularAndGlossinessMap) == MaterialMapFlags.HasSpecular)
        {
            material = GetURPSimpleLit(aiMaterial);
        }
        else
        {
            material = GetURPLit(aiMaterial, flags, extension);
        }

        // The emissive color is applied only when an emissive texture exists; without one,
        // aiMaterial.emissive is ignored.
        if ((flags & MaterialMapFlags.HasEmissive) == MaterialMapFlags.HasEmissive)
        {
            material.EnableKeyword("_EMISSION");
            material.SetColor("_EmissionColor", aiMaterial.emissive.ToColor());
        }

        // A non-empty glTF alpha mode selects the glTF branch; otherwise opacity and
        // transparencyFactor decide transparency.
        if (!string.IsNullOrEmpty(aiMaterial.gltfAlphaMode))
        {
            if (aiMaterial.gltfAlphaMode.Equals("OPAQUE"))
            {
                // 基本色設定
                material.SetColor("_BaseColor", aiMaterial.diffuse.ToColor());

                // Even in OPAQUE mode, a positive transmission factor switches the surface to
                // transparent with blend mode 0.
                if (aiMaterial.transmissionFactor > 0.0f)
                {
                    Color transparentCol = aiMaterial.diffuse.ToColor();

                    material.EnableKeyword("_SURFACE_TYPE_TRANSPARENT");
                    material.EnableKeyword("_ALPHATEST_ON");
                    material.EnableKeyword("_ALPHAPREMULTIPLY_ON");
                    material.SetFloat("_SurfaceType", 1.0f);
                    material.SetFloat("_BlendMode", 0.0f);
                    
                    // A negative opacity skips the alpha override and keeps the plain diffuse base
                    // color set above.
                    if (aiMaterial.opacity >= 0.0f)
                    {
                        float opacity = aiMaterial.opacity;
                        // Volume thickness in [1e-7, 1) replaces opacity with 1 minus thickness,
                        // e.g. thickness 0.25 gives alpha 0.75. A thickness of 0 or of 1 and above
                        // keeps aiMaterial.opacity.
                        if (aiMaterial.volumeThicknessFactor < 1.0f && aiMaterial.volumeThicknessFactor >= 0.0000001f) {
                            opacity = 1.0f - aiMaterial.volumeThicknessFactor;
                        }
                        material.SetColor("_BaseColor", new Color(transparentCol.r, transparentCol.g, transparentCol.b, opacity));
                    }
                }

            }
            else
            {
                if (aiMaterial.gltfAlphaMode.Equals("MASK"))
                {
                    // The cutoff is written under both property names so whichever one the shader
                    // reads gets it; a negative cutoff leaves the shader default.
                    material.SetFloat("_AlphaCutoffEnable", 1.0f);

                    if (aiMaterial.gltfAlphaCutoff >= 0.0f)
                    {
                        //adjust alphacutoff
                        material.SetFloat("_AlphaCutoff", aiMaterial.gltfAlphaCutoff);
                        material.SetFloat("_Cutoff", aiMaterial.gltfAlphaCutoff);
                    }

                    material.EnableKeyword("_SURFACE_TYPE_TRANSPARENT");
                    material.EnableKeyword("_ALPHATEST_ON");
                    material.EnableKeyword("_ALPHAPREMULTIPLY_ON");
                    material.SetFloat("_SurfaceType", 1.0f);
                    material.SetFloat("_BlendMode", 0.0f);
                }
                else
                {
                    // Any mode other than OPAQUE or MASK, such as BLEND, gets classic alpha
                    // blending: source alpha over one minus source alpha, with depth writes off.
                    material.SetFloat("_SrcBlend", (float)UnityEngine.Rendering.BlendMode.SrcAlpha);
                    material.SetFloat("_DstBlend", (float)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);

                    material.SetOverrideTag("RenderType", "Transparent");
                    material.EnableKeyword("_SURFACE_TYPE_TRANSPARENT");
                    material.EnableKeyword("_DISABLE_DECALS");
                    material.EnableKeyword("_DISABLE_SSR_TRANSPARENT");
                    material.EnableKeyword("_ALPHABLEND_ON");
                    material.DisableKeyword("_ALPHATEST_ON");

                    material.SetFloat("_SurfaceType", 1.0f);
                    material.SetInt("_ZWrite", 0);

                    // Queue 3000 is Unity's Transparent queue; a _QueueOffset of 2 gives 3002.
                    material.renderQueue = 3000;
                    material.renderQueue += material.HasProperty("_QueueOffset") ? (int)material.GetFloat("_QueueOffset") : 0;
                }

                // glTF 2.0　opacity反映
                if (aiMaterial.opacity < 1.0f && aiMaterial.opacity >= 0.0000001f) {
                    // For MASK and blend modes alike, an opacity in [1e-7, 1) becomes the base
                    // color alpha, e.g. 0.4 gives alpha 0.4.
                    Color transparentCol = aiMaterial.diffuse.ToColor();
                    material.SetColor("_BaseColor", new Color(transparentCol.r, transparentCol.g, transparentCol.b, aiMaterial.opacity));
                }
                else
                {
                    // An opacity of 1 or more, below 1e-7, or negative keeps the diffuse color
                    // unchanged, so a near-zero opacity does not make the material invisible.
                    material.SetColor("_BaseColor", aiMaterial.diffuse.ToColor());
                }
            }
        }
        else
        {
            // Without a glTF alpha mode, an opacity in [0, 1) takes precedence. An opacity of 1 or
            // more, or a negative one, falls through to transparencyFactor, e.g. opacity 1 with
            // transparencyFactor 0.5 gives alpha 0.5.
            if (aiMaterial.opacity >= 0.0f && aiMaterial.opacity < 1.0f)
            {
                // An opacity below 1e-7 counts as unset rather than fully transparent and takes
                // the opaque path below.
                if(aiMaterial.opacity >= 0.0000001f)
                {
                    // opacityが設定されている場合
                    Color transparentCol = aiMaterial.diffuse.ToColor();
                    material.SetColor("_BaseColor", new Color(transparentCol.r, transparentCol.g, transparentCol.b, aiMaterial.opacity));
                    material.EnableKeyword("_SURFACE_TYPE_TRANSPARENT");
                    material.EnableKeyword("_ALPHATEST_ON");
                    material.EnableKeyword("_ALPHAPREMULTIPLY_ON");
                    material.SetFloat("_SurfaceType", 1.0f);
                    material.SetFloat("_BlendMode", 0.0f);
                }
                else
                {
                    // opacityが計算上ゼロとなる場合
                    material.SetColor("_BaseColor", aiMaterial.diffuse.ToColor());
                }
            }
            else if (aiMaterial.transparencyFactor >= 0.0f && aiMaterial.transparencyFactor <= 1.0f)
            {
                // As with opacity, a transparency factor below 1e-7 keeps the material opaque.
                if(aiMaterial.transparencyFactor >= 0.0000001f)
                {
                    //transparencyが設定されている場合
                    Color transparentCol = aiMaterial.diffuse.ToColor();
                    material.SetColor("_BaseColor", new Color(transparentCol.r, transparentCol.g, transparentCol.b, aiMaterial.transparencyFactor));
                    material.EnableKeyword("_SURFACE_TYPE_TRANSPARENT");
                    material.EnableKeyword("_ALPHATEST_ON");
                    material.EnableKeyword("_ALPHAPREMULTIPLY_ON");
                    material.SetFloat("_SurfaceType", 1.0f);
                    material.SetFloat("_BlendMode", 0.0f);
                }
                else
                {
                    // transparencyが計算上ゼロとなる場合
                    material.SetColor("_BaseColor", aiMaterial.diffuse.ToColor());
                }
            }
            else
            {
                // With neither value in range, the material keeps the plain diffuse color.
                material.SetColor("_BaseColor", aiMaterial.diffuse.ToColor());
            }
        }

        if ((flags & MaterialMapFlags.HasOcclusionAndLightmap) == MaterialMapFlags.HasOcclusionAndLightmap)
        {
            material.SetFloat("_EnableOcclusion", 1.0f);
        }

        if ((flags & MaterialMapFlags.HasNormals) == MaterialMapFlags.HasNormals)
        {
            material.SetFloat("_EnableNormal", 1.0f);
            material.EnableKeyword("_NORMALMAP");
        }

        if ((flags & MaterialMapFlags.HasDisplacement) == MaterialMapFlags.HasDisplacement)
        {
            material.SetFloat("_EnableParallax", 1.0f);
            material.EnableKeyword("_PARALLAXMAP");
        }

        // Clear coat depends only on the factor, not on any texture flag; the factor becomes the
        // coat mask strength.
        if(aiMaterial.clearcoatFactor > 0.0f)
        {
            material.SetFloat("_CoatMask", aiMaterial.clearcoatFactor);
            material.EnableKeyword("_MATERIAL_FEATURE_CLEAR_COAT");
        }

        return material;
    }

    /// <summary>
    /// Sets one bit per texture at the position given by the texture type's numeric value, e.g.
    /// type value 3 sets bit 8. Duplicate types set the same bit, and an empty texture list gives
    /// no flags. The MaterialMapFlags tests elsewhere depend on its bits lining up with TextureType
    /// this way.
    /// </summary>
    private static MaterialMapFlags GetFlags(this Assimp.Managed.Material aiMaterial)
    {
        var flags = (MaterialMapFlags)0;

        foreach (Texture tx in aiMaterial.textures)
        {
            flags |= (MaterialMapFlags)(1 << (int)tx.type);
        }
        return flags;
    }

    /// <summary>
    /// Specular setup: highlights on and the material's specular color written as _SpecColor, on
    /// the HDRP/Lit shader.
    /// </summary>
    private static Material GetURPSimpleLit(Assimp.Managed.Material aiMaterial)
    {
        Material material = new Material(Shader.Find("HDRP/Lit"))
        {
            name = aiMaterial.name
        };
        material.DisableKeyword("_SPECULARHIGHLIGHTS_OFF");
        material.SetFloat("_SpecularHighlights", 1f);
        material.EnableKeyword("_SPECGLOSSMAP");
        material.SetColor("_SpecColor", aiMaterial.specular.ToColor());
        return material;
    }

    private static Material GetURPLit(Assimp.Managed.Material aiMaterial, MaterialMapFlags flags, string extension)
    {
        string shaderType = "HDRP/Lit";
        // .ply files are drawn with HDRP/Unlit instead of HDRP/Lit.
        if(extension == ".ply")
        {
            shaderType = "HDRP/Unlit";
        }

        Material material = new Material(Shader.Find(shaderType))
        {
            name = aiMaterial.name
        };
        // Starts from the normalized shininess, clamped so a negative value becomes 0; either
        // branch below may overwrite it.
        material.SetFloat("_Smoothness", Mathf.Max(aiMaterial.shininessNormalized, 0.0f));
        // When a gloss map accompanies a specular or metalness map, TextureProcessor packs them
        // into one texture. Workflow mode is 0 with a specular-gloss map and 1 with only
        // metalness-gloss, and smoothness becomes a fixed 0.2 or 0.5.
        if (flags.HasSpecAndGloss() || flags.HasMetalAndGloss())
        {
            material.SetFloat("_WorkflowMode", (!flags.HasSpecAndGloss()) ? 1 : 0);
            material.EnableKeyword("_METALLICSPECGLOSSMAP");
            material.EnableKeyword((!flags.HasSpecAndGloss()) ? "" : "_SPECULAR_SETUP");
            material.EnableKeyword((!flags.HasSpecAndGloss()) ? "_METALLICGLOSSMAP" : "_SPECGLOSSMAP");
            material.SetFloat((!flags.HasMetalAndGloss()) ? "" : "_Metallic", aiMaterial.reflectivityMetallicNormalized);
            material.SetFloat("_Smoothness", flags.HasSpecAndGloss() ? 0.2f : 0.5f);
        }
        else
        {
            // Otherwise the roughness and metallic factors are used directly: smoothness is 1
            // minus roughness, e.g. roughness 0.3 gives 0.7. Negative factors leave the earlier
            // values.
            if (aiMaterial.roughnessFactor >= 0.0f)
                MaterialSetFloat(material, "_Smoothness", 1.0f - aiMaterial.roughnessFactor);

            if (aiMaterial.metallicFactor >= 0.0f)
                MaterialSetFloat(material, "_Metallic", aiMaterial.metallicFactor);
        }
        // Displacement mode 1 is set on every material built here, whatever its displacement flag.
        material.SetInt("_DisplacementMode", 1);

        return material;
    }

    private static Material GetURPUnlit(Assimp.Managed.Material aiMaterial, out MaterialMapFlags flags)
    {
        flags = GetFlags(aiMaterial);

        Material material = new Material(Shader.Find("HDRP/Unlit"))
        {
            name = aiMaterial.name
        };

        // The diffuse color is used only when a diffuse texture is present; otherwise the color is
        // a fixed grey of 0.32 per channel.
        if ((flags & MaterialMapFlags.HasDiffuse) == MaterialMapFlags.HasDiffuse)
        {
            material.SetColor("_UnlitColor", aiMaterial.diffuse.ToColor());
        }
        else
        {
            material.SetColor("_UnlitColor", new Color(0.32f, 0.32f, 0.32f));
        }

        return material;
    }

    /// <summary>
    /// Writes only properties the shader declares; a missing key is skipped without error.
    /// </summary>
    private static void MaterialSetFloat(Material material, string key, float num)
    {
        if (material.HasProperty(key))
            material.SetFloat(key, num);
    }
}
