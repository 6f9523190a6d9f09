/*
 * Tests whether a flag set contains every bit of the combined specular-gloss or metalness-gloss
 * masks, rather than just one of those bits.
 */
using UnityEngine;

public static class MaterialExtensions
{
    public static bool HasSpecAndGloss(this MaterialMapFlags flags)
    {
        return (flags & MaterialMapFlags.HasSpecularAndGlossinessMap) == MaterialMapFlags.HasSpecularAndGlossinessMap;
    }

    public static bool HasMetalAndGloss(this MaterialMapFlags flags)
    {
        return (flags & MaterialMapFlags.HasMetalnessAndGlossinessMap) == MaterialMapFlags.HasMetalnessAndGlossinessMap;
    }
}
