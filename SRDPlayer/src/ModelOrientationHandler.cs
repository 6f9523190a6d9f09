/*
 * Moves and scales its own transform from the translate and scale input events. It also keeps
 * reference scale, position and rotation for the last model in ViewerDisplayParent's list in step
 * with that model's ModelTransformationHandler. Handlers are attached in OnEnable and detached in
 * OnDisable, so events raised while disabled reach nothing here. ApplyPositionAndScale writes the
 * current transform into the references. ResetPositionAndScale reads them back from the first
 * matching saved entry, or falls back to default axes and rotation, then refreshes
 * ModelOrientationController's axis lists. Most methods index the model list at Count - 1, so it
 * must not be empty.
 */
using System;
using UnityEngine;

public class ModelOrientationHandler : Singleton<ModelOrientationHandler>
{
    /// <summary>
    /// Units per second for non-mouse input: only the sign of each input component is used, so one
    /// frame moves an axis by 0.05 × deltaTime, e.g. 0.001 at a 0.02 s frame.
    /// </summary>
    private static readonly float TRANSLATE_SPEED = 0.05f;

    /// <summary>
    /// Reference state written by ApplyPositionAndScale or loaded from save data, and read back by
    /// CachePositionAndScale and by the fallback path of ResetPositionAndScale.
    /// </summary>
    public Vector3 refScale;
    public Vector3 refPosition;
    public Quaternion refRotation;

    public static Action<Vector3, bool> OnTranslateInputEvent;
    public static Action<Vector3, bool> OnRotateInputEvent;
    public static Action<float, bool> OnScaleUpInputEvent;
    public static Action<float, bool> OnScaleDownInputEvent;

    private void OnEnable()
    {
        OnTranslateInputEvent += Translate;
        OnScaleUpInputEvent += ScaleUp;
        OnScaleDownInputEvent += ScaleDown;
    }

    private void OnDisable()
    {
        OnTranslateInputEvent -= Translate;
        OnScaleUpInputEvent -= ScaleUp;
        OnScaleDownInputEvent -= ScaleDown;
    }

    public void Translate(Vector3 input, bool _controllingByMouse)
    {
        if (_controllingByMouse == true)
        {
            // Mouse input arrives as a position delta and is added unchanged.
            transform.localPosition += input;
        }
        else
        {
            // Each axis steps in the direction of its input sign; a zero component leaves that
            // axis where it is because Math.Sign returns 0.
            transform.localPosition = new Vector3(transform.localPosition.x + TRANSLATE_SPEED * Math.Sign(input.x) * Time.deltaTime,
                transform.localPosition.y + TRANSLATE_SPEED * Math.Sign(input.y) * Time.deltaTime,
                transform.localPosition.z + TRANSLATE_SPEED * Math.Sign(input.z) * Time.deltaTime);
        }
    }

    public void ScaleUp(float input, bool _controllingByMouse)
    {
        if (_controllingByMouse == true)
        {
            // Only the x component of the current scale is read, and the result goes to all three
            // axes, so a non-uniform scale becomes uniform. The step is the model's refScale.x
            // times the input, e.g. scale 1, refScale.x 2 and input 0.1 give (1.2, 1.2, 1.2).
            transform.localScale = Vector3.one *
                                   (transform.localScale.x + ViewerDisplayParent.Instance
                                       .ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>().refScale.x * input);
        }
        else
        {
            // Non-mouse input grows the scale by refScale.x per second whatever the input
            // magnitude; a negative input shrinks it instead.
            transform.localScale = Vector3.one *
                                   (transform.localScale.x + ViewerDisplayParent.Instance
                                       .ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>().refScale.x * Math.Sign(input) * Time.deltaTime);
        }
    }

    public void ScaleDown(float input, bool _controllingByMouse)
    {
        if (_controllingByMouse == true)
        {
            // Mirror of ScaleUp with subtraction; no lower limit is applied here.
            transform.localScale = Vector3.one *
                                   (transform.localScale.x - ViewerDisplayParent.Instance
                                       .ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>().refScale.x * input);
        }
        else
        {
            transform.localScale = Vector3.one *
                                   (transform.localScale.x - ViewerDisplayParent.Instance
                                       .ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>().refScale.x * Math.Sign(input) *
                                    Time.deltaTime);
        }
    }

    public void CachePositionAndScale()
    {
        // The transform is first put back to the currently stored references. Only afterwards are
        // refScale and refPosition replaced with the model's values, so the call restores the
        // previous state and primes the next one; refRotation is left as it was.
        transform.localScale = refScale;
        transform.position = refPosition;
        transform.localRotation = refRotation;
        refScale = ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>().refScale;
        refPosition = ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>().initialPosition;
    }

    /// <summary>
    /// Stores the current uniform scale, position and rotation on both this handler and the model
    /// before UpdateScaleValues reads them; the transform is then snapped back to the stored values.
    /// </summary>
    public void ApplyPositionAndScale()
    {
        // The chained assignment gives this handler and the model's ModelTransformationHandler the
        // same value, built from the x component only, e.g. a localScale of (2, 3, 2) is stored as
        // (2, 2, 2).
        ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>().refScale =
            refScale = Vector3.one * transform.localScale.x;
        
        ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>().initialPosition =
            refPosition = transform.position;
        ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>().initialRotation =
            refRotation = transform.rotation;
        ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>().UpdateScaleValues();
        transform.localScale = refScale;
        transform.position = refPosition;
        transform.rotation = refRotation;
    }

    public void RevertPositionAndScale()
    {
        // While a demo is playing or previewing, reverting does nothing; otherwise it resets
        // without switching menus.
        if (MenuController.Instance.ActiveMenuCategory == MenuCategory.DEMOPLAY ||
            MenuController.Instance.ActiveMenuCategory == MenuCategory.DEMOPREVIEW)
        {
            return;
        }

        ResetPositionAndScale(false);
    }

    public void RevertPositionAndScale(Quaternion _defaultLocalRotation)
    {
        if (MenuController.Instance.ActiveMenuCategory == MenuCategory.DEMOPREVIEW ||
            MenuController.Instance.ActiveMenuCategory == MenuCategory.DEMOPLAY)
        {
            return;
        }

        ResetPositionAndScale(false);
    }

    public void ResetPositionAndScale(bool _switchScene = true)
    {
        bool isFound = false;
        // Which of the two scene components sit on this object decides both the saved-entry key
        // and the fallback rotation; an object with neither can never match an entry.
        bool isPrefab = TryGetComponent(out ModelViewerScenePrefabHandler _prefabComponent);
        bool isModel = TryGetComponent(out ModelViewerSceneHandler _modelComponent);

        foreach (OrientationSaveData _data in ModelOrientationSerializer.Instance.DataBlob.DataList)
        {
            // An entry is only considered when its IsPrefab flag equals the object's kind; the
            // first entry passing the name or path test wins and the loop breaks.
            if (isPrefab == _data.IsPrefab)
            {
                // Prefabs match prefabData.ModelName against the saved Name; a null prefabData
                // skips this branch.
                if (isPrefab == true && _prefabComponent.prefabData != null && _prefabComponent.prefabData.ModelName == _data.Name)
                {
                    isFound = true;
                    // Edited and Reference axes are both overwritten from the stored uint values,
                    // so any unapplied edit is discarded.
                    ModelOrientationController.Instance.ForwardAxis = ModelOrientationController.Instance.ReferenceForwardAxis = (AxisOrientation)_data.ForwardAxis;
                    ModelOrientationController.Instance.UpAxis = ModelOrientationController.Instance.ReferenceUpAxis = (AxisOrientation)_data.UpAxis;
                    
                    var _modelTransformationHandler = ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>();
                    // Rotation is restored before scale, and scale before position;
                    // UpdateScaleValues runs right after the model's refScale is set, and
                    // ResetPosition is called last with the restored position.
                    refRotation = (Quaternion)_data.RefRotation;
                    transform.rotation = refRotation;
                    _modelTransformationHandler.initialRotation = refRotation;
                    
                    var _modelTransformationHandler2 = ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>();
                    refScale = (Vector3)_data.RefScale;
                    transform.localScale = refScale;
                    _modelTransformationHandler2.refScale = refScale;
                    ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>().UpdateScaleValues();
                    
                    var _modelTransformationHandler3 = ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>();
                    refPosition = (Vector3)_data.RefPosition;
                    _modelTransformationHandler3.initialPosition = refPosition;
                    ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>().ResetPosition(refPosition);
                    break;
                }

                // Loaded files match ModelReference.FilePath against the saved Filepath.
                if (isModel == true && _modelComponent.ModelReference.FilePath == _data.Filepath)
                {
                    isFound = true;
                    ModelOrientationController.Instance.ForwardAxis = ModelOrientationController.Instance.ReferenceForwardAxis = (AxisOrientation)_data.ForwardAxis;
                    ModelOrientationController.Instance.UpAxis = ModelOrientationController.Instance.ReferenceUpAxis = (AxisOrientation)_data.UpAxis;
                    transform.localRotation = (Quaternion)_data.RefRotation;
                    
                    var _modelTransformationHandler = ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>();
                    refRotation = (Quaternion)_data.RefRotation;
                    transform.rotation = refRotation;
                    _modelTransformationHandler.initialRotation = refRotation;
                    
                    var _modelTransformationHandler2 = ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>();
                    refScale = (Vector3)_data.RefScale;
                    transform.localScale = refScale;
                    _modelTransformationHandler2.refScale = refScale;
                    ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>().UpdateScaleValues();
                    
                    var _modelTransformationHandler3 = ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>();
                    refPosition = (Vector3)_data.RefPosition;
                    _modelTransformationHandler3.initialPosition = refPosition;
                    ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>().ResetPosition(refPosition);
                    break;
                }
            }
        }

        // With no match, position and scale return to the references already held and the axes to
        // +Z forward and +Y up. Rotation comes from the prefab's prefabEuler entry, or is identity
        // for a loaded file; a prefab name missing from prefabEuler makes that lookup throw.
        if (isFound == false)
        {
            transform.position = refPosition;
            transform.localScale = refScale;
            ModelOrientationController.Instance.ForwardAxis = ModelOrientationController.Instance.ReferenceForwardAxis = AxisOrientation.POSITIVE_Z_FORWARD;
            ModelOrientationController.Instance.UpAxis = ModelOrientationController.Instance.ReferenceUpAxis = AxisOrientation.POSITIVE_Y_UP;

            if (isPrefab == true && _prefabComponent.prefabData != null)
            {
                transform.localRotation = Quaternion.Euler(ModelViewerScenePrefabHandler.prefabEuler[_prefabComponent.prefabData.ModelName]);
            }

            if (isModel == true)
            {
                transform.localRotation = Quaternion.identity;
            }
            
            ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].gameObject.GetComponent<ModelTransformationHandler>().ResetPosition(refPosition);
        }

        // Runs on both paths so the axis lists and OnOrientationChangedEvent listeners see the
        // restored axes before any menu change.
        ModelOrientationController.Instance.UpdateOrientationCombinations();
        // Only the default call switches to the single view menu; RevertPositionAndScale and
        // ResetModelComposition pass false.
        if (_switchScene == true)
        {
            MenuController.Instance.GoToSingleViewMenu();
        }
    }
}
