/*
 * Mirrors one native animation channel: a node name plus a count and pointer for each of the three
 * key arrays, which Animation reads with Helper.
 */
using System;

namespace Assimp.Unmanaged
{
    public struct Channel {
        public string mNodeName;
    public uint mNumPositionKeys;
    public IntPtr mPositionKeys;
    public uint mNumRotationKeys;
    public IntPtr mRotationKeys;
    public uint mNumScalingKeys;
    public IntPtr mScalingKeys;

    /// <summary>
    /// Resets this copy only; the key arrays the pointers referred to are not freed.
    /// </summary>
    public void Delete()
    {
        mNodeName = null;
        mNumPositionKeys = 0;
        mPositionKeys = IntPtr.Zero;
        mNumRotationKeys = 0;
        mRotationKeys = IntPtr.Zero;
        mNumScalingKeys = 0;
        mScalingKeys = IntPtr.Zero;
    }
    }
}
