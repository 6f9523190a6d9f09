/*
 * Serializable records of a model's saved orientation, collected in OrientationSaveList;
 * ResetPositionAndScale matches them by Name for prefabs and Filepath otherwise, filtered by
 * IsPrefab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class OrientationSaveData
{ 
    public string UUID;
    public string Name;
    public string Filepath;
    public string GameObjectName;
    public bool IsPrefab;
    public bool IsDiorama;
    /// <summary>
    /// Stored as uint and cast back to AxisOrientation on load.
    /// </summary>
    public uint ForwardAxis;
    public uint UpAxis;
    public SerializableVector3 RefPosition;
    public SerializableQuaternion RefRotation;
    public SerializableVector3 RefScale;
}

[Serializable]
public class OrientationSaveList
{
	[SerializeField] 
	public List<OrientationSaveData> DataList = new();
}
