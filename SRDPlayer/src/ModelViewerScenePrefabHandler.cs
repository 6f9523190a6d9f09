using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Viewer counterpart of a sample (prefab) model, beside its ModelOrientationHandler. Like
/// ModelViewerSceneHandler it leaves with the viewer when the grid scene comes back.
/// </summary>
public class ModelViewerScenePrefabHandler : MonoBehaviour
{
    /// <summary>
    /// Default rotation of each sample model, by model name.
    /// </summary>
    public static Dictionary<string, Vector3> prefabEuler = new Dictionary<string, Vector3>();

    public PrefabDataHandler prefabData;

    private void OnEnable()
    {
        SwitchScene.OnGridSceneLoaded += Delete;
    }

    private void OnDisable()
    {
        SwitchScene.OnGridSceneLoaded -= Delete;
    }

    private void Delete()
    {
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        Singleton<ViewerDisplayParent>.Instance.renderersDict.Remove(gameObject);
        Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Remove(gameObject);
    }
}
