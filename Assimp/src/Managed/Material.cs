using System;

namespace Assimp.Managed
{
    /// <summary>
    /// Managed copy of a native material. Fields that GetManagedMaterial passes through Clamp
    /// always lie in the range 0 to 1.
    /// </summary>
    public struct Material
    {
        /// <summary>
        /// Name of the Material loaded from Assimp model
        /// </summary>
        public string name;

        /// <summary>
        /// Flag that determines whether surfaces are two-sided
        /// </summary>
        public uint twosided;

        /// <summary>
        /// Special material flag for uncommon materials
        /// </summary>
        public int shadingModel;

        /// <summary>
        /// Flag that enables all the surfaces to show their edges only instead of surface
        /// </summary>
        public int enableWireFrame;

        /// <summary>
        /// Material transparency mode
        /// </summary>
        public int blendFunc;

        /// <summary>
        /// Ambient color of material
        /// </summary>
        public Vector3 ambient;

        /// <summary>
        /// Main color of material, controls opacity
        /// </summary>
        public Vector3 diffuse;

        /// <summary>
        /// Tells how shiny the material is when lit by light
        /// </summary>
        public Vector3 specular;

        /// <summary>
        /// Color the surfaces glows with
        /// </summary>
        public Vector3 emissive;

        /// <summary>
        /// Controls transparency in blend function
        /// </summary>
        public Vector3 transparentColor;

        /// <summary>
        /// Controls reflections on surfaces
        /// </summary>
        public Vector3 reflectiveColor;

        /// <summary>
        /// PBR base color of material
        /// </summary>
        public Vector3 baseColor;

        /// <summary>
        /// transparentColor, reflectiveColor, baseColor and volumeAttenuationColor are not set by
        /// GetManagedMaterial, so they stay zero.
        /// </summary>
        public Vector3 volumeAttenuationColor;

        public float opacity;

        public float shininessNormalized;

        public float reflectivityMetallicNormalized;

        public float transparencyFactor;

        public float shininess;

        public float shinpercent;

        public float refracti;

        public string globalBackgroundImage;

        /// <summary>
        /// Map flags are copied as floats exactly as the native side supplies them.
        /// </summary>
        public float useColorMap;

        public float useMetallicMap;

        public float metallicFactor;

        public float useRoughnessMap;

        public float roughnessFactor;

        public float anisotropyFactor;

        public float specularFactor;

        public float glossinessFactor;

        public Vector3 sheenColorFactor;

        public float sheenRoughnessFactor;

        public float clearcoatFactor;

        public float clearcoatRoughnessFactor;

        public float transmissionFactor;

        public float volumeThicknessFactor;

        public float volumeAttenuationDistance;

        public float useEmissiveMap;

        public float emissiveIntensity;

        public float useAoMap;

        public string textureBase;

        public uint uvwSrcBase;

        public int texOpBase;

        public int texBlend;

        public int mappingModeUBase;

        public int mappingModeVBase;

        public string gltfAlphaMode;

        public float gltfAlphaCutoff;

        /// <summary>
        /// Array of textures carried by the material
        /// </summary>
        public Texture[] textures;
    };

}
