/*
 * Copies a contiguous native array of structs into a new managed array.
 */
using System;
using System.Runtime.InteropServices;

namespace Assimp
{
    public static class Helper
    {
        public static void MarshalUnmananagedArrayToStruct<T>(IntPtr unmanagedArray, uint length, out T[] managedArray)
        {
            var size = Marshal.SizeOf(typeof(T));
            managedArray = new T[length];

            for (uint i = 0; i < length; i++)
            {
                // Element i is read at base + i * Marshal.SizeOf(T); for a 12-byte struct, element
                // 3 starts at byte 36. A length of 0 reads no memory.
                IntPtr ins = new System.IntPtr(unmanagedArray.ToInt64() + (i * size));
                managedArray[i] = Marshal.PtrToStructure<T>(ins);
            }
        }
    }
}
