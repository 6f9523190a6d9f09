/*
 * Declares the data shapes for passing imported scene data between .NET and a native import
 * library: bit-flag post-processing options, texture kinds and plain structs. The Assimp.Unmanaged
 * structs mirror native memory, keeping counts beside IntPtr fields that point at native arrays.
 * The Assimp.Managed structs hold the same kind of data as .NET arrays and values, as MeshBone
 * shows in both forms. Only type declarations appear, so nothing here converts between the two
 * forms.
 */
using System;
using System.Runtime.InteropServices;
using Assimp.Unmanaged;

namespace Assimp.Managed{
/// <summary>
/// Each step is a distinct single-bit value, so several are combined with bitwise OR into one mask.
/// The uint base is needed because the last value, 2147483648, is 2^31 and would not fit in int.
/// </summary>
public enum aiPostProcessSteps : uint {
        aiProcess_CalcTangentSpace=1,
        aiProcess_JoinIdenticalVertices=2,
        aiProcess_MakeLeftHanded=4,
        aiProcess_Triangulate=8,
        aiProcess_RemoveComponent=16,
        aiProcess_GenNormals=32,
        aiProcess_GenSmoothNormals=64,
        aiProcess_SplitLargeMeshes=128,
        aiProcess_PreTransformVertices=256,
        aiProcess_LimitBoneWeights=512,
        aiProcess_ValidateDataStructure=1024,
        aiProcess_ImproveCacheLocality=2048,
        aiProcess_RemoveRedundantMaterials=4096,
        aiProcess_FixInfacingNormals=8192,
        aiProcess_SortByPType=32768,
        aiProcess_FindDegenerates=65536,
        aiProcess_FindInvalidData=131072,
        aiProcess_GenUVCoords=262144,
        aiProcess_TransformUVCoords=524288,
        aiProcess_FindInstances=1048576,
        aiProcess_OptimizeMeshes=2097152,
        aiProcess_OptimizeGraph=4194304,
        aiProcess_FlipUVs=8388608,
        aiProcess_FlipWindingOrder=16777216,
        aiProcess_SplitByBoneCount=33554432,
        aiProcess_Debone=67108864,
        aiProcess_GlobalScale=134217728,
        aiProcess_EmbedTextures=268435456,
        aiProcess_ForceGenNormals=536870912,
        aiProcess_DropNormals=1073741824,
        aiProcess_GenBoundingBoxes=2147483648
}
/// <summary>
/// Members take implicit values counting up from 0, so DIFFUSE is 0, LIGHTMAP is 9 and
/// AMBIENT_OCCLUSION is 15. Inserting or reordering members shifts the number of every later
/// member.
/// </summary>
public enum TextureType : uint
{
    DIFFUSE,
    SPECULAR,
    AMBIENT,
    EMISSIVE, 
    HEIGHT,
    NORMALS, 
    SHININESS, 
    OPACITY,
    DISPLACEMENT, 
    LIGHTMAP, 
	REFLECTION,
	BASE_COLOR,
	EMISSION_COLOR,
	METALNESS,
	DIFFUSE_ROUGHNESS,
	AMBIENT_OCCLUSION
}
/// <summary>
/// Pairs a texture's raw bytes with its name and kind; Serializable lets formatter-based
/// serialization write the whole struct.
/// </summary>
[Serializable]
public struct Texture
{
    public string name;
    public TextureType type;
    public byte[] bytes;
}
/// <summary>
/// Managed counterpart of the unmanaged MeshBone: weights are held as an array and the offset
/// matrix by value, in place of pointers, with mNumWeights kept alongside.
/// </summary>
public struct MeshBone{
    public string mName;
    public uint mNumWeights;
    public VertexWeight[] mWeights;
    public Matrix mOffsetMatrix;
}
public struct Vector3{
        public float x;
        public float y;
        public float z;
}
public struct Vector2{
	public float x;
	public float y;
}
public struct Vector4{
	public float x;
	public float y;
	public float z;
	public float w;
}
/// <summary>
/// Per-vertex record whose boneIds and boneWeights each carry four float slots, so a vertex holds
/// at most four bone entries.
/// </summary>
public struct Vertex{
	public Vector3 Position;
	public Vector3 Normal;
	public Vector2 TextureCoordinate;
	public Vector4 color;
	public Vector4 boneIds;
	public Vector4 boneWeights;	
} 
};
namespace Assimp.Unmanaged{
    /// <summary>
    /// C# structs default to sequential layout, so field order defines the native layout. children
    /// and meshIndices point at native arrays of numChildren and numMeshIndices entries.
    /// </summary>
    public struct Node
    {
        [MarshalAs(UnmanagedType.LPStr)] public string name;
        public uint numChildren;
        public IntPtr children;
        public uint numMeshIndices;
        public IntPtr meshIndices;
        public IntPtr localTransform;
        /// <summary>
        /// A bool without MarshalAs marshals as a 4-byte Win32 BOOL by default, so the native side
        /// must use a matching width.
        /// </summary>
        public bool isBone;
        public string relativePath;
    } 
    /// <summary>
    /// Every field must keep the order and type of the native struct, since one added or moved
    /// field shifts the offsets of all fields after it. textures points at texCount entries.
    /// </summary>
    public struct Material
    {
        [MarshalAs(UnmanagedType.LPStr)] public string name;
        public uint twosided;
        public int shadingModel;
        public int enableWireFrame;
        public int blendFunc;
        public Assimp.Managed.Vector3 ambient;
        public Assimp.Managed.Vector3 diffuse;
        public Assimp.Managed.Vector3 specular;
        public Assimp.Managed.Vector3 emissiveColor;
        public Assimp.Managed.Vector3 transparentColor;
        public Assimp.Managed.Vector3 reflectiveColor;
        public Assimp.Managed.Vector3 baseColor;
        public Assimp.Managed.Vector3 volumeAttenuationColor;
        
        public float opacity; 
        public float shininessNormalized;
        public float reflectivityMetallicNormalized; 
        public float transparencyFactor;
        public float shininess;
        public float shinpercent;
        public float refracti;
            
        [MarshalAs(UnmanagedType.LPStr)] public string globalBackgroundImage;

        public float useColorMap;
        public float useMetallicMap;
        public float metallicFactor;
        public float useRoughnessMap;
		public float roughnessFactor;
		public float anisotropyFactor;
        public float specularFactor;
        public float glossinessFactor;
        public Assimp.Managed.Vector3 sheenColorFactor;
        public float sheenRoughnessFactor;
        public float clearcoatFactor;
        public float clearcoatRoughnessFactor;
        public float transmissionFactor;
        public float volumeThicknessFactor;
        public float volumeAttenuationDistance;

        public float useEmissiveMap;
        public float emissiveIntensity;
        public float useAoMap;
        
        [MarshalAs(UnmanagedType.LPStr)]public string textureBase;
        public uint uvwSrcBase;
        public int texOpBase;
        public int texBlend;
        public int mappingModeUBase;
        public int mappingModeVBase;
        
        [MarshalAs(UnmanagedType.LPStr)]public string gltfAlphaMode;
        public float gltfAlphaCutoff;
        public uint texCount;
        public IntPtr textures;
    }
    /// <summary>
    /// One bone influence: the index of a vertex and the weight the bone applies to it.
    /// </summary>
    public struct VertexWeight
	{
		public uint mVertexId;
		public float mWeight;
	}
    /// <summary>
    /// mWeights points at mNumWeights VertexWeight entries, and mOffsetMatrix points at the offset
    /// matrix; both are in native memory.
    /// </summary>
    public struct MeshBone{
        public string mName;
        public uint mNumWeights;
        public IntPtr mWeights;
        public IntPtr mOffsetMatrix;
}
}
