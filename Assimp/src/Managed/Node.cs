using System;

namespace Assimp.Managed
{
    /// <summary>
    /// Managed scene graph node; children and meshIndices are empty arrays, never null, when a
    /// native node has none.
    /// </summary>
    public class Node
    {
        /// <summary>
        /// Name for this node
        /// </summary>
        public string name;
        /// <summary>
        /// Parent for this node
        /// </summary>
        public Node parentNode;
        /// <summary>
        /// Array for this node's children nodes
        /// </summary>
        public Node[] children;
        /// <summary>
        /// Array of mesh indexing for this node
        /// </summary>
        public uint[] meshIndices;
        /// <summary>
        /// Transformation matrix for this node wrt model origin
        /// </summary>
        public Matrix localTransform;
        /// <summary>
        /// Bone flag to check if this node is a bone in a armature
        /// </summary>
        public bool isBone;
        /// <summary>
        /// Path for node wrt model
        /// </summary>
        public string relativePath;
    };
}
