/*
 * Serializable record of a content item: layout data, name, file timestamp, size, extension and
 * kind flags.
 */
using UnityEngine;
using System;

[Serializable]
public class ContentHandleDescriptor
{
    public LayoutDataTuple dataTuple;
    public string modelName;
    public DateTime lastModifiedTime;
    public long fileSize;

    public string extension;
    public bool isPrefab = false;
    public bool isDiorama = false;
}
