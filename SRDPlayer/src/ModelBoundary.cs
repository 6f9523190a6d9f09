/*
 * Computes an axis-aligned bounding box from a vertex array in one pass. It tracks the smallest
 * and largest x, y and z seen, then derives the center and size from those extremes. The caller
 * gathers the vertices first.
 */
using UnityEngine;
using UnityEngine.UI;
using static Model;
using static SRD.Core.SRDCameras;
using System;

public struct ModelBoundary
{
    public Vector3 center;
    public Vector3 size;
    public float xMin;
    public float xMax;
    public float yMin;
    public float yMax;
    public float zMin;
    public float zMax;

    //사전에 꼭짓점 데이터들만 찾은 다음에
    //ModelBoundary.Calculate(꼭짓점 데이터들);
    public static ModelBoundary Calculate(Vector3[] vertices)
    {
        //먼저 꼭짓점을 돌면서 최소, 최대값을 찾는다.

        //x축들 중 최소, 최대
        float xMin = float.MaxValue;
        float xMax = float.MinValue;

        //y축들 중 최소, 최대
        float yMin = float.MaxValue;
        float yMax = float.MinValue;

        //z축들 중 최소, 최대
        float zMin = float.MaxValue;
        float zMax = float.MinValue;

        foreach (var vertex in vertices)
        {
            if (vertex.x < xMin) xMin = vertex.x;
            if (vertex.y < yMin) yMin = vertex.y;
            if (vertex.z < zMin) zMin = vertex.z;

            if (vertex.x > xMax) xMax = vertex.x;
            if (vertex.y > yMax) yMax = vertex.y;
            if (vertex.z > zMax) zMax = vertex.z;
        }

        // Center is the midpoint and size is the extent on each axis, both rounded to five
        // decimals, while the min/max fields keep the raw values. For example, x values -1 and 3
        // give center x 1 and size x 4. An empty array leaves each min at float.MaxValue and each
        // max at float.MinValue, so the center is zero and the size is negative infinity.
        Vector3 center = new Vector3(
            MathF.Round((xMax + xMin) / 2f, 5),
            MathF.Round((yMax + yMin) / 2f, 5),
            MathF.Round((zMax + zMin) / 2f, 5)
        );

        return new ModelBoundary
        {
            center = center,
            size = new Vector3(
            MathF.Round(xMax - xMin, 5),
            MathF.Round(yMax - yMin, 5),
            MathF.Round(zMax - zMin, 5)
            ),
            xMin = xMin,
            xMax = xMax,
            yMin = yMin,
            yMax = yMax,
            zMin = zMin,
            zMax = zMax
        };
    }

}
