/*
 * Keeps transform snapshots in memory, keyed by GameObject name. SaveTRS records an object's world
 * position, world rotation and local scale, and AssignTransformValues copies a stored snapshot
 * onto another object given that name.
 */
using System.Collections.Generic;
using UnityEngine;

public class KeepCameraData : Singleton<KeepCameraData>
{
    /// <summary>
    /// Keys are object names, so objects sharing a name share one entry, and the latest save
    /// replaces the earlier one.
    /// </summary>
    public Dictionary<string, TransformData> keepDataDictionary = new Dictionary<string, TransformData>();

    public class TransformData
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;
    }

    private void AddToDictionary(string objectName, GameObject gameObject)
    {
        TransformData transformData = new TransformData
        {
            position = gameObject.transform.position,
            rotation = gameObject.transform.rotation,
            scale = gameObject.transform.localScale
        };

        if (keepDataDictionary.ContainsKey(objectName))
        {
            keepDataDictionary[objectName] = transformData;
        }
        else
        {
            keepDataDictionary.Add(objectName, transformData);
        }
    }

    public void SaveTRS(GameObject currentObj)
    {
        if (currentObj == null){
            return;
        }
        
        string objectName = currentObj.name;
        AddToDictionary(objectName, currentObj);
    }
    public void AssignTransformValues(string modelName, GameObject modelGO)
    {
        // A missing name leaves modelGO unchanged and only logs a warning.
        if (keepDataDictionary.ContainsKey(modelName))
        {
            TransformData transformData = keepDataDictionary[modelName];

            Transform objectTransform = modelGO.transform;
            objectTransform.position = transformData.position;
            objectTransform.rotation = transformData.rotation;
            objectTransform.localScale = transformData.scale;
        }
        else
        {
            Debug.LogWarning($"Object with name '{modelName}' does not exist in the dictionary.");
        }
    }

    public void ClearKeepData(){
        keepDataDictionary.Clear();
        if(Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count != 0){
            // Sets the last slot to null rather than removing it, so the list keeps its count.
            Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count-1]=null;
        }
    }
}
