/*
 * Plain containers with public fields and no logic: one holds a named mesh as flat number arrays,
 * one holds a few material settings, and one pairs a thumbnail object with its triangle count and
 * its creation, save and load times.
 */
using UnityEngine;

public class MeshData
{
    public string name;

    /// <summary>
    /// Components are stored flat with no stride recorded, so whoever writes and reads them must
    /// agree on how many values make one vertex.
    /// </summary>
    public float[] vertices;
    public float[] normals;
    public float[] tangets;
    public int[] triangles;
    public float[] colors;

    public float[] uv;
    public float[] uv2;
    public float[] uv3;
    public float[] uv4;
    public float[] uv5;
    public float[] uv6;
    public float[] uv7;
    public float[] uv8;
}

public class MaterialData
{
    public float smoothness;
    public float metallic;
    public float size;
    public Vector3 offset;
    public float frames;
    public float alphaClipThreshold;
}

public class ThumbnailData
{
    public GameObject thumbnail;
    public int numberOfTriangles;
    public float timeToCreateThumbnail;
    public float timeToSaveThumbnail;
    public float timeToLoadThumbnail;
    public ThumbnailData() { }
    public ThumbnailData(GameObject _thumbnail, int _numberOfTriangles, float _timeToCreateThumbnail, float _timeToSaveThumbnail, float _timeToLoadThumbnail)
    {
        thumbnail = _thumbnail;
        numberOfTriangles = _numberOfTriangles;
        timeToCreateThumbnail = _timeToCreateThumbnail;
        timeToSaveThumbnail = _timeToSaveThumbnail;
        timeToLoadThumbnail = _timeToLoadThumbnail;
    }
}
