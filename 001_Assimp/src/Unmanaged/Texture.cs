using System;
using System.Runtime.InteropServices;

namespace Assimp.Unmanaged
{
    /// <summary>
    /// Native texture layout; the field order has to match the native struct.
    /// </summary>
    public struct Texture
    {
        /// <summary>
        /// Name of the texture
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)] public string name;

        /// <summary>
        /// Type string, one of Model's texture type names ("texture_diffuse", ...)
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)] public string type;

        /// <summary>
        /// Path of an external texture, relative to the model's folder
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)] public string path;

        /// <summary>
        /// Size of the embedded texture data behind pixels
        /// </summary>
        public uint sizeInBytes;

        /// <summary>
        /// Pointer to the embedded texture data (the compressed file or raw texels)
        /// </summary>
        public IntPtr pixels;
    }
}
