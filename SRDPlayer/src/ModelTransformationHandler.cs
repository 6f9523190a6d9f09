/// <summary>
/// Moves, rotates and scales either this object or, when ViewerDisplayParent has a selection, its
/// display parent or the selected model, in response to input passed to Move, Rotate and Scale. For
/// keyboard-style input only the sign of each axis counts, multiplied by a sensitivity that grows
/// with the square of the time since the input was last zero, so held input speeds up. Mouse input
/// is applied directly for move and rotate, while scale uses a scroll session. After each
/// reposition-and-rescale event, reference scale, position and rotation are recorded and copied to
/// ModelOrientationHandler. Update spins the object while auto-rotate is on, and theme changes add
/// or subtract the offset computed by CalculateOGOffset.
/// </summary>
public class ModelTransformationHandler : Singleton<ModelTransformationHandler> {
  /// <summary>
  /// Static input events; no code in this class invokes them or subscribes to them.
  /// </summary>
  public static System.Action<UnityEngine.Vector3> OnTranslateInputEvent;

  public static System.Action<UnityEngine.Vector3> OnRotateInputEvent;

  public static System.Action<int> OnScaleUpInputEvent;

  public static System.Action<int> OnScaleDownInputEvent;

  private static readonly UnityEngine.Vector2 TRANSLATE_CLAMP_X = new UnityEngine.Vector2(-1f, 1f);

  private static readonly UnityEngine.Vector2 TRANSLATE_CLAMP_Y = new UnityEngine.Vector2(0f, 1f);

  private static readonly UnityEngine.Vector2 TRANSLATE_CLAMP_Z = new UnityEngine.Vector2(-1f, 1f);

  /// <summary>
  /// Units per second at sensitivity 1 for keyboard-style translation, before GetSensitivity and
  /// deltaTime are applied.
  /// </summary>
  private static readonly float TRANSLATE_SPEED = 0.15f;

  /// <summary>
  /// Degrees per second at sensitivity 1 for keyboard-style rotation, since Transform.Rotate takes
  /// Euler angles in degrees.
  /// </summary>
  private static readonly float ROTATE_SPEED = 30f;

  /// <summary>
  /// Degrees per second about world up, applied each frame by AutoRotate.
  /// </summary>
  private static readonly float AUTO_ROTATE_SPEED = 10f;

  /// <summary>
  /// Uniform reference scale taken from localScale.x after repositioning. Zoom steps are
  /// proportional to refScale.x, so models of different fitted sizes zoom at similar relative
  /// rates.
  /// </summary>
  public UnityEngine.Vector3 refScale;

  /// <summary>
  /// Lower clamp for Scale, derived from refScale by UpdateScaleValues.
  /// </summary>
  public UnityEngine.Vector3 minScale;

  /// <summary>
  /// Upper clamp for Scale when nothing is selected, set to 2000 times refScale.
  /// </summary>
  public UnityEngine.Vector3 maxScale;

  /// <summary>
  /// Captured after reposition-and-rescale and forwarded to ModelOrientationHandler as its
  /// reference position and rotation.
  /// </summary>
  public UnityEngine.Vector3 initialPosition;

  public UnityEngine.Quaternion initialRotation;

  public bool ShouldAutoRotate;

  /// <summary>
  /// Time.time of the last frame with zero move input; GetSensitivity squares the time elapsed
  /// since then.
  /// </summary>
  private float moveStartTime;

  private float rotateStartTime;

  private float zoomStartTime;

  /// <summary>
  /// Sign multipliers for pan, tilt and zoom, set to 1 here; a value of -1 would invert that axis.
  /// </summary>
  private int cameraPanReverse = 1;

  private int cameraTiltReverse = 1;

  private int cameraZoomReverse = 1;

  /// <summary>
  /// World offset used by themes whose applyOffset is set; it is computed by CalculateOGOffset.
  /// </summary>
  [UnityEngine.SerializeField]
  public UnityEngine.Vector3 themeRoundOffset;

  [UnityEngine.SerializeField]
  private float mouseScrollTime = 2f;

  /// <summary>
  /// Mouse zoom session state: whether a session is active, the time of the last nonzero tick, the
  /// session start used for sensitivity, and the scroll direction that began the session.
  /// </summary>
  private bool zoomMouseStart;

  private float zoomMouseStartTime;

  private float zoomMouseSensitivityTime;

  private int inputDiff;

  /// <summary>
  /// Subscriptions exist only while the handler is enabled, so a disabled handler ignores
  /// reposition and auto-rotate signals.
  /// </summary>
  private void OnEnable()
  {
    AddListeners();
  }

  private void OnDisable()
  {
    RemoveListeners();
  }

  private void AddListeners()
  {
    ModelSceneHandler.OnAnyRepositionAndRescaleEvent += new System.Action<ModelUUID, ModelSceneHandler, UnityEngine.Bounds>(UpdateScaleValues);
    OptionsMenuOperations.ToggleAutoRotateSignal += new System.Action(ToggleAutoRotate);
    OptionsMenuOperations.StopAutoRotateSignal += new System.Action(StopAutoRotate);
  }

  private void RemoveListeners()
  {
    ModelSceneHandler.OnAnyRepositionAndRescaleEvent -= new System.Action<ModelUUID, ModelSceneHandler, UnityEngine.Bounds>(UpdateScaleValues);
    OptionsMenuOperations.ToggleAutoRotateSignal -= new System.Action(ToggleAutoRotate);
    OptionsMenuOperations.StopAutoRotateSignal -= new System.Action(StopAutoRotate);
  }

  /// <summary>
  /// Runs on any model's reposition-and-rescale event but reads only this object's transform.
  /// refScale must be set before UpdateScaleValues derives the clamps from it, and position and
  /// rotation must be captured before SetOrientationReferences copies them.
  /// </summary>
  private void UpdateScaleValues(ModelUUID uuid, ModelSceneHandler handler, UnityEngine.Bounds bounds)
  {
    // Only the x component is used, so the reference scale is uniform; for example, localScale
    // (0.3, 0.2, 0.3) gives refScale (0.3, 0.3, 0.3).
    refScale = UnityEngine.Vector3.one * base.transform.localScale.x;
    UpdateScaleValues();
    initialPosition = base.transform.position;
    initialRotation = base.transform.rotation;
    SetOrientationReferences();
  }

  public void UpdateScaleValues()
  {
    // With refScale 0.3 on each axis, minScale becomes zero and maxScale becomes 600 on each axis.
    minScale = 0f * refScale;
    maxScale = 2000f * refScale;
  }

  private void SetOrientationReferences()
  {
    Singleton<ModelOrientationHandler>.Instance.refScale = refScale;
    Singleton<ModelOrientationHandler>.Instance.refPosition = initialPosition;
    Singleton<ModelOrientationHandler>.Instance.refRotation = initialRotation;
  }

  private void ToggleAutoRotate()
  {
    // Mirrors the new state into ViewerDisplayParent so its flag stays in step with this one.
    ShouldAutoRotate = !ShouldAutoRotate;
    Singleton<ViewerDisplayParent>.Instance.ModelAutoRotateState = ShouldAutoRotate;
  }

  private void StopAutoRotate()
  {
    ShouldAutoRotate = false;
    Singleton<ViewerDisplayParent>.Instance.ModelAutoRotateState = ShouldAutoRotate;
  }

  private void Update()
  {
    if (ShouldAutoRotate)
    {
      AutoRotate();
    }
  }

  private void AutoRotate()
  {
    // Rotates about world up rather than local up, so the spin axis stays vertical whatever the
    // tilt; at 10 degrees per second, a full turn takes 36 seconds.
    base.transform.Rotate(AUTO_ROTATE_SPEED * UnityEngine.Time.deltaTime * UnityEngine.Vector3.up, UnityEngine.Space.World);
  }

  /// <summary>
  /// The target is the display parent when flag_SelectVDP is set, the selected entry of
  /// ModelGameObjectList otherwise, or this object when nothing is selected. The same test is used
  /// for the read and the write, so the change lands on the object whose position was read.
  /// </summary>
  public void Move(UnityEngine.Vector3 _input, bool _controllingByMouse = false)
  {
    var position = base.transform.localPosition;
    if (Singleton<ViewerDisplayParent>.Instance.SelectedGameObject != null)
    {
      if (Singleton<ViewerDisplayParent>.Instance.flag_SelectVDP)
      {
        position = Singleton<ViewerDisplayParent>.Instance.ViewerDisplayParentGameObject.transform.localPosition;
      }
      else
      {
        position = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.SelectedGameObjectIndex].transform.localPosition;
      }
    }

    if (_controllingByMouse)
    {
      // Mouse input is added as a local offset, unscaled.
      position += _input;
    }
    else
    {
      // Zero input resets the acceleration clock, so the next press starts slowly.
      if (_input == UnityEngine.Vector3.zero)
      {
        moveStartTime = UnityEngine.Time.time;
      }

      // Example: input (0.7, 0, -0.2) held for 2 seconds gives direction (1, 0, -1) and
      // sensitivity 4, so each moving axis travels 4 × 0.15 = 0.6 units per second. Analog
      // magnitude is ignored.
      var sensitivity = GetSensitivity(moveStartTime);
      position +=
        new UnityEngine.Vector3(
          System.Math.Sign(_input.x),
          System.Math.Sign(_input.y),
          System.Math.Sign(_input.z)) *
        sensitivity *
        TRANSLATE_SPEED *
        cameraPanReverse *
        UnityEngine.Time.deltaTime;
    }

    if (Singleton<ViewerDisplayParent>.Instance.SelectedGameObject != null)
    {
      if (Singleton<ViewerDisplayParent>.Instance.flag_SelectVDP)
      {
        Singleton<ViewerDisplayParent>.Instance.ViewerDisplayParentGameObject.transform.localPosition = position;
      }
      else
      {
        Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.SelectedGameObjectIndex].transform.localPosition = position;
      }
    }
    else
    {
      {
        base.transform.localPosition = position;
      }
    }
  }

  /// <summary>
  /// Does nothing while auto-rotate is on. Mouse input is applied as world-space Euler degrees to
  /// the same target that Move would choose.
  /// </summary>
  public void Rotate(UnityEngine.Vector3 _input, UnityEngine.Vector3 _reverseRotate, bool _controllingByMouse = false)
  {
    if (ShouldAutoRotate)
    {
      return;
    }

    if (_controllingByMouse)
    {
      if (Singleton<ViewerDisplayParent>.Instance.SelectedGameObject != null)
      {
        if (Singleton<ViewerDisplayParent>.Instance.flag_SelectVDP)
        {
          Singleton<ViewerDisplayParent>.Instance.ViewerDisplayParentGameObject.transform.Rotate(_input, UnityEngine.Space.World);
        }
        else
        {
          Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.SelectedGameObjectIndex].transform.Rotate(_input, UnityEngine.Space.World);
        }
      }
      else
      {
        base.transform.Rotate(_input, UnityEngine.Space.World);
      }

      return;
    }

    // Zero input resets the rotation acceleration clock.
    if (_input == UnityEngine.Vector3.zero)
    {
      rotateStartTime = UnityEngine.Time.time;
    }

    var sensitivity = GetSensitivity(rotateStartTime);
    // Input y drives rotation about world x, and negated input x drives rotation about world y.
    // Each component of _reverseRotate multiplies its axis, so -1 inverts it and 0 disables it.
    // Example: input x = 1 held for 1 second with (1, 1, 1) gives -30 degrees per second about y.
    var finalInputValues = new UnityEngine.Vector3(
      System.Math.Sign(_input.y) * _reverseRotate.x,
      -System.Math.Sign(_input.x) * _reverseRotate.y,
      System.Math.Sign(_input.z) * _reverseRotate.z) *
      sensitivity *
      ROTATE_SPEED *
      cameraTiltReverse *
      UnityEngine.Time.deltaTime;

    if (Singleton<ViewerDisplayParent>.Instance.SelectedGameObject != null)
    {
      if (Singleton<ViewerDisplayParent>.Instance.flag_SelectVDP)
      {
        Singleton<ViewerDisplayParent>.Instance.ViewerDisplayParentGameObject.transform.Rotate(finalInputValues, UnityEngine.Space.World);
      }
      else
      {
        Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.SelectedGameObjectIndex].transform.Rotate(finalInputValues, UnityEngine.Space.World);
      }
    }
    else
    {
      base.transform.Rotate(finalInputValues, UnityEngine.Space.World);
    }
  }

  /// <summary>
  /// Uniformly scales the chosen target, clamps the result, and shows a toast with the new value;
  /// the local named position holds a scale here.
  /// </summary>
  public void Scale(float _input, bool _controllingByMouse = false)
  {
    var position = base.transform.localScale;
    if (Singleton<ViewerDisplayParent>.Instance.SelectedGameObject != null)
    {
      if (Singleton<ViewerDisplayParent>.Instance.flag_SelectVDP)
      {
        position = Singleton<ViewerDisplayParent>.Instance.ViewerDisplayParentGameObject.transform.localScale;
      }
      else
      {
        position = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.SelectedGameObjectIndex].transform.localScale;
      }

    }
    // Scroll arrives as nonzero ticks separated by zero frames. A session starts on the first
    // tick, ends once no tick has come for mouseScrollTime seconds, and ends at once if the
    // direction flips. Frames without a tick apply Sign(0) = 0, so they change nothing.
    if (_controllingByMouse)
    {


      if (_input != 0.0f && !zoomMouseStart)
      {
        zoomMouseStart = true;
        zoomMouseStartTime = UnityEngine.Time.time;
        zoomMouseSensitivityTime = UnityEngine.Time.time;
        inputDiff = System.Math.Sign(_input);
      }

      if (zoomMouseStart)
      {
        var elapsedTime = UnityEngine.Time.time - zoomMouseStartTime;

        if (_input == 0.0f && elapsedTime > mouseScrollTime)
        {
          zoomMouseStart = false;
          return;
        }

        if (_input != 0.0f)
        {
          // A direction change ends the session without applying that tick; the next nonzero input
          // starts a new session.
          if (inputDiff != System.Math.Sign(_input))
          {
            zoomMouseStart = false;
            return;
          }

          // Each same-direction tick refreshes the idle timer but not zoomMouseSensitivityTime, so
          // later ticks in one session take larger steps.
          zoomMouseStartTime = UnityEngine.Time.time;
        }

        // Example: with refScale.x 0.3, a tick 1.5 seconds into the session gives sensitivity 2.25
        // and a change of 2.25 × 0.3 × deltaTime on this object's scale.
        var sensitivity = GetSensitivity(zoomMouseSensitivityTime);
        var finalScale = base.transform.localScale.x
                + System.Math.Sign(_input) *
                sensitivity *
                cameraZoomReverse *
                refScale.x *
                UnityEngine.Time.deltaTime;
        // This result is used when nothing is selected; with a selection, it is recomputed below
        // from the selected object's own scale.
        position = GeneralExtensions.Clamp(UnityEngine.Vector3.one * finalScale, minScale, maxScale);
        if (Singleton<ViewerDisplayParent>.Instance.SelectedGameObject != null)
        {
          if (Singleton<ViewerDisplayParent>.Instance.flag_SelectVDP)
          {
            // The display parent steps by 0.01 times sensitivity per call, without deltaTime or
            // refScale, and is clamped to at most 5 on each axis.
            finalScale = Singleton<ViewerDisplayParent>.Instance.ViewerDisplayParentGameObject.transform.localScale.x
                  + 0.01f * System.Math.Sign(_input) * sensitivity;
            position = GeneralExtensions.Clamp(UnityEngine.Vector3.one * finalScale, minScale, (UnityEngine.Vector3.one * 5));
          }
          else
          {
            // A selected model steps relative to the refScale.x of its own
            // ModelTransformationHandler, so that component must be on the model.
            finalScale = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.SelectedGameObjectIndex].transform.localScale.x
                  + System.Math.Sign(_input) *
                  sensitivity *
                  cameraZoomReverse *
                  Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.SelectedGameObjectIndex].gameObject.GetComponent<ModelTransformationHandler>().refScale.x *
                  UnityEngine.Time.deltaTime;
            position = GeneralExtensions.Clamp(UnityEngine.Vector3.one * finalScale, minScale, (UnityEngine.Vector3.one * 5));
          }
        }

        // The toast shows "x" followed by position.x divided by 0.572, formatted to three
        // decimals.
        Singleton<ScaleSizeToastMessages>.Instance.EnableToastMessages(ScaleSizeToast.VALUE,
          "x" + (position.x / 0.572f).ToString("F3"));
      }
    }
    else
    {
      // Zero input resets the keyboard zoom clock, so holding the key again starts slowly.
      if (_input == 0.0f)
      {
        zoomStartTime = UnityEngine.Time.time;
      }

      // Same computation as the mouse path, but timed from zoomStartTime, so steady key input
      // keeps speeding up.
      var sensitivity = GetSensitivity(zoomStartTime);
      var finalScale = base.transform.localScale.x
               + System.Math.Sign(_input) *
               sensitivity *
               cameraZoomReverse *
               refScale.x *
               UnityEngine.Time.deltaTime;
      position = GeneralExtensions.Clamp(UnityEngine.Vector3.one * finalScale, minScale, maxScale);
      if (Singleton<ViewerDisplayParent>.Instance.SelectedGameObject != null)
      {
        if (Singleton<ViewerDisplayParent>.Instance.flag_SelectVDP)
        {
          finalScale = Singleton<ViewerDisplayParent>.Instance.ViewerDisplayParentGameObject.transform.localScale.x
                + 0.01f * System.Math.Sign(_input) * sensitivity;
          position = GeneralExtensions.Clamp(UnityEngine.Vector3.one * finalScale, minScale, (UnityEngine.Vector3.one * 5));
        }
        else
        {
          finalScale = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.SelectedGameObjectIndex].transform.localScale.x
                + System.Math.Sign(_input) *
                sensitivity *
                cameraZoomReverse *
                Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.SelectedGameObjectIndex].gameObject.GetComponent<ModelTransformationHandler>().refScale.x *
                UnityEngine.Time.deltaTime;
          position = GeneralExtensions.Clamp(UnityEngine.Vector3.one * finalScale, minScale, (UnityEngine.Vector3.one * 5));
        }
      }

      // The toast appears only on nonzero input, whereas an active mouse session shows it on every
      // call.
      if (_input != 0.0f)
      {
        Singleton<ScaleSizeToastMessages>.Instance.EnableToastMessages(ScaleSizeToast.VALUE,
          "x" + (position.x / 0.572f).ToString("F3"));
      }
    }

    // Writes to the same target that was read. When a list model is selected, the display parent's
    // scale is reset to one first, so only the model's own scale applies.
    if (Singleton<ViewerDisplayParent>.Instance.SelectedGameObject != null)
    {
      if (Singleton<ViewerDisplayParent>.Instance.flag_SelectVDP)
      {
        Singleton<ViewerDisplayParent>.Instance.ViewerDisplayParentGameObject.transform.localScale = position;
      }
      else
      {
        Singleton<ViewerDisplayParent>.Instance.ViewerDisplayParentGameObject.transform.localScale =
            UnityEngine.Vector3.one;
        Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.SelectedGameObjectIndex].transform.localScale = position;
      }
    }
    else
    {
      base.transform.localScale = position; 
    }
  }

  /// <summary>
  /// Returns the square of the seconds since _startTime: 0.5 seconds gives 0.25 and 2 seconds gives
  /// 4. There is no upper bound, so held input keeps speeding up.
  /// </summary>
  private float GetSensitivity(float _startTime)
  {
    var currentTime = UnityEngine.Time.time;
    var timeFromStart = currentTime - _startTime;

    var power = 2;

    return UnityEngine.Mathf.Pow(timeFromStart, power);
  }

  /// <summary>
  /// Adds themeRoundOffset to world position when the tuple's theme has applyOffset and diorama
  /// mode is off. The change is relative, so calling it twice adds the offset twice.
  /// </summary>
  public void AdjustModelPositionBasedOnTheme(LayoutDataTuple _tuple)
  {
    var themeToApply = Singleton<SRDPlayer.Theme.ThemeController>.Instance.GetTheme(_tuple);

    UnityEngine.Vector3 adjustAmount;
    if (Singleton<MenuController>.Instance.check_DioramaMode())
    {
      adjustAmount = new UnityEngine.Vector3(0f, 0f, 0f);
    }
    else
    {
      adjustAmount =
        themeToApply.applyOffset
          ? themeRoundOffset
          : new UnityEngine.Vector3(0f, 0f, 0f);
    }

    base.transform.position += adjustAmount;
  }

  /// <summary>
  /// Sets world position absolutely from _refPos, so repeated calls don't accumulate. The theme
  /// comes from LayoutDataHandler's current tuple, and diorama mode forces a zero offset.
  /// </summary>
  public void ResetPosition(UnityEngine.Vector3 _refPos)
  {
    var themeToApply = Singleton<SRDPlayer.Theme.ThemeController>.Instance.GetTheme(Singleton<LayoutDataHandler>.Instance.CurrentTuple);

    UnityEngine.Vector3 adjustAmount = themeToApply.applyOffset
          ? themeRoundOffset
          : new UnityEngine.Vector3(0f, 0f, 0f);
    
    {
      if (Singleton<MenuController>.Instance.check_DioramaMode())
      {
        adjustAmount = new UnityEngine.Vector3(0f, 0f, 0f);
      }
      else
      {
        adjustAmount = themeToApply.applyOffset
          ? themeRoundOffset
          : new UnityEngine.Vector3(0f, 0f, 0f);
      }
      
    }

    base.transform.position = _refPos + adjustAmount;
  }

  /// <summary>
  /// Only a change in applyOffset moves the model, so the offset is added or removed once per
  /// transition; themes that compare equal, or that share the flag, leave position alone.
  /// </summary>
  public void ThemeChanged(SRDPlayer.Theme.Theme _prevTheme, SRDPlayer.Theme.Theme _currentTheme)
  {
    if (_prevTheme == _currentTheme)
    {
      return;
    }

    if (_prevTheme.applyOffset && !_currentTheme.applyOffset)
    {
      RemoveOffset(themeRoundOffset);
    }
    else if (!_prevTheme.applyOffset && _currentTheme.applyOffset)
    {
      ApplyOffset(themeRoundOffset);
    }
  }

  private void ApplyOffset(UnityEngine.Vector3 _offset)
  {
    base.transform.position += _offset;
  }

  private void RemoveOffset(UnityEngine.Vector3 _offset)
  {
    base.transform.position -= _offset;
  }

  public void CalculateOGOffset()
  {
    // This is the offset that carries the current world position to (0, 0, 0.1475) in x and z. For
    // example, position (0.2, 0.1, 0.05) gives (-0.2, 0, 0.0975).
    themeRoundOffset =
      new UnityEngine.Vector3(0f, 0f, 0.1475f)
      - base.transform.position;

    // y is zeroed so applying the offset keeps the model's height.
    themeRoundOffset.y = 0.00f;
  }

  /// <summary>
  /// Returns the offset ResetPosition would add for the given tuple: zero in diorama mode or when
  /// the theme doesn't apply it.
  /// </summary>
  public UnityEngine.Vector3 GetOGOffset(LayoutDataTuple tuple)
  {
    if (Singleton<MenuController>.Instance.check_DioramaMode())
    {
      return UnityEngine.Vector3.zero;
    }

    var themeToApply = Singleton<SRDPlayer.Theme.ThemeController>.Instance.GetTheme(tuple);

    if (!themeToApply.applyOffset)
    {
      return UnityEngine.Vector3.zero;
    }

    return themeRoundOffset;
  }
}
