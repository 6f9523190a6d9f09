/*
 * Extension methods that measure a RectTransform in world space and read or set its offset from
 * its parent's edges, as seen from one chosen corner. GetWorldBounds builds an axis-aligned box
 * from the four world corners, and the other two methods compare that box with the parent's box.
 * The parent must be a RectTransform, since it is cast directly. SetRelativePosition moves the
 * world position so that GetRelativePosition with the same corner returns pos.
 */
using System;
using System.Linq;
using UnityEngine;

/// referce: https://forum.unity.com/threads/error-cs0854-auto-property-initializers-array-initialisers-required.748763/#post-4929009
/// A set of RectTransform related APIs.
/// You need the .NET 4 Scripting Runtime to use.
/// https://docs.unity3d.com/2019.4/Documentation/Manual/ScriptingRuntimeUpgrade.html
public static class RectTransformUtil
{
    /// <summary>
    /// Returns world space bounds.
    /// https://forum.unity.com/threads/getting-world-bounds-of-recttransform-in-received-event.504566/#post-3293522
    /// </summary>
    public static Bounds GetWorldBounds(this RectTransform rectTransform)
    {
        // The center is the average of the corners, and the size spans min to max on x and y with
        // z fixed at 1; for example, corners (0,0), (4,0), (4,2), (0,2) give center (2,1) and size
        // (4,2,1). A rotated rect gets the box that encloses it.
        var v = new Vector3[4];
        rectTransform.GetWorldCorners(v);
        var center = v.Aggregate(Vector3.zero, (current, corner) => current + corner) /
                     v.Length;
        var size = new Vector3(
            v.Max(corner => corner.x) - v.Min(corner => corner.x),
            v.Max(corner => corner.y) - v.Min(corner => corner.y),
            1);
        return new Bounds(center, size);
    }

    
    /// <summary>
    /// Offsets are in world units: y is measured from the parent's top or bottom edge, and x from
    /// its left or right edge. For example, with the parent spanning x 0 to 10 and the child 2 to
    /// 5, LeftTop gives x = 2 and RightTop gives x = 5.
    /// </summary>
    public static Vector2 GetRelativePosition(this RectTransform rectTransform, Corner corner)
    {
        // Parent rect bounds in world space.
        var parentBounds = ((RectTransform)rectTransform.parent).GetWorldBounds();
        // Rect bounds in world space.
        var bounds = rectTransform.GetWorldBounds();
        var pos = Vector2.zero;
        switch (corner)
        {
            case Corner.LeftTop:
            case Corner.RightTop:
                pos.y = parentBounds.max.y - bounds.max.y;
                break;
            case Corner.LeftBottom:
            case Corner.RightBottom:
                pos.y = bounds.min.y - parentBounds.min.y;
                break;
            default:
                // Any Corner value other than the four handled throws.
                throw new ArgumentOutOfRangeException(nameof(corner), corner, null);
        }

        switch (corner)
        {
            case Corner.LeftTop:
            case Corner.LeftBottom:
                pos.x = bounds.min.x - parentBounds.min.x;
                break;
            case Corner.RightTop:
            case Corner.RightBottom:
                pos.x = parentBounds.max.x - bounds.max.x;
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(corner), corner, null);
        }

        return pos;
    }

    
    /// <summary>
    /// Shifts the current position by the gap between the present and the wanted offset. For
    /// example, with parent min x 0, child min x 2 and pos.x 5 using LeftTop, position.x changes by
    /// 0 - 2 + 5 = 3, moving the left edge to 5.
    /// </summary>
    public static void SetRelativePosition(this RectTransform rectTransform, Vector2 pos, Corner corner)
    {
        // Parent rect bounds in world space.
        var parentBounds = ((RectTransform)rectTransform.parent).GetWorldBounds();
        // Rect bounds in world space.
        var bounds = rectTransform.GetWorldBounds();
        var position = rectTransform.position;
        switch (corner)
        {
            case Corner.LeftTop:
            case Corner.RightTop:
                // Top corners leave the child's top edge pos.y below the parent's top; bottom
                // corners leave its bottom edge pos.y above the parent's bottom.
                position.y += parentBounds.max.y - bounds.max.y - pos.y;
                break;
            case Corner.LeftBottom:
            case Corner.RightBottom:
                position.y += parentBounds.min.y - bounds.min.y + pos.y;
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(corner), corner, null);
        }

        switch (corner)
        {
            case Corner.LeftTop:
            case Corner.LeftBottom:
                position.x += parentBounds.min.x - bounds.min.x + pos.x;
                break;
            case Corner.RightTop:
            case Corner.RightBottom:
                position.x += parentBounds.max.x - bounds.max.x - pos.x;
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(corner), corner, null);
        }

        // Writes the world position, so the pivot moves by the same amount as the bounds.
        rectTransform.position = position;
    }
}
