// NativePlugin: the native side of the Assimp wrapper (Model.cs, Animations.cs, Animation.cs).
// Loads a model file with Assimp and hands it over in the layouts of the C# structs in
// Assimp/src/Managed and Unmanaged. All memory handed over belongs to the plugin and lives
// until the matching Clean call or the next load on the same thread. State is kept per thread,
// so a model and its animations (or several models) can load on separate threads at once.
// Animation key times and durations are handed over in ticks, with the ticks per second beside them.
#include <assimp/DefaultLogger.hpp>
#include <assimp/GltfMaterial.h>
#include <assimp/Importer.hpp>
#include <assimp/ProgressHandler.hpp>
#include <assimp/material.h>
#include <assimp/postprocess.h>
#include <assimp/scene.h>

#include <cstdint>
#include <cstdlib>
#include <cstring>
#include <fstream>
#include <iterator>
#include <mutex>
#include <set>
#include <string>
#include <vector>

#define EXPORT extern "C" __attribute__((visibility("default")))

typedef void (*ProgressCallback)(float);

enum ReturnCode
{
    RETURN_FAILURE = 0,
    RETURN_SUCCESS = 1,
    RETURN_ERROR = -1
};

struct Vec2 { float x, y; };
struct Vec3 { float x, y, z; };
struct Vec4 { float x, y, z, w; };

struct Vertex
{
    Vec3 position;
    Vec3 normal;
    Vec2 uv;
    Vec4 color;
    Vec4 boneIds;
    Vec4 boneWeights;
};

struct Node
{
    char* name;
    uint32_t numChildren;
    Node* children;
    uint32_t numMeshIndices;
    uint32_t* meshIndices;
    float* localTransform;
    int32_t isBone;
    char* relativePath;
};

struct Texture
{
    char* name;
    char* type;
    char* path;
    uint32_t sizeInBytes;
    unsigned char* pixels;
};

struct Material
{
    char* name;
    uint32_t twosided;
    int32_t shadingModel;
    int32_t enableWireFrame;
    int32_t blendFunc;
    Vec3 ambient, diffuse, specular, emissiveColor, transparentColor, reflectiveColor, baseColor,
        volumeAttenuationColor;
    float opacity, shininessNormalized, reflectivityMetallicNormalized, transparencyFactor, shininess,
        shinpercent, refracti;
    char* globalBackgroundImage;
    float useColorMap, useMetallicMap, metallicFactor, useRoughnessMap, roughnessFactor,
        anisotropyFactor, specularFactor, glossinessFactor;
    Vec3 sheenColorFactor;
    float sheenRoughnessFactor, clearcoatFactor, clearcoatRoughnessFactor, transmissionFactor,
        volumeThicknessFactor, volumeAttenuationDistance;
    float useEmissiveMap, emissiveIntensity, useAoMap;
    char* textureBase;
    uint32_t uvwSrcBase;
    int32_t texOpBase, texBlend, mappingModeUBase, mappingModeVBase;
    char* gltfAlphaMode;
    float gltfAlphaCutoff;
    uint32_t texCount;
    Texture* textures;
};

struct VertexWeight { uint32_t vertexId; float weight; };

struct MeshBone
{
    char* name;
    uint32_t numWeights;
    VertexWeight* weights;
    float* offsetMatrix;
};

struct Mesh
{
    char* name;
    uint32_t numVertices;
    Vertex* vertices;
    uint32_t numIndices;
    uint32_t* indices;
    uint32_t numMeshBones;
    MeshBone* meshBones;
    uint32_t materialIndex;
};

struct VectorKey { float time; Vec3 value; };
struct QuatKey { float time; float matrix[16]; };

struct Channel
{
    char* nodeName;
    uint32_t numPositionKeys;
    VectorKey* positionKeys;
    uint32_t numRotationKeys;
    QuatKey* rotationKeys;
    uint32_t numScalingKeys;
    VectorKey* scalingKeys;
};

struct Animation
{
    char* name;
    float duration;
    float ticksPerSecond;
    uint32_t numChannels;
    Channel* channels;
};

static_assert(sizeof(Vertex) == 80, "Vertex layout");
static_assert(sizeof(Node) == 64, "Node layout");
static_assert(sizeof(Texture) == 40, "Texture layout");
static_assert(sizeof(Material) == 296, "Material layout");
static_assert(sizeof(MeshBone) == 32, "MeshBone layout");
static_assert(sizeof(Mesh) == 64, "Mesh layout");
static_assert(sizeof(VectorKey) == 16 && sizeof(QuatKey) == 68, "key layout");
static_assert(sizeof(Channel) == 56 && sizeof(Animation) == 32, "animation layout");

// Every block handed over is allocated here and freed together.
struct Arena
{
    std::vector<void*> blocks;

    ~Arena() { Free(); }

    void Free()
    {
        for (void* block : blocks)
            std::free(block);
        blocks.clear();
    }

    template <typename T> T* Array(size_t count)
    {
        void* block = std::calloc(count ? count : 1, sizeof(T));
        if (!block)
            throw std::bad_alloc();
        blocks.push_back(block);
        return static_cast<T*>(block);
    }

    char* String(const std::string& text)
    {
        char* copy = Array<char>(text.size() + 1);
        std::memcpy(copy, text.c_str(), text.size());
        return copy;
    }

    float* Matrix(const aiMatrix4x4& m)
    {
        float* copy = Array<float>(16);
        const ai_real* src = m[0];
        for (int i = 0; i < 16; i++)
            copy[i] = static_cast<float>(src[i]);
        return copy;
    }
};

struct ModelState
{
    Arena arena;
    Node* root = nullptr;
    Material* materials = nullptr;
    uint32_t materialCount = 0;
    Mesh* meshes = nullptr;
    uint32_t meshCount = 0;
    uint32_t vertexCount = 0;
    uint32_t indexCount = 0;
    int32_t hasEmbeddedTextures = 0;
    int32_t hasAnimations = 0;

    void Clear()
    {
        arena.Free();
        root = nullptr;
        materials = nullptr;
        meshes = nullptr;
        materialCount = meshCount = vertexCount = indexCount = 0;
        hasEmbeddedTextures = hasAnimations = 0;
    }
};

struct AnimationState
{
    Arena arena;
    Animation* animations = nullptr;
    uint32_t count = 0;

    void Clear()
    {
        arena.Free();
        animations = nullptr;
        count = 0;
    }
};

static thread_local ModelState modelState;
static thread_local AnimationState animationState;

static const aiTextureType textureTypes[] = {
    aiTextureType_DIFFUSE, aiTextureType_SPECULAR, aiTextureType_AMBIENT, aiTextureType_EMISSIVE,
    aiTextureType_HEIGHT, aiTextureType_NORMALS, aiTextureType_SHININESS, aiTextureType_OPACITY,
    aiTextureType_DISPLACEMENT, aiTextureType_LIGHTMAP, aiTextureType_REFLECTION, aiTextureType_BASE_COLOR,
    aiTextureType_EMISSION_COLOR, aiTextureType_METALNESS, aiTextureType_DIFFUSE_ROUGHNESS,
    aiTextureType_AMBIENT_OCCLUSION};

// Same order as Model.cs's unmanagedTextureTypes list.
static const char* textureTypeNames[] = {
    "texture_diffuse", "texture_specular", "texture_ambient", "texture_emissive", "texture_height",
    "texture_normal", "texture_shininess", "texture_opacity", "texture_displacement", "texture_lightmap",
    "texture_reflection", "texture_base_color", "texture_emission_color", "texture_metalness",
    "texture_diffuse_roughness", "texture_ambient_occlusion"};

class CallbackProgress : public Assimp::ProgressHandler
{
public:
    explicit CallbackProgress(ProgressCallback callback) : callback(callback) {}

    // Assimp reports 0 to 1 (reading, then post-processing); the wrapper expects 0 to 2.
    bool Update(float percentage) override
    {
        if (callback && percentage >= 0.0f)
            callback(percentage * 2.0f);
        return true;
    }

private:
    ProgressCallback callback;
};

// Runs the import with the caller's progress callback and releases the handler before the
// importer goes away (the importer must not delete a handler it does not own).
struct Import
{
    Assimp::Importer importer;
    CallbackProgress progress;
    const aiScene* scene = nullptr;

    Import(const std::string& path, ProgressCallback callback, int32_t preservePivots, uint32_t flags)
        : progress(callback)
    {
        if (callback)
            callback(0.0f);
        importer.SetProgressHandler(&progress);
        importer.SetPropertyBool(AI_CONFIG_IMPORT_FBX_PRESERVE_PIVOTS, preservePivots != 0);
        scene = importer.ReadFile(path, flags);
        if (!scene || !scene->mRootNode)
        {
            Assimp::DefaultLogger::get()->error("NativePlugin: cannot load ", path, ": ",
                                                importer.GetErrorString());
            scene = nullptr;
        }
    }

    ~Import() { importer.SetProgressHandler(nullptr); }
};

// A BSTR on Unix: UTF-16 code units with their byte length in the 4 bytes before the pointer.
static std::string FromBstr(const char16_t* bstr)
{
    std::string out;
    if (!bstr)
        return out;
    uint32_t length = reinterpret_cast<const uint32_t*>(bstr)[-1] / 2;
    for (uint32_t i = 0; i < length; i++)
    {
        uint32_t c = bstr[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < length && bstr[i + 1] >= 0xDC00 && bstr[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (bstr[++i] - 0xDC00);
        if (c < 0x80)
            out += static_cast<char>(c);
        else if (c < 0x800)
        {
            out += static_cast<char>(0xC0 | (c >> 6));
            out += static_cast<char>(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            out += static_cast<char>(0xE0 | (c >> 12));
            out += static_cast<char>(0x80 | ((c >> 6) & 0x3F));
            out += static_cast<char>(0x80 | (c & 0x3F));
        }
        else
        {
            out += static_cast<char>(0xF0 | (c >> 18));
            out += static_cast<char>(0x80 | ((c >> 12) & 0x3F));
            out += static_cast<char>(0x80 | ((c >> 6) & 0x3F));
            out += static_cast<char>(0x80 | (c & 0x3F));
        }
    }
    return out;
}

static std::string Folder(const std::string& path)
{
    size_t slash = path.find_last_of("/\\");
    return slash == std::string::npos ? std::string() : path.substr(0, slash + 1);
}

static bool ReadFileBytes(const std::string& path, std::vector<unsigned char>& bytes)
{
    std::ifstream file(path, std::ios::binary);
    if (!file)
        return false;
    bytes.assign(std::istreambuf_iterator<char>(file), std::istreambuf_iterator<char>());
    return true;
}

static Node BuildNode(Arena& arena, const aiNode* source, const std::string& relativePath,
                      const std::set<std::string>& boneNames)
{
    Node node{};
    node.name = arena.String(source->mName.C_Str());
    node.relativePath = arena.String(relativePath);
    node.localTransform = arena.Matrix(source->mTransformation);
    node.isBone = boneNames.count(source->mName.C_Str()) ? 1 : 0;
    node.numMeshIndices = source->mNumMeshes;
    node.meshIndices = arena.Array<uint32_t>(source->mNumMeshes);
    for (unsigned int i = 0; i < source->mNumMeshes; i++)
        node.meshIndices[i] = source->mMeshes[i];
    node.numChildren = source->mNumChildren;
    node.children = arena.Array<Node>(source->mNumChildren);
    for (unsigned int i = 0; i < source->mNumChildren; i++)
    {
        std::string childName = source->mChildren[i]->mName.C_Str();
        std::string childPath = relativePath.empty() ? childName : relativePath + "/" + childName;
        node.children[i] = BuildNode(arena, source->mChildren[i], childPath, boneNames);
    }
    return node;
}

static Mesh BuildMesh(Arena& arena, const aiMesh* source)
{
    Mesh mesh{};
    mesh.name = arena.String(source->mName.C_Str());
    mesh.materialIndex = source->mMaterialIndex;
    mesh.numVertices = source->mNumVertices;
    mesh.vertices = arena.Array<Vertex>(source->mNumVertices);
    for (unsigned int i = 0; i < source->mNumVertices; i++)
    {
        Vertex& v = mesh.vertices[i];
        v.position = {source->mVertices[i].x, source->mVertices[i].y, source->mVertices[i].z};
        if (source->HasNormals())
            v.normal = {source->mNormals[i].x, source->mNormals[i].y, source->mNormals[i].z};
        if (source->HasTextureCoords(0))
            v.uv = {source->mTextureCoords[0][i].x, source->mTextureCoords[0][i].y};
        if (source->HasVertexColors(0))
        {
            const aiColor4D& c = source->mColors[0][i];
            v.color = {c.r, c.g, c.b, c.a};
        }
        else
            v.color = {1.0f, 1.0f, 1.0f, 1.0f};
    }

    // Faces become triangles (polygons as fans); points and lines have no triangles to give.
    std::vector<uint32_t> indices;
    for (unsigned int f = 0; f < source->mNumFaces; f++)
    {
        const aiFace& face = source->mFaces[f];
        for (unsigned int k = 2; k < face.mNumIndices; k++)
        {
            indices.push_back(face.mIndices[0]);
            indices.push_back(face.mIndices[k - 1]);
            indices.push_back(face.mIndices[k]);
        }
    }
    mesh.numIndices = static_cast<uint32_t>(indices.size());
    mesh.indices = arena.Array<uint32_t>(indices.size());
    std::copy(indices.begin(), indices.end(), mesh.indices);

    // Each vertex keeps its four strongest influences (bone index into this mesh's bones).
    std::vector<int> influenceCount(source->mNumVertices, 0);
    std::vector<bool> dropped(source->mNumVertices, false);
    mesh.numMeshBones = source->mNumBones;
    mesh.meshBones = arena.Array<MeshBone>(source->mNumBones);
    for (unsigned int b = 0; b < source->mNumBones; b++)
    {
        const aiBone* bone = source->mBones[b];
        MeshBone& out = mesh.meshBones[b];
        out.name = arena.String(bone->mName.C_Str());
        out.offsetMatrix = arena.Matrix(bone->mOffsetMatrix);
        out.numWeights = bone->mNumWeights;
        out.weights = arena.Array<VertexWeight>(bone->mNumWeights);
        for (unsigned int w = 0; w < bone->mNumWeights; w++)
        {
            unsigned int id = bone->mWeights[w].mVertexId;
            float weight = bone->mWeights[w].mWeight;
            out.weights[w] = {id, weight};
            if (id >= source->mNumVertices)
                continue;
            float* ids = &mesh.vertices[id].boneIds.x;
            float* weights = &mesh.vertices[id].boneWeights.x;
            int slot = influenceCount[id];
            if (slot < 4)
                influenceCount[id]++;
            else
            {
                slot = 0;
                for (int s = 1; s < 4; s++)
                    if (weights[s] < weights[slot])
                        slot = s;
                dropped[id] = true;
                if (weights[slot] >= weight)
                    continue;
            }
            ids[slot] = static_cast<float>(b);
            weights[slot] = weight;
        }
    }
    for (unsigned int i = 0; i < source->mNumVertices; i++)
    {
        if (!dropped[i])
            continue;
        Vec4& w = mesh.vertices[i].boneWeights;
        float sum = w.x + w.y + w.z + w.w;
        if (sum > 0.0f)
            w = {w.x / sum, w.y / sum, w.z / sum, w.w / sum};
    }
    return mesh;
}

static float GetFloat(const aiMaterial* m, const char* key, unsigned int type, unsigned int index, float fallback)
{
    float value;
    return m->Get(key, type, index, value) == aiReturn_SUCCESS ? value : fallback;
}

static int GetInt(const aiMaterial* m, const char* key, unsigned int type, unsigned int index, int fallback)
{
    int value;
    return m->Get(key, type, index, value) == aiReturn_SUCCESS ? value : fallback;
}

static Vec3 GetColor(const aiMaterial* m, const char* key, unsigned int type, unsigned int index, Vec3 fallback)
{
    aiColor3D value;
    if (m->Get(key, type, index, value) != aiReturn_SUCCESS)
        return fallback;
    return {value.r, value.g, value.b};
}

static std::string GetString(const aiMaterial* m, const char* key, unsigned int type, unsigned int index)
{
    aiString value;
    return m->Get(key, type, index, value) == aiReturn_SUCCESS ? std::string(value.C_Str()) : std::string();
}

static void SetBytes(Arena& arena, Texture& texture, const unsigned char* data, size_t size)
{
    texture.sizeInBytes = static_cast<uint32_t>(size);
    texture.pixels = arena.Array<unsigned char>(size);
    if (size)
        std::memcpy(texture.pixels, data, size);
}

// Compressed embedded textures are handed over as their file bytes; raw texels (BGRA) as an
// uncompressed 32-bit TGA file, so that the managed side always gets an image file.
static void SetEmbeddedBytes(Arena& arena, Texture& texture, const aiTexture* embedded)
{
    if (embedded->mHeight == 0)
    {
        SetBytes(arena, texture, reinterpret_cast<const unsigned char*>(embedded->pcData), embedded->mWidth);
        return;
    }
    size_t pixels = static_cast<size_t>(embedded->mWidth) * embedded->mHeight;
    std::vector<unsigned char> tga(18 + pixels * 4, 0);
    tga[2] = 2;
    tga[12] = embedded->mWidth & 0xFF;
    tga[13] = (embedded->mWidth >> 8) & 0xFF;
    tga[14] = embedded->mHeight & 0xFF;
    tga[15] = (embedded->mHeight >> 8) & 0xFF;
    tga[16] = 32;
    tga[17] = 0x28;
    for (size_t i = 0; i < pixels; i++)
    {
        const aiTexel& t = embedded->pcData[i];
        unsigned char* p = &tga[18 + i * 4];
        p[0] = t.b;
        p[1] = t.g;
        p[2] = t.r;
        p[3] = t.a;
    }
    SetBytes(arena, texture, tga.data(), tga.size());
}

static Texture BuildTexture(Arena& arena, const aiScene* scene, const std::string& folder, const char* typeName,
                            const aiString& sourcePath)
{
    Texture texture{};
    std::string path = sourcePath.C_Str();
    texture.type = arena.String(typeName);
    const aiTexture* embedded = scene->GetEmbeddedTexture(sourcePath.C_Str());
    if (embedded)
    {
        std::string name = embedded->mFilename.length ? embedded->mFilename.C_Str() : path;
        texture.name = arena.String(name);
        texture.path = arena.String(path);
        SetEmbeddedBytes(arena, texture, embedded);
        return texture;
    }

    for (char& c : path)
        if (c == '\\')
            c = '/';
    size_t slash = path.find_last_of('/');
    std::string fileName = slash == std::string::npos ? path : path.substr(slash + 1);
    texture.name = arena.String(fileName);
    texture.path = arena.String(path);

    // With embedded textures in the scene, the wrapper takes every texture's bytes from here,
    // so external files are read too (by path, else by name in the model's folder).
    std::vector<unsigned char> bytes;
    if (scene->mNumTextures > 0)
    {
        if (!(!path.empty() && path[0] == '/' && ReadFileBytes(path, bytes)) && !ReadFileBytes(folder + path, bytes))
            ReadFileBytes(folder + fileName, bytes);
    }
    SetBytes(arena, texture, bytes.data(), bytes.size());
    return texture;
}

static Material BuildMaterial(Arena& arena, const aiScene* scene, const aiMaterial* m, const std::string& folder)
{
    const Vec3 black{0, 0, 0}, white{1, 1, 1};
    Material out{};
    out.name = arena.String(GetString(m, AI_MATKEY_NAME));
    out.twosided = static_cast<uint32_t>(GetInt(m, AI_MATKEY_TWOSIDED, 0));
    out.shadingModel = GetInt(m, AI_MATKEY_SHADING_MODEL, 0);
    out.enableWireFrame = GetInt(m, AI_MATKEY_ENABLE_WIREFRAME, 0);
    out.blendFunc = GetInt(m, AI_MATKEY_BLEND_FUNC, 0);
    out.ambient = GetColor(m, AI_MATKEY_COLOR_AMBIENT, black);
    out.diffuse = GetColor(m, AI_MATKEY_COLOR_DIFFUSE, GetColor(m, AI_MATKEY_BASE_COLOR, white));
    out.specular = GetColor(m, AI_MATKEY_COLOR_SPECULAR, black);
    out.emissiveColor = GetColor(m, AI_MATKEY_COLOR_EMISSIVE, black);
    out.transparentColor = GetColor(m, AI_MATKEY_COLOR_TRANSPARENT, black);
    out.reflectiveColor = GetColor(m, AI_MATKEY_COLOR_REFLECTIVE, black);
    out.baseColor = GetColor(m, AI_MATKEY_BASE_COLOR, out.diffuse);
    out.volumeAttenuationColor = GetColor(m, AI_MATKEY_VOLUME_ATTENUATION_COLOR, white);

    // Factors that the file does not give are -1 (the callers read a negative value as unset).
    out.opacity = GetFloat(m, AI_MATKEY_OPACITY, 1.0f);
    out.shininess = GetFloat(m, AI_MATKEY_SHININESS, 0.0f);
    out.shininessNormalized = out.shininess / 1000.0f;
    out.metallicFactor = GetFloat(m, AI_MATKEY_METALLIC_FACTOR, -1.0f);
    out.reflectivityMetallicNormalized =
        out.metallicFactor >= 0.0f ? out.metallicFactor : GetFloat(m, AI_MATKEY_REFLECTIVITY, 0.0f);
    out.transparencyFactor = GetFloat(m, AI_MATKEY_TRANSPARENCYFACTOR, -1.0f);
    out.shinpercent = GetFloat(m, AI_MATKEY_SHININESS_STRENGTH, 0.0f);
    out.refracti = GetFloat(m, AI_MATKEY_REFRACTI, 1.0f);
    out.globalBackgroundImage = arena.String(GetString(m, AI_MATKEY_GLOBAL_BACKGROUND_IMAGE));

    out.useColorMap = GetFloat(m, AI_MATKEY_USE_COLOR_MAP, 0.0f);
    out.useMetallicMap = GetFloat(m, AI_MATKEY_USE_METALLIC_MAP, 0.0f);
    out.useRoughnessMap = GetFloat(m, AI_MATKEY_USE_ROUGHNESS_MAP, 0.0f);
    out.roughnessFactor = GetFloat(m, AI_MATKEY_ROUGHNESS_FACTOR, -1.0f);
    out.anisotropyFactor = GetFloat(m, AI_MATKEY_ANISOTROPY_FACTOR, -1.0f);
    out.specularFactor = GetFloat(m, AI_MATKEY_SPECULAR_FACTOR, -1.0f);
    out.glossinessFactor = GetFloat(m, AI_MATKEY_GLOSSINESS_FACTOR, -1.0f);
    out.sheenColorFactor = GetColor(m, AI_MATKEY_SHEEN_COLOR_FACTOR, black);
    out.sheenRoughnessFactor = GetFloat(m, AI_MATKEY_SHEEN_ROUGHNESS_FACTOR, -1.0f);
    out.clearcoatFactor = GetFloat(m, AI_MATKEY_CLEARCOAT_FACTOR, -1.0f);
    out.clearcoatRoughnessFactor = GetFloat(m, AI_MATKEY_CLEARCOAT_ROUGHNESS_FACTOR, -1.0f);
    out.transmissionFactor = GetFloat(m, AI_MATKEY_TRANSMISSION_FACTOR, -1.0f);
    out.volumeThicknessFactor = GetFloat(m, AI_MATKEY_VOLUME_THICKNESS_FACTOR, -1.0f);
    out.volumeAttenuationDistance = GetFloat(m, AI_MATKEY_VOLUME_ATTENUATION_DISTANCE, -1.0f);
    out.useEmissiveMap = GetFloat(m, AI_MATKEY_USE_EMISSIVE_MAP, 0.0f);
    out.emissiveIntensity = GetFloat(m, AI_MATKEY_EMISSIVE_INTENSITY, 1.0f);
    out.useAoMap = GetFloat(m, AI_MATKEY_USE_AO_MAP, 0.0f);

    out.textureBase = arena.String(GetString(m, AI_MATKEY_TEXTURE(aiTextureType_DIFFUSE, 0)));
    out.uvwSrcBase = static_cast<uint32_t>(GetInt(m, AI_MATKEY_UVWSRC(aiTextureType_DIFFUSE, 0), 0));
    out.texOpBase = GetInt(m, AI_MATKEY_TEXOP(aiTextureType_DIFFUSE, 0), 0);
    out.texBlend = static_cast<int32_t>(GetFloat(m, AI_MATKEY_TEXBLEND(aiTextureType_DIFFUSE, 0), 1.0f));
    out.mappingModeUBase = GetInt(m, AI_MATKEY_MAPPINGMODE_U(aiTextureType_DIFFUSE, 0), aiTextureMapMode_Wrap);
    out.mappingModeVBase = GetInt(m, AI_MATKEY_MAPPINGMODE_V(aiTextureType_DIFFUSE, 0), aiTextureMapMode_Wrap);

    out.gltfAlphaMode = arena.String(GetString(m, AI_MATKEY_GLTF_ALPHAMODE));
    out.gltfAlphaCutoff = GetFloat(m, AI_MATKEY_GLTF_ALPHACUTOFF, -1.0f);

    std::vector<Texture> textures;
    for (size_t t = 0; t < sizeof(textureTypes) / sizeof(textureTypes[0]); t++)
    {
        for (unsigned int i = 0; i < m->GetTextureCount(textureTypes[t]); i++)
        {
            aiString path;
            if (m->GetTexture(textureTypes[t], i, &path) == aiReturn_SUCCESS)
                textures.push_back(BuildTexture(arena, scene, folder, textureTypeNames[t], path));
        }
    }
    out.texCount = static_cast<uint32_t>(textures.size());
    out.textures = arena.Array<Texture>(textures.size());
    std::copy(textures.begin(), textures.end(), out.textures);
    return out;
}

static void BuildModel(ModelState& state, const aiScene* scene, const std::string& folder)
{
    Arena& arena = state.arena;
    std::set<std::string> boneNames;
    for (unsigned int i = 0; i < scene->mNumMeshes; i++)
        for (unsigned int b = 0; b < scene->mMeshes[i]->mNumBones; b++)
            boneNames.insert(scene->mMeshes[i]->mBones[b]->mName.C_Str());

    state.root = arena.Array<Node>(1);
    *state.root = BuildNode(arena, scene->mRootNode, "", boneNames);

    state.materialCount = scene->mNumMaterials;
    state.materials = arena.Array<Material>(scene->mNumMaterials);
    for (unsigned int i = 0; i < scene->mNumMaterials; i++)
        state.materials[i] = BuildMaterial(arena, scene, scene->mMaterials[i], folder);

    state.meshCount = scene->mNumMeshes;
    state.meshes = arena.Array<Mesh>(scene->mNumMeshes);
    for (unsigned int i = 0; i < scene->mNumMeshes; i++)
    {
        state.meshes[i] = BuildMesh(arena, scene->mMeshes[i]);
        state.vertexCount += state.meshes[i].numVertices;
        state.indexCount += state.meshes[i].numIndices;
    }
    state.hasEmbeddedTextures = scene->mNumTextures > 0 ? 1 : 0;
    state.hasAnimations = scene->mNumAnimations > 0 ? 1 : 0;
}

static void BuildAnimations(AnimationState& state, const aiScene* scene)
{
    Arena& arena = state.arena;
    state.count = scene->mNumAnimations;
    state.animations = arena.Array<Animation>(scene->mNumAnimations);
    for (unsigned int a = 0; a < scene->mNumAnimations; a++)
    {
        const aiAnimation* source = scene->mAnimations[a];
        double ticks = source->mTicksPerSecond > 0.0 ? source->mTicksPerSecond : 25.0;
        Animation& out = state.animations[a];
        out.name = arena.String(source->mName.C_Str());
        out.ticksPerSecond = static_cast<float>(ticks);
        out.duration = static_cast<float>(source->mDuration);
        out.numChannels = source->mNumChannels;
        out.channels = arena.Array<Channel>(source->mNumChannels);
        for (unsigned int c = 0; c < source->mNumChannels; c++)
        {
            const aiNodeAnim* channel = source->mChannels[c];
            Channel& outChannel = out.channels[c];
            outChannel.nodeName = arena.String(channel->mNodeName.C_Str());
            outChannel.numPositionKeys = channel->mNumPositionKeys;
            outChannel.positionKeys = arena.Array<VectorKey>(channel->mNumPositionKeys);
            for (unsigned int k = 0; k < channel->mNumPositionKeys; k++)
            {
                const aiVectorKey& key = channel->mPositionKeys[k];
                outChannel.positionKeys[k] = {static_cast<float>(key.mTime), {key.mValue.x, key.mValue.y, key.mValue.z}};
            }
            outChannel.numRotationKeys = channel->mNumRotationKeys;
            outChannel.rotationKeys = arena.Array<QuatKey>(channel->mNumRotationKeys);
            for (unsigned int k = 0; k < channel->mNumRotationKeys; k++)
            {
                const aiQuatKey& key = channel->mRotationKeys[k];
                aiMatrix4x4 rotation(key.mValue.GetMatrix());
                QuatKey& outKey = outChannel.rotationKeys[k];
                outKey.time = static_cast<float>(key.mTime);
                for (int i = 0; i < 16; i++)
                    outKey.matrix[i] = static_cast<float>(rotation[0][i]);
            }
            outChannel.numScalingKeys = channel->mNumScalingKeys;
            outChannel.scalingKeys = arena.Array<VectorKey>(channel->mNumScalingKeys);
            for (unsigned int k = 0; k < channel->mNumScalingKeys; k++)
            {
                const aiVectorKey& key = channel->mScalingKeys[k];
                outChannel.scalingKeys[k] = {static_cast<float>(key.mTime), {key.mValue.x, key.mValue.y, key.mValue.z}};
            }
        }
    }
}

// Attaches Assimp's default logger once: to the file named by NATIVE_PLUGIN_LOG if set, else stdout.
EXPORT int32_t EnableLoggerAtNative()
{
    static std::once_flag once;
    std::call_once(once, [] {
        const char* file = std::getenv("NATIVE_PLUGIN_LOG");
        if (file && *file)
            Assimp::DefaultLogger::create(file, Assimp::Logger::VERBOSE, aiDefaultLogStream_FILE);
        else
            Assimp::DefaultLogger::create("", Assimp::Logger::VERBOSE, aiDefaultLogStream_STDOUT);
    });
    return 1;
}

// Returns 1 on success, 0 when the file cannot be loaded, -1 on an internal error.
EXPORT int32_t LoadModelFromNative(const char16_t* modelPath, ProgressCallback callback, int32_t preservePivots,
                                   uint32_t flags)
{
    modelState.Clear();
    try
    {
        std::string path = FromBstr(modelPath);
        if (path.empty())
            return RETURN_FAILURE;
        Import import(path, callback, preservePivots, flags);
        // A scene without meshes (a file that is no model) is a failed load.
        if (!import.scene || import.scene->mNumMeshes == 0)
            return RETURN_FAILURE;
        BuildModel(modelState, import.scene, Folder(path));
        if (callback)
            callback(2.0f);
        return RETURN_SUCCESS;
    }
    catch (...)
    {
        modelState.Clear();
        return RETURN_ERROR;
    }
}

EXPORT int32_t GetHasEmbeddedTexturesFromNative() { return modelState.hasEmbeddedTextures; }
EXPORT int32_t GetHasAnimationsFromNative() { return modelState.hasAnimations; }
EXPORT Node* GetRootNodeFromNative() { return modelState.root; }
EXPORT uint32_t GetMaterialCount() { return modelState.materialCount; }
EXPORT Material* GetMaterialsFromNative() { return modelState.materials; }
EXPORT uint32_t GetMeshCount() { return modelState.meshCount; }
EXPORT Mesh* GetMeshesFromNative() { return modelState.meshes; }
EXPORT uint32_t GetVertexCount() { return modelState.vertexCount; }
EXPORT uint32_t GetIndexCount() { return modelState.indexCount; }

EXPORT int32_t CleanLoadedModelFromNative()
{
    modelState.Clear();
    return 1;
}

EXPORT void LoadAnimationsFromNative(const char16_t* modelPath, ProgressCallback callback, int32_t preservePivots,
                                     uint32_t flags)
{
    animationState.Clear();
    try
    {
        std::string path = FromBstr(modelPath);
        if (path.empty())
            return;
        Import import(path, callback, preservePivots, flags);
        if (import.scene)
            BuildAnimations(animationState, import.scene);
        if (callback)
            callback(2.0f);
    }
    catch (...)
    {
        animationState.Clear();
    }
}

EXPORT uint32_t GetAnimationCountFromNative() { return animationState.count; }

EXPORT Animation* GetAnimationFromNative(uint32_t animationIndex)
{
    return animationIndex < animationState.count ? &animationState.animations[animationIndex] : nullptr;
}

EXPORT int32_t CleanLoadedAnimationsFromNative()
{
    animationState.Clear();
    return 1;
}
