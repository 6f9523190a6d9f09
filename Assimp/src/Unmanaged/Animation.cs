/*
 * Mirrors the native animation header that Animation.FetchAnimation reads by pointer, so the field
 * order must match the native layout.
 */
using System;

namespace Assimp.Unmanaged
{
    public struct Animation
    {
        public string mName;
        public float mDuration;
        public float mTicksPerSecond;
        public uint mNumChannels;
        public IntPtr mChannels;

        /// <summary>
        /// Clears this copy's fields only; no native memory is freed.
        /// </summary>
        public void Delete()
        {
            mName = null;
            mDuration = 0.0f;
            mTicksPerSecond = 0.0f;
            mChannels = IntPtr.Zero;
            mNumChannels = 0;
        }
    }
}
