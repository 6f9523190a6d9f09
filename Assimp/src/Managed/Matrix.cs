using System.Runtime.InteropServices;

namespace Assimp.Managed
{
    /// <summary>
    /// The Matrix is a managed implementation of aiMatrix4x4
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Matrix
    {
        /// <summary>
        /// Sequential layout of sixteen floats, row by row, so it can be read straight from a
        /// native matrix pointer.
        /// </summary>
        public float a1, a2, a3, a4;
        public float b1, b2, b3, b4;
        public float c1, c2, c3, c4;
        public float d1, d2, d3, d4;
    }
}
