/*
 * Loads a 3D model through the native plugin and converts the result into managed Node, Material
 * and Mesh data, including texture bytes. SetModelLoaderParams stores the path, progress callback,
 * pivot flag and post-process flags and derives the model directory. LoadModel then calls the
 * plugin, reads scene flags, counts and array pointers, and converts the node tree, materials and
 * meshes in that order, reporting progress after each. Textures are either copied from embedded
 * native memory or found on disk near the model, with disk reads cached per path for one load.
 */
using Assimp.Managed;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Assimp
{
    /// <summary>
    /// A delegate for retrieving latest progress after loading the 3D model or its animations
    /// </summary>
    /// <param name="_progress">percentage of operation completion</param>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void ProgressDelegate(float _progress);

    public class Model : IDisposable
    {
        const string dll = "NativePlugin.dll";

        [DllImport(dll, CallingConvention = CallingConvention.Cdecl)]
        static extern int EnableLoggerAtNative();

        [DllImport(dll, CallingConvention = CallingConvention.Cdecl)]
        static extern int LoadModelFromNative([MarshalAs(UnmanagedType.BStr)] string modelPath, IntPtr _callback, bool preservedPivots, aiPostProcessSteps pFlags = 0);

        [DllImport(dll, CallingConvention = CallingConvention.Cdecl)]
        static extern bool GetHasEmbeddedTexturesFromNative();

        [DllImport(dll, CallingConvention = CallingConvention.Cdecl)]
        static extern bool GetHasAnimationsFromNative();

        [DllImport(dll, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr GetRootNodeFromNative();

        [DllImport(dll, CallingConvention = CallingConvention.Cdecl)]
        static extern uint GetMaterialCount();

        [DllImport(dll, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr GetMaterialsFromNative();

        [DllImport(dll, CallingConvention = CallingConvention.Cdecl)]
        static extern uint GetMeshCount();

        [DllImport(dll, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr GetMeshesFromNative();

        [DllImport(dll, CallingConvention = CallingConvention.Cdecl)]
        static extern uint GetVertexCount();

        [DllImport(dll, CallingConvention = CallingConvention.Cdecl)]
        static extern uint GetIndexCount();

        [DllImport(dll, CallingConvention = CallingConvention.Cdecl)]
        static extern uint GetAnimationCountFromNative();

        [DllImport(dll, CallingConvention = CallingConvention.Cdecl)]
        static extern int CleanLoadedModelFromNative();

        // Extracting materials
        uint materialCount;
        /// <summary>
        /// Pointer to the plugin's material array, set during LoadModel and read by
        /// GetManagedMaterials; it is reset to IntPtr.Zero by Dispose.
        /// </summary>
        IntPtr materialsPtr;

        // Extracting meshes
        uint meshCount;
        IntPtr meshesPtr;

        /// <summary>
        /// Filled by GetManagedMaterials with the same values as materials.
        /// </summary>
        Material[] loadedMaterials;

        /// <summary>
        /// Total number of vertices found
        /// </summary>
        public uint numVertices;

        /// <summary>
        /// Total number of indices found
        /// </summary>
        public uint numIndices;

        /// <summary>
        /// Flag that tells whether the model has any embedded textures in it or not
        /// </summary>
        public bool hasEmbeddedTextures;

        /// <summary>
        /// Flag that tells whether the model has any animations in it or not
        /// </summary>
        public bool hasAnimations;

        /// <summary>
        /// Custom aiNode (The Node) root tree that will be taken at managed runtime after being converted from unmanaged assimp data
        /// </summary>
        public Node rootNode;

        /// <summary>
        /// Array of Materials so that the material can be accessed easier from meshes
        /// </summary>
        public Material[] materials;

        /// <summary>
        /// Array of Meshes that are extracted after loading
        /// </summary>
        public Mesh[] meshes;

        private string modelPath;

        private ProgressDelegate ProgressCallback;

        private bool preservedPivots;

        private aiPostProcessSteps pFlags;

        /// <summary>
        /// Built in SetModelLoaderParams; used both to resolve relative texture paths and as the
        /// starting point of texture searches.
        /// </summary>
        private string modelDir;

        /// <summary>
        /// Texture file bytes keyed by the exact path string passed to GetBytes. It is emptied at
        /// the start of each load, so the same file reached through differently written paths is
        /// read twice.
        /// </summary>
        private Dictionary<string, byte[]> textureMaps = new Dictionary<string, byte[]>();

        /// <summary>
        /// A texture whose type string matches an entry gets that entry's position as its
        /// TextureType; for example, "texture_normal" gives 5. The order must therefore stay in
        /// step with TextureType.
        /// </summary>
        private static readonly string[] unmanagedTextureTypes = {
            "texture_diffuse",
            "texture_specular",
            "texture_ambient",
            "texture_emissive",
            "texture_height",
            "texture_normal",
            "texture_shininess",
            "texture_opacity",
            "texture_displacement",
            "texture_lightmap",
            "texture_reflection",
            "texture_base_color",
            "texture_emission_color",
            "texture_metalness",
            "texture_diffuse_roughness",
            "texture_ambient_occlusion",
            };

        public void EnableNativeLogging()
        {
            EnableLoggerAtNative();
        }

        /// <summary>
        /// Also builds modelDir as every part of the path before the last separator (\ or /), ending
        /// in the platform's separator. Example: "/a/b/m.fbx" gives "/a/b/"; a path with no separator
        /// gives an empty string.
        /// </summary>
        public void SetModelLoaderParams(string _modelPath, ProgressDelegate _progressCallback, bool _preservedPivots, aiPostProcessSteps _pFlags = 0)
        {
            modelPath = _modelPath;
            ProgressCallback = _progressCallback;
            preservedPivots = _preservedPivots;
            pFlags = _pFlags;

            modelDir = "";
            string[] splittedPaths = modelPath.Split('\\', '/');
            for (int i = 0; i < splittedPaths.Length - 1; i++)
            {
                modelDir += splittedPaths[i];
                modelDir += Path.DirectorySeparatorChar;
            }
        }


        /// <summary>
        /// SetModelLoaderParams must be called first; GetFunctionPointerForDelegate throws on a
        /// null callback.
        /// </summary>
        public int LoadModel()
        {
            return LoadModelFunc();
        }

        int LoadModelFunc()
        {
            // Clearing the cache here ensures that bytes cached for a previous model are never
            // returned for this one.
            textureMaps.Clear();

            IntPtr callback = Marshal.GetFunctionPointerForDelegate(ProgressCallback);
            int result = LoadModelFromNative(modelPath, callback, preservedPivots, pFlags);
            // Only a result of 1 triggers conversion; any other result returns at once and leaves
            // fields from an earlier load untouched.
            if (result == 1)
            {
                // hasEmbeddedTextures must be set before GetManagedMaterials runs, because
                // GetTextureBytes uses this flag to choose between native memory and disk.
                hasEmbeddedTextures = GetHasEmbeddedTexturesFromNative();
                hasAnimations = GetHasAnimationsFromNative();
                // These are model-wide totals from the plugin, separate from each mesh's own
                // counts.
                numVertices = GetVertexCount();
                numIndices = GetIndexCount();

                materialCount = GetMaterialCount();
                materialsPtr = GetMaterialsFromNative();

                meshCount = GetMeshCount();
                meshesPtr = GetMeshesFromNative();

                // Managed progress starts at 2.0 and adds one third per step: about 2.33 after the
                // node tree, 2.67 after materials, and 3 after meshes.
                float assimpCompletion = 2.0f;

                int totalManagedCalls = 3;
                float amountToIncrement = 1.0f / totalManagedCalls;

                rootNode = GetAssimpRootNode();
                ProgressCallback(assimpCompletion + amountToIncrement);

                materials = GetManagedMaterials();
                ProgressCallback(assimpCompletion + (2.0f * amountToIncrement));

                meshes = GetManagedMeshes();
                ProgressCallback(assimpCompletion + 1);
            }
            return result;
        }

        /// <summary>
        /// Builds the managed tree depth-first, so recursion depth equals the depth of the native
        /// tree. Each node gets its parent reference before its children are built. Mesh indices
        /// are copied as uint values, the local transform is read from its own pointer, and
        /// children are processed in native order.
        /// </summary>
        Node ProcessNodes(Assimp.Unmanaged.Node unmanagedNode, Node parentNode)
        {
            Node node = new Node();

            node.name = unmanagedNode.name;
            node.parentNode = parentNode;

            uint[] meshIndices = new uint[unmanagedNode.numMeshIndices];
            Helper.MarshalUnmananagedArrayToStruct(unmanagedNode.meshIndices, unmanagedNode.numMeshIndices, out meshIndices);
            node.meshIndices = meshIndices;

            node.localTransform = Marshal.PtrToStructure<Matrix>(unmanagedNode.localTransform);
            node.isBone = unmanagedNode.isBone;
            node.relativePath = unmanagedNode.relativePath;

            // The children are read as a contiguous array of node structs, not pointers, so Helper
            // steps through them by struct size.
            Assimp.Unmanaged.Node[] unmanagedChildren = new Assimp.Unmanaged.Node[unmanagedNode.numChildren];
            Helper.MarshalUnmananagedArrayToStruct(unmanagedNode.children, unmanagedNode.numChildren, out unmanagedChildren);
            node.children = new Node[unmanagedNode.numChildren];

            for (uint i = 0; i < unmanagedNode.numChildren; i++)
            {
                node.children[i] = ProcessNodes(unmanagedChildren[i], node);
            }

            return node;
        }

        Vertex[] GetManagedVertices(IntPtr vertices, uint numVertices)
        {
            Vertex[] managedVertices = new Vertex[numVertices];

            Helper.MarshalUnmananagedArrayToStruct(vertices, numVertices, out managedVertices);

            return managedVertices;
        }

        uint[] GetManagedIndices(IntPtr indices, uint numIndices)
        {
            uint[] managedIndices = new uint[numIndices];

            Helper.MarshalUnmananagedArrayToStruct(indices, numIndices, out managedIndices);

            return managedIndices;
        }

        /// <summary>
        /// Converts one native material. Its texture array is copied, and each texture gets a name,
        /// a TextureType found by matching its type string, and its bytes. Scalar and color
        /// properties are then copied, with most factors limited to the range 0 to 1.
        /// </summary>
        Material GetManagedMaterial(Assimp.Unmanaged.Material unmanagedMaterial)
        {
            Material managedMaterial = new Material();

            Texture[] tempTextures = new Texture[unmanagedMaterial.texCount];
            Assimp.Unmanaged.Texture[] tex = new Assimp.Unmanaged.Texture[unmanagedMaterial.texCount];

            Helper.MarshalUnmananagedArrayToStruct(unmanagedMaterial.textures, unmanagedMaterial.texCount, out tex);
            for (uint i = 0; i < tex.Length; i++)
            {
                tempTextures[i].name = tex[i].name;

                // A type string with no match leaves the texture's type at the enum's default
                // value.
                for (uint j = 0; j < unmanagedTextureTypes.Length; j++)
                {
                    if (tex[i].type == unmanagedTextureTypes[j])
                    {
                        tempTextures[i].type = (TextureType)j;
                    }
                }

                // This can be null when an external texture cannot be found.
                tempTextures[i].bytes = GetTextureBytes(tex[i]);
            }

            managedMaterial.name = unmanagedMaterial.name;
            managedMaterial.twosided = unmanagedMaterial.twosided;
            managedMaterial.shadingModel = unmanagedMaterial.shadingModel;
            managedMaterial.enableWireFrame = unmanagedMaterial.enableWireFrame;
            managedMaterial.blendFunc = unmanagedMaterial.blendFunc;
            managedMaterial.ambient = unmanagedMaterial.ambient;
            managedMaterial.diffuse = unmanagedMaterial.diffuse;
            managedMaterial.specular = unmanagedMaterial.specular;
            managedMaterial.emissive = unmanagedMaterial.emissiveColor;
            // Clamp takes max first, then min; the clamped values are limited to the range 0 to 1.
            managedMaterial.opacity = Clamp(unmanagedMaterial.opacity, 1, 0);
            managedMaterial.reflectivityMetallicNormalized = Clamp(unmanagedMaterial.reflectivityMetallicNormalized, 1, 0);
            managedMaterial.transparencyFactor = Clamp(unmanagedMaterial.transparencyFactor, 1, 0);
            managedMaterial.shininess = unmanagedMaterial.shininess;
            managedMaterial.shininessNormalized = Clamp(unmanagedMaterial.shininessNormalized, 1, 0);
            managedMaterial.shinpercent = Clamp(unmanagedMaterial.shinpercent, 1, 0);
            managedMaterial.refracti = unmanagedMaterial.refracti;
            managedMaterial.globalBackgroundImage = unmanagedMaterial.globalBackgroundImage;
            
            managedMaterial.useColorMap = unmanagedMaterial.useColorMap;
            managedMaterial.useMetallicMap = unmanagedMaterial.useMetallicMap;
            managedMaterial.metallicFactor = Clamp(unmanagedMaterial.metallicFactor, 1, 0);
            managedMaterial.useRoughnessMap = unmanagedMaterial.useRoughnessMap;
            managedMaterial.roughnessFactor = Clamp(unmanagedMaterial.roughnessFactor, 1, 0);
            managedMaterial.anisotropyFactor = Clamp(unmanagedMaterial.anisotropyFactor, 1, 0);
            managedMaterial.specularFactor = Clamp(unmanagedMaterial.specularFactor, 1, 0);
            managedMaterial.glossinessFactor = Clamp(unmanagedMaterial.glossinessFactor, 1, 0);
            managedMaterial.sheenColorFactor = unmanagedMaterial.sheenColorFactor;
            managedMaterial.sheenRoughnessFactor = Clamp(unmanagedMaterial.sheenRoughnessFactor, 1, 0);
            managedMaterial.clearcoatFactor = Clamp(unmanagedMaterial.clearcoatFactor, 1, 0);
            managedMaterial.clearcoatRoughnessFactor = Clamp(unmanagedMaterial.clearcoatRoughnessFactor, 1, 0);
            managedMaterial.transmissionFactor = Clamp(unmanagedMaterial.transmissionFactor, 1, 0);
            managedMaterial.volumeThicknessFactor = unmanagedMaterial.volumeThicknessFactor;
            managedMaterial.volumeAttenuationDistance = unmanagedMaterial.volumeAttenuationDistance;
            managedMaterial.useEmissiveMap = unmanagedMaterial.useEmissiveMap;
            managedMaterial.emissiveIntensity = unmanagedMaterial.emissiveIntensity;
            managedMaterial.useAoMap = unmanagedMaterial.useAoMap;

            managedMaterial.textureBase = unmanagedMaterial.textureBase;
            managedMaterial.uvwSrcBase = unmanagedMaterial.uvwSrcBase;
            managedMaterial.texOpBase = unmanagedMaterial.texOpBase;
            managedMaterial.texBlend = unmanagedMaterial.texBlend;
            managedMaterial.mappingModeUBase = unmanagedMaterial.mappingModeUBase;
            managedMaterial.mappingModeVBase = unmanagedMaterial.mappingModeVBase;

            managedMaterial.gltfAlphaMode = unmanagedMaterial.gltfAlphaMode;
            managedMaterial.gltfAlphaCutoff = unmanagedMaterial.gltfAlphaCutoff;

            managedMaterial.textures = tempTextures;

            return managedMaterial;
        }

        /// <summary>
        /// Returns num limited to the range min to max: 1.4 gives 1, -0.2 gives 0, and 0.5 stays
        /// 0.5. A NaN input passes through unchanged because both comparisons are false.
        /// </summary>
        float Clamp(float num, float max = 1, float min = 0)
        {
            float val = num;
            if (num > max)
                val = max;
            else if (num < min)
                val = min;
            return val;
        }

        /// <summary>
        /// The source is chosen by the model-wide hasEmbeddedTextures flag, not per texture. When
        /// the flag is set, sizeInBytes bytes are copied from the native pixels pointer; otherwise
        /// the texture's path is joined to modelDir and looked up on disk.
        /// </summary>
        byte[] GetTextureBytes(Assimp.Unmanaged.Texture unmanagedTexture)
        {
            if (hasEmbeddedTextures)
            {
                byte[] tempTextures = new byte[unmanagedTexture.sizeInBytes];
                // Convert.ToInt32 throws an OverflowException when sizeInBytes exceeds
                // int.MaxValue instead of wrapping.
                Marshal.Copy(unmanagedTexture.pixels, tempTextures, 0, Convert.ToInt32(unmanagedTexture.sizeInBytes));
                return tempTextures;
            }
            else
            {
                // Path.Combine returns the texture path unchanged when that path is rooted, so
                // absolute texture paths ignore modelDir.
                return GetExternalTexture(Path.Combine(modelDir, unmanagedTexture.path), modelDir);
            }
        }

        /// <summary>
        /// For each bone, copies the name, weight count and weights array; the offset matrix is
        /// read from a separate native pointer per bone.
        /// </summary>
        Assimp.Managed.MeshBone[] GetManagedMeshBones(IntPtr bonesPtr, uint numMeshBones)
        {
            Assimp.Managed.MeshBone[] managedMeshBones = new Assimp.Managed.MeshBone[numMeshBones];
            Assimp.Unmanaged.MeshBone[] unmanagedMeshBones = new Assimp.Unmanaged.MeshBone[numMeshBones];
            Helper.MarshalUnmananagedArrayToStruct(bonesPtr, numMeshBones, out unmanagedMeshBones);

            for (uint j = 0; j < numMeshBones; j++)
            {
                Assimp.Unmanaged.VertexWeight[] unmanagedVertexWeights = new Assimp.Unmanaged.VertexWeight[unmanagedMeshBones[j].mNumWeights];
                Helper.MarshalUnmananagedArrayToStruct(unmanagedMeshBones[j].mWeights, unmanagedMeshBones[j].mNumWeights, out unmanagedVertexWeights);

                managedMeshBones[j].mName = unmanagedMeshBones[j].mName;
                managedMeshBones[j].mNumWeights = unmanagedMeshBones[j].mNumWeights;
                managedMeshBones[j].mWeights = unmanagedVertexWeights;
                managedMeshBones[j].mOffsetMatrix = Marshal.PtrToStructure<Matrix>(unmanagedMeshBones[j].mOffsetMatrix);
            }

            return managedMeshBones;
        }

        /// <summary>
        /// The plugin returns a pointer to the root node struct, which is read by value and
        /// converted with a null parent.
        /// </summary>
        Node GetAssimpRootNode()
        {
            Node assimpSceneRoot = new Node();

            Assimp.Unmanaged.Node unmanagedRootNode = Marshal.PtrToStructure<Assimp.Unmanaged.Node>(GetRootNodeFromNative());
            assimpSceneRoot = ProcessNodes(unmanagedRootNode, null);

            return assimpSceneRoot;
        }

        /// <summary>
        /// Fills materials and loadedMaterials with the same values; the texture arrays inside them
        /// are shared by both.
        /// </summary>
        Material[] GetManagedMaterials()
        {
            Material[] managedMaterials = new Material[materialCount];
            loadedMaterials = new Material[materialCount];

            Assimp.Unmanaged.Material[] unmanagedMaterials = new Assimp.Unmanaged.Material[materialCount];
            Helper.MarshalUnmananagedArrayToStruct(materialsPtr, materialCount, out unmanagedMaterials);

            for (uint i = 0; i < materialCount; i++)
            {
                Material temp = GetManagedMaterial(unmanagedMaterials[i]);
                loadedMaterials[i] = temp;
                managedMaterials[i] = temp;
            }

            return managedMaterials;
        }

        /// <summary>
        /// Converts each native mesh by copying its vertices, indices and bones into new managed
        /// arrays; materialIndex stays an index into materials.
        /// </summary>
        Mesh[] GetManagedMeshes()
        {
            Mesh[] managedMeshes = new Mesh[meshCount];
            Assimp.Unmanaged.Mesh[] unmanagedMeshes = new Assimp.Unmanaged.Mesh[meshCount];
            Helper.MarshalUnmananagedArrayToStruct(meshesPtr, meshCount, out unmanagedMeshes);

            for (uint i = 0; i < meshCount; i++)
            {

                managedMeshes[i].name = unmanagedMeshes[i].name;
                // Each mesh's array sizes come from its own native struct, not from the model-wide
                // numVertices and numIndices.
                managedMeshes[i].vertices = GetManagedVertices(unmanagedMeshes[i].vertices, unmanagedMeshes[i].numVertices);
                managedMeshes[i].indices = GetManagedIndices(unmanagedMeshes[i].indices, unmanagedMeshes[i].numIndices);
                managedMeshes[i].meshBones = GetManagedMeshBones(unmanagedMeshes[i].meshBones, unmanagedMeshes[i].numMeshBones);
                managedMeshes[i].materialIndex = unmanagedMeshes[i].materialIndex;
            }

            return managedMeshes;
        }

        /// <summary>
        /// Asks the plugin to clean up, then resets fields so that counts read zero and pointers
        /// read IntPtr.Zero. The texture cache is kept until the next LoadModel clears it.
        /// </summary>
        public void Dispose()
        {
            CleanLoadedModelFromNative();
            rootNode = null;
            materials = null;
            meshes = null;
            numVertices = 0;
            numIndices = 0;
            hasEmbeddedTextures = false;
            hasAnimations = false;
            materialCount = 0;
            materialsPtr = IntPtr.Zero;
            meshCount = 0;
            meshesPtr = IntPtr.Zero;
            loadedMaterials = null;
        }

        /// <summary>
        /// Searches for an external texture in a recursive directory search
        /// </summary>
        /// <param name="_texturePath">Path to check texture from</param>
        /// <param name="_modelDirectory">Model's directory as restriction</param>
        /// <returns></returns>
        private byte[] GetExternalTexture(string _texturePath, string _modelDirectory)
        {
            // Check if the texture exists inside the model's directory
            if (IsWithinDirectory(_texturePath, _modelDirectory) && File.Exists(_texturePath))
            {
                // If the texture exist, perform its loading
                return GetBytes(_texturePath);
            }
            else
            {
                // Only the file name is kept, so any folder part of the stored path is dropped.
                // The next search covers the model directory and its subdirectories down to two
                // levels below it, since maxLevel is 3.
                string _textureFilename = Path.GetFileName(_texturePath);

                // Perform a recursive search of the texture in the model's directory
                _texturePath = SearchInDirectory(_modelDirectory, _modelDirectory, _textureFilename, 0, 3, false);

                // Found the texture so loading has to be performed
                if (!string.IsNullOrEmpty(_texturePath))
                    return GetBytes(_texturePath);

                // If it has reached the root directory, print an error message
                DirectoryInfo parentDirectoryInfo = new DirectoryInfo(_modelDirectory).Parent;

                // Check if we have reached the root directory in this search
                if (parentDirectoryInfo == null)
                {
                    // The model directory has no parent, so no outer search is possible and the
                    // texture stays unresolved.
                    Console.WriteLine("Reached the root directory, no more directories to search in");
                    return null;
                }

                // It was not found in the model's subdirectories so search it in outer directories
                _texturePath = SearchInDirectory(parentDirectoryInfo.FullName, _modelDirectory, _textureFilename, 0, 3, true);

                // The second search started at the parent of the model directory and skipped the
                // model directory's subtree. It reached the parent itself, its other subfolders,
                // and their subfolders, down to two levels below the parent.
                if (!string.IsNullOrEmpty(_texturePath))
                    return GetBytes(_texturePath);

                Console.WriteLine("Texture {0} not found", _textureFilename);
                // The null returned here becomes the texture's bytes.
                return null;
            }
        }

        /// <summary>
        /// The trailing separator keeps "/a/b" from matching "/a/bc/x.png". An empty directory
        /// means the current working directory, and case is ignored in the comparison.
        /// </summary>
        private static bool IsWithinDirectory(string _path, string _directory)
        {
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(_directory) ? "." : _directory);
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseDir += Path.DirectorySeparatorChar;
            return Path.GetFullPath(_path).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Repeated requests for the same path string return the cached array itself, so textures
        /// that point to one file share one byte array.
        /// </summary>
        private byte[] GetBytes(string _path)
        {
            // Check if the texture existed
            if (textureMaps.ContainsKey(_path))
            {
                // Return the pixels if the texture did exist
                return textureMaps[_path];
            }

            byte[] buffer;
            using (FileStream fileStream = new FileStream(_path, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true))
            {
                int length = (int)fileStream.Length;
                buffer = new byte[length];
                int read;
                int offset = 0;
                // Read may return fewer bytes than requested, so the loop continues until it
                // returns 0; at that point offset equals the number of bytes read.
                while ((read = fileStream.Read(buffer, offset, length - offset)) > 0)
                {
                    offset += read;
                }
            }

            // Store it into the currently loaded textures so it doesn't load again unnecessarily
            textureMaps.Add(_path, buffer);
            return buffer;
        }

        /// <summary>
        /// Starting from the given directory, the search will recursively happen in the directory matched with the texture name
        /// </summary>
        /// <param name="_searchDirectory">Directory to search the texture in</param>
        /// <param name="_modelDirectory">The model's directory to restrict the searching</param>
        /// <param name="_textureFilename">Name of the texture to search</param>
        /// <param name="_level">Current search level of the recursive search</param>
        /// <param name="_maxLevel">Maximum recursion level allowed in the directory search</param>
        /// <param name="_skipModelDirectory">True if the model directory has to be skipped (set it false if the model does not exist in the direcory)</param>
        /// <returns></returns>
        private string SearchInDirectory(string _searchDirectory, string _modelDirectory, string _textureFilename, int _level, int _maxLevel, bool _skipModelDirectory)
        {
            // With skipping on, a directory equal to the model directory, ignoring trailing
            // separators, is not searched, and neither are its subfolders.
            if (_skipModelDirectory && _searchDirectory.TrimEnd(Path.DirectorySeparatorChar) == _modelDirectory.TrimEnd(Path.DirectorySeparatorChar))
                return null;

            string fullPath = Path.Combine(_searchDirectory, _textureFilename);

            // The file is checked in this directory before any subdirectory, so a shallower match
            // wins. With a maxLevel of 3, checks happen at levels 0, 1 and 2; after the check at
            // level 2, level + 1 equals 3 and recursion stops.
            if (File.Exists(fullPath))
                return fullPath;

            // Return null if the directory reached max level
            if ((_level + 1) == _maxLevel)
                return null;

            // Iterate over all the directories in the current path
            foreach (var directory in Directory.GetDirectories(_searchDirectory))
            {
                // Perform the same search until a match occurs
                var discoveredTexture = SearchInDirectory(directory, _modelDirectory, _textureFilename, _level + 1, _maxLevel, _skipModelDirectory);
                // The first match in Directory.GetDirectories order is returned, and that order is
                // not guaranteed to be sorted, so duplicate file names may resolve differently on
                // different systems.
                if (!string.IsNullOrEmpty(discoveredTexture))
                    return discoveredTexture;
            }

            // Null means neither this directory nor any searched subdirectory holds the file.
            return null;
        }
    }
}
