/// <summary>
/// Once all meshes of a loaded model exist, fits the model to a fixed-size box and attaches its
/// animations. RepositionAndRescale combines every mesh under the first child into world-space
/// bounds and moves that child so the bottom center of the bounds sits at the child's former pivot.
/// It then shrinks or grows this object uniformly to fit a 0.12-unit cube and records the fitted
/// scale and position in ViewerDisplayParent. Finally it raises the reposition events that
/// ModelTransformationHandler listens for. The object destroys itself when the grid scene loads and
/// leaves ViewerDisplayParent's registries when destroyed.
/// </summary>
[UnityEngine.RequireComponent(typeof(ModelTransformationHandler))]
[UnityEngine.RequireComponent(typeof(ModelOrientationHandler))]
[UnityEngine.RequireComponent(typeof(ModelAnimationDataHandler))]
public class ModelViewerSceneHandler : ModelSceneHandler {
  private ModelAnimationDataHandler animationDataHandler;

  protected override void Awake()
  {
    animationDataHandler = GetComponent<ModelAnimationDataHandler>();
    ScalingFactor = 0.1f;
  }

  protected override void OnEnable()
  {
    // Both handlers run on the same event in subscription order, so repositioning happens before
    // animation setup.
    OnAllMeshesCreatedEvent += RepositionAndRescale;
    OnAllMeshesCreatedEvent += AttachAnimationComponent;
    SwitchScene.OnGridSceneLoaded += Delete;
  }

  protected override void OnDisable()
  {
    OnAllMeshesCreatedEvent -= RepositionAndRescale;
    OnAllMeshesCreatedEvent -= AttachAnimationComponent;
    SwitchScene.OnGridSceneLoaded -= Delete;
  }

  /// <summary>
  /// Acts only for models flagged with animation. It makes sure rootNode has an Animation
  /// component, hands that component to animationDataHandler, and, if ModelDataRegistry holds clips
  /// for ModelReference, loads them and starts the animation system. Missing registry data is
  /// logged rather than thrown.
  /// </summary>
  private void AttachAnimationComponent(ModelUUID uuid)
  {
    if (uuid.HasAnimation)
    {
      if (!rootNode.gameObject.GetComponent<UnityEngine.Animation>())
      {
        rootNode.gameObject.AddComponent<UnityEngine.Animation>();
      }

      animationDataHandler.AnimationComponent = rootNode.gameObject.GetComponent<UnityEngine.Animation>();

      if (ModelDataRegistry.modelAnimationMap.Count > 0)
      {
        if (ModelDataRegistry.modelAnimationMap.ContainsKey(ModelReference))
        {
          animationDataHandler.AddAnimationClips(ModelDataRegistry.modelAnimationMap[ModelReference]);
          Singleton<ModelAnimationController>.Instance.Data = animationDataHandler;
          ModelAnimationController.StartAnimationSystemSignal?.Invoke();
        }
        else
        {
          UnityEngine.Debug.LogError($"ModelAnimationMap does not contain key for UUID: {ModelReference}");
        }
      }
      else
      {
        UnityEngine.Debug.LogError("Either AnimationsProcessor's Process function is not called or there is no embedded animation!");
      }
    }
  }

  private void RepositionAndRescale(ModelUUID uuid)
  {
    // Throws before any temporary object is created.
    if (!ViewerSceneDisplayStand.StandCollider)
    {
      throw new UnityEngine.UnityException("No object present in scene with ViewerSceneDisplayStand component attached");
    }

    // A temporary cube collider whose world bounds give the target fit size.
    UnityEngine.GameObject box = new UnityEngine.GameObject("modelSizeObj");
    box.AddComponent<UnityEngine.BoxCollider>();
    box.transform.position = new UnityEngine.Vector3(0f, 0f, 0.0865f);
    UnityEngine.BoxCollider boxCollider = box.GetComponent<UnityEngine.BoxCollider>();
    boxCollider.size = new UnityEngine.Vector3(0.12f, 0.12f, 0.12f);

    // Bounds are in world space because each mesh is combined with its own localToWorldMatrix.
    ModelBoundary bounds = GetBounds(transform.GetChild(0).gameObject);
    UnityEngine.Vector3 bottomCenter = bounds.center;
    UnityEngine.Vector3 pos = new UnityEngine.Vector3(bottomCenter.x, bounds.yMin, bottomCenter.z);
    UnityEngine.Vector3 diffVector = transform.GetChild(0).gameObject.transform.position - pos;
    // Shifts the child by (pivot − bottom center), so the bottom center of the mesh ends up where
    // the child's pivot was.
    transform.GetChild(0).gameObject.transform.position += diffVector;

    // Takes the smallest per-axis ratio so the largest dimension fits; for example, bounds of 0.24
    // × 0.06 × 0.12 give ratios 0.5, 2 and 1, so the factor is 0.5.
    UnityEngine.Vector3 scaleFactors = new UnityEngine.Vector3(boxCollider.bounds.size.x / bounds.size.x,
                 boxCollider.bounds.size.y / bounds.size.y,
                 boxCollider.bounds.size.z / bounds.size.z);
    float scaledFactor = UnityEngine.Mathf.Min(scaleFactors.x, scaleFactors.y, scaleFactors.z);

    // Parenting under the box and then scaling the box scales this object about (0, 0, 0.0865).
    // SetParent keeps world transforms, so restoring the parent bakes the new scale into
    // localScale.
    var parent = transform.parent;
    transform.SetParent(box.transform);                
    box.transform.localScale *= scaledFactor;
    transform.SetParent(parent); 
    
    // Recorded after the fit, so the lists hold the fitted scale and position.
    Singleton<ViewerDisplayParent>.Instance.ModelRefScale.Add(transform.localScale);
    Singleton<ViewerDisplayParent>.Instance.ModelRefPosition.Add(transform.position);

    UnityEngine.Object.Destroy(box);
    box = null;

    // Stores the bounds measured before the shift and scale, with extents set to half the size.
    localEncapsulatedBounds.center = bounds.center;
    localEncapsulatedBounds.size = bounds.size;
    localEncapsulatedBounds.extents = (bounds.size / 2);

    // The singleton's theme offset is computed before the events fire, so their listeners can use
    // it.
    Singleton<ModelTransformationHandler>.Instance.CalculateOGOffset();
    OnAnyRepositionAndRescaleEvent?.Invoke(ModelReference, this, localEncapsulatedBounds);
    OnRepositionAndRescaleEvent?.Invoke(ModelReference, localEncapsulatedBounds);
  }

  private void Delete()
  {
    UnityEngine.Object.Destroy(gameObject);
  }

  private void OnDestroy()
  {
    // Removes this object from ViewerDisplayParent's registries so they don't keep destroyed
    // entries.
    Singleton<ViewerDisplayParent>.Instance.renderersDict.Remove(gameObject);
    Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Remove(gameObject);
  }

  private static ModelBoundary GetBounds(UnityEngine.GameObject _obj)
  {
    var _meshs = GetMeshRecursive(_obj);
    var _matrix = GetTransformRecursive(_obj);
    return ModelBoundary.Calculate(GetCombinedMesh(_meshs, _matrix).vertices);
  }

  /// <summary>
  /// The UInt32 index format lets the combined mesh exceed 65,535 vertices; merging submeshes
  /// yields a single vertex set for the bounds.
  /// </summary>
  private static UnityEngine.Mesh GetCombinedMesh(System.Collections.Generic.List<UnityEngine.Mesh> _meshs, System.Collections.Generic.List<UnityEngine.Matrix4x4> _matrix)
  {
    UnityEngine.CombineInstance[] combine = new UnityEngine.CombineInstance[_meshs.Count];
    for (int i = 0; i < _meshs.Count; i++)
    {
      combine[i].mesh = _meshs[i];
      combine[i].transform = _matrix[i];
    }
    UnityEngine.Mesh combinedMesh = new UnityEngine.Mesh();
    combinedMesh.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
    combinedMesh.CombineMeshes(combine, true);
    return combinedMesh;
  }

  /// <summary>
  /// Depth-first: an object's own mesh is added first, then those of its children in order. A
  /// MeshFilter takes precedence over a SkinnedMeshRenderer on the same object.
  /// </summary>
  private static System.Collections.Generic.List<UnityEngine.Mesh> GetMeshRecursive(UnityEngine.GameObject _obj)
  {
    System.Collections.Generic.List<UnityEngine.Mesh> _meshs = new System.Collections.Generic.List<UnityEngine.Mesh>();

    if (_obj.GetComponent<UnityEngine.MeshFilter>())
    {
      UnityEngine.MeshFilter f = _obj.GetComponent<UnityEngine.MeshFilter>();
      if (f != null && f.sharedMesh)
      {
        _meshs.Add(f.sharedMesh);
      }
    }
    else if (_obj.GetComponent<UnityEngine.SkinnedMeshRenderer>())
    {
      UnityEngine.SkinnedMeshRenderer s = _obj.GetComponent<UnityEngine.SkinnedMeshRenderer>();
      if (s != null && s.sharedMesh)
      {
        _meshs.Add(s.sharedMesh);
      }
    }

    if (_obj.transform.childCount == 0)
      return _meshs;

    foreach (UnityEngine.Transform child in _obj.transform)
    {
      var _filters1 = GetMeshRecursive(child.gameObject);
      _meshs.AddRange(_filters1);
    }

    return _meshs;
  }

  /// <summary>
  /// Walks the hierarchy in the same order with the same checks as GetMeshRecursive, so each index
  /// pairs a mesh with its matrix.
  /// </summary>
  private static System.Collections.Generic.List<UnityEngine.Matrix4x4> GetTransformRecursive(UnityEngine.GameObject _obj)
  {
    System.Collections.Generic.List<UnityEngine.Matrix4x4> _filters = new System.Collections.Generic.List<UnityEngine.Matrix4x4>();

    if (_obj.GetComponent<UnityEngine.MeshFilter>())
    {
      UnityEngine.MeshFilter f = _obj.GetComponent<UnityEngine.MeshFilter>();
      if (f != null && f.sharedMesh)
      {
        _filters.Add(f.transform.localToWorldMatrix);
      }
    }
    else if (_obj.GetComponent<UnityEngine.SkinnedMeshRenderer>())
    {
      UnityEngine.SkinnedMeshRenderer s = _obj.GetComponent<UnityEngine.SkinnedMeshRenderer>();
      if (s != null && s.sharedMesh)
      {
        _filters.Add(s.transform.localToWorldMatrix);
      }
    }

    if (_obj.transform.childCount == 0)
      return _filters;

    foreach (UnityEngine.Transform child in _obj.transform)
    {
      var _filters1 = GetTransformRecursive(child.gameObject);
      _filters.AddRange(_filters1);
    }

    return _filters;
  }
}
