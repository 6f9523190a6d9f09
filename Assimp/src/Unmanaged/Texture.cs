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
        /// Path of the texture as the model file gives it (external ones relative to the model's
        /// folder, with '/' separators)
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)] public string path;

        /// <summary>
        /// Size in bytes of the data behind pixels
        /// </summary>
        public uint sizeInBytes;

        /// <summary>
        /// Image file bytes: an embedded texture's file (raw texels come as a TGA file); when the model
        /// has embedded textures, external files are read into it too
        /// </summary>
        public IntPtr pixels;
    }
}
