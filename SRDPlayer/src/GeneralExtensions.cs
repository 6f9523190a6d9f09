/*
 * Helpers that read translation, rotation and scale out of a Matrix4x4, reset a transform's local
 * state, add to a collection and return the item, clamp vectors per axis, format byte counts and
 * step a float through a wrapping range.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GeneralExtensions
{
    public static Vector3 GetPosition(this Matrix4x4 matrix) => matrix.GetColumn(3);
    /// <summary>
    /// Column 2 serves as forward and column 1 as up, and LookRotation uses only their directions,
    /// so scale in those columns does not alter the rotation.
    /// </summary>
    public static Quaternion GetRotation(this Matrix4x4 matrix) => Quaternion.LookRotation(matrix.GetColumn(2), matrix.GetColumn(1));
    public static Vector3 GetScale(this Matrix4x4 matrix) => new Vector3(
        matrix.GetColumn(0).magnitude,
        matrix.GetColumn(1).magnitude,
        matrix.GetColumn(2).magnitude
    );
    
    public static void LocalReset(this Transform transform)
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale    = Vector3.one;
    }

    public static T AddAndGet<T>(this IList<T> list, T item)
    {
        list.Add(item);
        
        return item;
    }

    public static T AddAndGet<T>(this HashSet<T> hashset, T item)
    {
        // A duplicate is ignored by HashSet.Add, yet the passed item is still returned.
        hashset.Add(item);
        
        return item;
    }
    
    public static Vector3 Clamp(this Vector3 value, Vector3 min, Vector3 max)
    {
        return new Vector3(
            Mathf.Clamp(value.x, min.x, max.x),
            Mathf.Clamp(value.y, min.y, max.y),
            Mathf.Clamp(value.z, min.z, max.z)
        );
    }

    public static string ToBytesCount(this long bytes, bool isISO = true) 
    {
        int divisor = isISO ? 1024 : 1000;
        string postfix = "B";
        
        if(bytes < divisor) {
            return $"{bytes} {postfix}";
        }

        // exp is the largest power of the divisor not above bytes: 1,500,000 with 1024 gives a log
        // ratio near 2.06, so exp 2, letter M, and "1.43 MiB".
        int exp = (int) (System.Math.Log(bytes) / System.Math.Log(divisor));
        
        return $"{bytes / System.Math.Pow(divisor, exp):##.##} " +
               $"{"KMGTPEZY"[exp - 1]}{(isISO ? "i" : "")}{postfix}";
    }
    
    /// <summary>
    /// Wraps to min only once value has already reached max: with step 0.5 and max 1, 0.75 becomes
    /// 1.25.
    /// </summary>
    public static float Loop(this float value, float min, float max, float step)
    {
        if (value >= max)
        {
            return min;
        }
        
        return value + step;
    }
    
    /// <summary>
    /// Wraps before exceeding max: with step 0.5 and max 1, 0.75 becomes min.
    /// </summary>
    public static float LoopNext(this float value, float min, float max, float step)
    {
        if (value + step > max)
        {
            return min;
        }
        
        return value + step;
    }
}
