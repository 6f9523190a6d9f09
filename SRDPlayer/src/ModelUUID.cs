/*
 * Wraps a Guid as the key for a model. Each new instance gets a fresh Guid, and its properties
 * look up this instance in the ModelDataRegistry maps. The == and != operators compare Guids, but
 * Equals and GetHashCode keep the object defaults, so dictionary lookups match by reference. A
 * second instance holding the same Guid does not find the first one's entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ModelUUID
{
    /// <summary>
    /// The bool conversion treats any instance whose Guid equals this one's as "no model".
    /// </summary>
    public static readonly ModelUUID Empty = new ModelUUID() { nativeUUID = Guid.Empty };

    private Guid nativeUUID;

    public ModelUUID()
    {
        nativeUUID = Guid.NewGuid();
    }

    public string ModelName { get { return ModelDataRegistry.modelStateMap[this].modelname; } }

    public string FilePath { get { return ModelDataRegistry.modelStateMap[this].filepath; } }

    public string Extension { get { return ModelDataRegistry.modelStateMap[this].extension; } }

    public uint Polycount { get { return ModelDataRegistry.modelStateMap[this].polyCount; } }

    /// <summary>
    /// The unchecked uint-to-int cast wraps large counts: 3,000,000,000 becomes -1,294,967,296.
    /// </summary>
    public int PolycountInt { get { return (int)ModelDataRegistry.modelStateMap[this].polyCount; } }

    public bool HasAnimation { get { return ModelDataRegistry.modelStateMap[this].hasAnimation; } }

    public DateTime LastModifiedTime { get { return ModelDataRegistry.modelStateMap[this].lastModifiedTime; } }

    /// <summary>
    /// ToBinary packs the DateTime and its Kind into a long that DateTime.FromBinary can restore.
    /// </summary>
    public long LastModifiedTimeBinary { get { return LastModifiedTime.ToBinary(); } }

    public long FileSize { get { return ModelDataRegistry.modelStateMap[this].fileSize; } }

    public bool RootMotionOverride { get { return ModelDataRegistry.modelStateMap[this].rootMotionOverride; } }

    public Node RootNode { get { return ModelDataRegistry.modelStateMap[this].rootNode; } }

    public Node Hip { get { return ModelDataRegistry.modelStateMap[this].hip; } }

    public Vector3 Position { get { return ModelDataRegistry.modelStateMap[this].position; } }

    public Vector3 Rotation { get { return ModelDataRegistry.modelStateMap[this].rotation; } }

    public Vector3 Scale { get { return ModelDataRegistry.modelStateMap[this].scale; } }

    public Category Category { get { return ModelDataRegistry.modelStateMap[this].category; } }

    public bool IsUnlit { get { return ModelDataRegistry.modelStateMap[this].isUnlit; } }

    public Bounds Bounds { get { return ModelDataRegistry.modelStateMap[this].bounds; } }

    public List<Material> Materials { get { return ModelDataRegistry.modelMaterialMap[this]; } }

    /// <summary>
    /// Returns clip 0. It throws UnityException when HasAnimation is false, and an index error when
    /// the flag is set but the list is empty.
    /// </summary>
    public AnimationClip FirstEmbeddedAnimation
    {
        get
        {
            if (this.HasAnimation)
                return ModelDataRegistry.modelAnimationMap[this][0];
            else
                throw new UnityException("No animations present. Invalid operation is performed.");
        }
    }

    public override string ToString()
    {
        return nativeUUID.ToString();
    }

    /// <summary>
    /// Changes this instance's Guid in place. Guid.Parse throws on null or malformed text.
    /// </summary>
    public void FromString(string uuidString)
    {
        nativeUUID = Guid.Parse(uuidString);
    }

    /// <summary>
    /// Both operands are dereferenced, so comparing with a null ModelUUID throws
    /// NullReferenceException.
    /// </summary>
    public static bool operator ==(ModelUUID uuid1, ModelUUID uuid2)
    {
        return uuid1.nativeUUID == uuid2.nativeUUID;
    }

    public static bool operator !=(ModelUUID uuid1, ModelUUID uuid2)
    {
        return uuid1.nativeUUID != uuid2.nativeUUID;
    }

    public static bool operator ==(ModelUUID uuid1, Guid uuid2)
    {
        return uuid1.nativeUUID == uuid2;
    }

    public static bool operator !=(ModelUUID uuid1, Guid uuid2)
    {
        return uuid1.nativeUUID != uuid2;
    }

    public static implicit operator bool(ModelUUID uuid)
    {
        // The cast to object keeps the null check from calling the overloaded == operator, which
        // would dereference null.
        if ((object)uuid == null || uuid == ModelUUID.Empty)
            return false;
        return true;
    }
}
