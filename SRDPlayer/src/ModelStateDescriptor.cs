/*
 * Per-model record of file metadata, node references, category and transform, which ModelUUID's
 * properties read through ModelDataRegistry.modelStateMap. category starts as SCANNED.
 */
using System;
using UnityEngine;

[Serializable]
public class ModelStateDescriptor
{
    public string modelname;
    public string filepath;
    public string extension;
    public uint polyCount;
    public bool hasAnimation;
    public DateTime lastModifiedTime;
    public long fileSize;
    public bool rootMotionOverride;
    public bool isUnlit;
    public Node rootNode;
    public Node hip;
    public Category category = Category.SCANNED;
    public Vector3 position;
    public Vector3 rotation;
    public Vector3 scale;
    public Bounds bounds;
}
