/*
 * Converts Assimp.Managed vectors and matrices into Unity's Vector, Color, Quaternion and
 * Matrix4x4 types by copying components one to one.
 */
using UnityEngine;

public static class AssimpExtensions
{
    public static Vector2 ToUnityVector(this Assimp.Managed.Vector2 vector)
    {
        return new Vector2(
            vector.x,
            vector.y
        );
    }

    public static Vector3 ToUnityVector(this Assimp.Managed.Vector3 vector)
    {
        return new Vector3(
            vector.x,
            vector.y,
            vector.z
        );
    }

    public static Vector4 ToUnityVector(this Assimp.Managed.Vector4 vector)
    {
        return new Vector4(
            vector.x,
            vector.y,
            vector.z,
            vector.w
        );
    }

    /// <summary>
    /// Unity's three-argument Color constructor fills alpha with 1, so colors from three components
    /// are fully opaque.
    /// </summary>
    public static Color ToColor(this Assimp.Managed.Vector3 color)
    {
        return new Color(
            color.x,
            color.y,
            color.z
        );
    }

    public static Color ToColor(this Assimp.Managed.Vector4 color)
    {
        return new Color(
            color.x,
            color.y,
            color.z,
            color.w
        );
    }

    /// <summary>
    /// Components are copied x to x through w to w, with no reordering or normalization.
    /// </summary>
    public static Quaternion ToQuaternion(this Assimp.Managed.Vector4 quaternion)
    {
        return new Quaternion(
            quaternion.x,
            quaternion.y,
            quaternion.z,
            quaternion.w
        );
    }

    public static Matrix4x4 ToUnityMatrix(this Assimp.Managed.Matrix matrix)
    {
        // Each lettered source row is loaded as a Unity column, then transposed back into a row,
        // so a1..a4 become Unity's row 0; for example a4 lands in m03, the translation x slot that
        // GetPosition reads.
        Vector4 column1 = new Vector4(matrix.a1, matrix.a2, matrix.a3, matrix.a4);
        Vector4 column2 = new Vector4(matrix.b1, matrix.b2, matrix.b3, matrix.b4);
        Vector4 column3 = new Vector4(matrix.c1, matrix.c2, matrix.c3, matrix.c4);
        Vector4 column4 = new Vector4(matrix.d1, matrix.d2, matrix.d3, matrix.d4);
        return new Matrix4x4(column1, column2, column3, column4).transpose;
    }
}
