using System;
using System.Runtime.InteropServices;

namespace Assimp.Unmanaged
{
    /// <summary>
    /// Native mesh layout; field order and types must match the native struct for PtrToStructure to
    /// work.
    /// </summary>
    public struct Mesh
    {
        /// <summary>
        /// Name of the mesh
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)] public string name;

        /// <summary>
        /// Total vertices in the mesh
        /// </summary>
        public uint numVertices;

        /// <summary>
        /// Pointer for vertices array
        /// </summary>
        public IntPtr vertices;

        /// <summary>
        /// Total indices in the mesh
        /// </summary>
        public uint numIndices;

        /// <summary>
        /// Pointer for indices array
        /// </summary>
        public IntPtr indices;

        /// <summary>
        /// Total bones in the mesh
        /// </summary>
        public uint numMeshBones;

        /// <summary>
        /// Pointer for mesh bones array
        /// </summary>
        public IntPtr meshBones;

        /// <summary>
        /// Material indexing for Material in Model/Scene
        /// </summary>
        public uint materialIndex;

        /// <summary>
        /// Clears the fields only; the memory behind the pointers is not freed here.
        /// </summary>
        public void Reset()
        {
            name = "";
            numVertices = 0;
            vertices = IntPtr.Zero;
            numIndices = 0;
            indices = IntPtr.Zero;
            numMeshBones = 0;
            meshBones = IntPtr.Zero;
            materialIndex = 0;
        }
    };
}
