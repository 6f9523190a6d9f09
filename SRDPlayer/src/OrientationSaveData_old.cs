/*
 * Serializable record and list with OrientationSaveData's layout minus GameObjectName, IsDiorama
 * and RefRotation, so no rotation is stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class OrientationSaveData_old
{
    public string UUID;
    public string Name;
    public string Filepath;
    public bool IsPrefab;
    public uint ForwardAxis;
    public uint UpAxis;
    public SerializableVector3 RefPosition;
    public SerializableVector3 RefScale;
}

[Serializable]
public class OrientationSaveList_old
{
    [SerializeField] public List<OrientationSaveData_old> DataList = new();
}
