using UnityEngine;

/// <summary>
/// A material waiting for its textures: TextureProcessor.ProcessBatches decodes the textures and
/// binds them to the material by the flags.
/// </summary>
public class MaterialTextureBatch
{
    public ModelUUID uuid;
    public Material material;
    public MaterialMapFlags flags;
    public Assimp.Managed.Texture[] textures;
}
