using System;

namespace Assimp.Managed
{
    /// <summary>
    /// materialIndex indexes Model.materials, which keeps the native material order.
    /// </summary>
    public struct Mesh
    {
        /// <summary>
        /// Name of the mesh
        /// </summary>
        public string name;

        /// <summary>
        /// Array of vertices that carries mesh data
        /// </summary>
        public Vertex[] vertices;

        /// <summary>
        /// Array of indices that carries mesh face data
        /// </summary>
        public uint[] indices;

        /// <summary>
        /// Array of bones for mesh to create an armature
        /// </summary>
        public MeshBone[] meshBones;

        /// <summary>
        /// Index of the material in Model/Scene to get flags for Mesh
        /// </summary>
        public uint materialIndex;
    };

}
