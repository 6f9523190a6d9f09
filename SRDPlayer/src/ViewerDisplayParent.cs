using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Parent of the models shown in single view, dioramas and demo play. Each model gets one entry in
/// ModelGameObjectList and, at the same index, its fitted scale and position in ModelRefScale and
/// ModelRefPosition. In a diorama the selection is either this parent (flag_SelectVDP) or the
/// model at SelectedGameObjectIndex, named by SelectedGameObject.
/// </summary>
public class ViewerDisplayParent : Singleton<ViewerDisplayParent>
{
    public List<GameObject> ModelGameObjectList = new List<GameObject>();
    public Dictionary<GameObject, Renderer[]> renderersDict = new Dictionary<GameObject, Renderer[]>();
    public List<Vector3> ModelRefScale = new List<Vector3>();
    public List<Vector3> ModelRefPosition = new List<Vector3>();

    public string SelectedGameObject;
    public int SelectedGameObjectIndex;
    public bool flag_SelectVDP;
    public bool ModelAutoRotateState;
    public bool realsize;

    public GameObject ViewerDisplayParentGameObject => gameObject;

    /// <summary>
    /// Pose of each diorama model as loaded or last saved, by model index.
    /// </summary>
    private readonly List<Vector3> initScales = new List<Vector3>();
    private readonly List<Vector3> initPositions = new List<Vector3>();
    private readonly List<Quaternion> initRotations = new List<Quaternion>();

    private Vector3 parentPosition;
    private Quaternion parentRotation;
    private Vector3 parentScale;

    private void Awake()
    {
        parentPosition = transform.localPosition;
        parentRotation = transform.localRotation;
        parentScale = transform.localScale;
    }

    /// <summary>
    /// Viewer copy of a sample model: a clone of its grid object, with the default rotation of the
    /// sample kept in ModelViewerScenePrefabHandler.prefabEuler.
    /// </summary>
    public void LoadAndGenerateGameObject(PrefabDataHandler prefab)
    {
        GameObject model = Instantiate(prefab.gameObject, transform);
        model.transform.localPosition = Vector3.zero;
        model.transform.localScale = Vector3.one;
        model.SetActive(true);

        ModelViewerScenePrefabHandler.prefabEuler[prefab.ModelName] = prefab.transform.localEulerAngles;
        model.AddComponent<ModelViewerScenePrefabHandler>().prefabData = prefab;
        ModelTransformationHandler transformationHandler = GetOrAdd<ModelTransformationHandler>(model);
        ModelOrientationHandler orientationHandler = GetOrAdd<ModelOrientationHandler>(model);
        GetOrAdd<ModelAnimationDataHandler>(model);

        transformationHandler.refScale = Vector3.one * model.transform.localScale.x;
        transformationHandler.UpdateScaleValues();
        transformationHandler.initialPosition = model.transform.position;
        transformationHandler.initialRotation = model.transform.rotation;
        // The reference pose that orientation resets return to, as a fitted imported model sets it.
        orientationHandler.refScale = transformationHandler.refScale;
        orientationHandler.refPosition = transformationHandler.initialPosition;
        orientationHandler.refRotation = transformationHandler.initialRotation;

        ModelGameObjectList.Add(model);
        ModelRefScale.Add(model.transform.localScale);
        ModelRefPosition.Add(model.transform.position);
        renderersDict[model] = model.GetComponentsInChildren<Renderer>(true);
    }

    /// <summary>
    /// Viewer copy of an imported model, rebuilt from the data registered under its uuid. The
    /// handler fits it and adds its reference scale and position.
    /// </summary>
    public void LoadAndGenerateGameObject(ModelUUID uuid)
    {
        GameObject model = new GameObject(uuid.ModelName);
        model.transform.SetParent(transform, false);
        ModelGameObjectList.Add(model);
        model.AddComponent<ModelViewerSceneHandler>().Load(uuid);
        renderersDict[model] = model.GetComponentsInChildren<Renderer>(true);
    }

    private static T GetOrAdd<T>(GameObject model) where T : Component
    {
        T component = model.GetComponent<T>();
        return component ? component : model.AddComponent<T>();
    }

    public void ShowModel()
    {
        SetModelsActive(true);
    }

    public void HideModel()
    {
        SetModelsActive(false);
    }

    private void SetModelsActive(bool active)
    {
        foreach (GameObject model in ModelGameObjectList)
        {
            if (model)
            {
                model.SetActive(active);
            }
        }
    }

    public void SetModelInitData(Vector3 scale, Vector3 position, Quaternion rotation)
    {
        initScales.Add(scale);
        initPositions.Add(position);
        initRotations.Add(rotation);
    }

    public void ClearModelInitData()
    {
        initScales.Clear();
        initPositions.Clear();
        initRotations.Clear();
    }

    public void ResetPositionAndScaleVDP()
    {
        transform.localPosition = parentPosition;
        transform.localRotation = parentRotation;
        transform.localScale = parentScale;
    }

    /// <summary>
    /// Puts one diorama model back to its loaded or saved pose, else to its fitted pose.
    /// </summary>
    public void ResetPositionAndScaleForDiorama(int index)
    {
        Transform model = ModelGameObjectList[index].transform;
        if (index < initScales.Count)
        {
            model.SetPositionAndRotation(initPositions[index], initRotations[index]);
            model.localScale = initScales[index];
        }
        else
        {
            model.SetPositionAndRotation(ModelRefPosition[index], Quaternion.identity);
            model.localScale = ModelRefScale[index];
        }
    }

    public void ClearModelsDataInDiorama()
    {
        ModelRefScale.Clear();
        ModelRefPosition.Clear();
        ClearModelInitData();
        SelectedGameObjectIndex = 0;
        SelectedGameObject = null;
    }

    /// <summary>
    /// Switches the shown model between its real size (scale 1, the file's units) and its fitted
    /// size.
    /// </summary>
    public void SwitchRealScale()
    {
        realsize = !realsize;
        ModelGameObjectList[SelectedGameObjectIndex].transform.localScale =
            realsize ? Vector3.one : ModelRefScale[SelectedGameObjectIndex];
    }

    public void SelectNextModelInDiorama()
    {
        SelectModel((SelectedGameObjectIndex + 1) % ModelGameObjectList.Count);
    }

    public void SelectPrevModelInDiorama()
    {
        SelectModel((SelectedGameObjectIndex - 1 + ModelGameObjectList.Count) % ModelGameObjectList.Count);
    }

    /// <summary>
    /// Moves, rotations and scaling then act on this parent, so on the whole diorama.
    /// </summary>
    public void SelectVDParentInDiorama()
    {
        flag_SelectVDP = true;
        SelectedGameObject = gameObject.name;
    }

    public void SelectVDChildInDiorama()
    {
        flag_SelectVDP = false;
        if (ModelGameObjectList.Count > 0)
        {
            SelectModel(Mathf.Clamp(SelectedGameObjectIndex, 0, ModelGameObjectList.Count - 1));
        }
    }

    private void SelectModel(int index)
    {
        SelectedGameObjectIndex = index;
        SelectedGameObject = ModelGameObjectList[index].name;
    }
}
