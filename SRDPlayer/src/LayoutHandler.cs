/*
 * Drives a scrolling grid of selectable models. It moves the whole grid by tweening ReferencePoint
 * along z and glides a Highlight onto the chosen cell. Input arrives three ways: mouse hover,
 * wheel and clicks each frame through DetectCellIndex; keyboard moves through LayoutData, which
 * fires the static Valid/Invalid events handled below; and direct jumps through MoveGridToIndex.
 * All three share y (the highlight's row inside the scrolled window, kept from 0 to 2), scroll
 * (rows the grid is shifted) and onInvalidDestination (the grid's latest target). Highlight
 * targets are generated from that target, and after each tween positions is rebuilt from
 * ReferencePoint and OnLerpEndEvent fires.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using SRDPlayer.MouseSupport;
using Debug = UnityEngine.Debug;

public class LayoutHandler : Singleton<LayoutHandler>
{
    public enum LayoutType { ORDER }
    /// <summary>
    /// Static navigation events passed to LayoutData's Navigate methods; the handlers below treat
    /// the int as the cell to highlight. Because they are static they outlive any instance, so
    /// OnDisable removes every handler OnEnable adds.
    /// </summary>
    public static System.Action<int> OnValidUpNavigationOperationEvent;
    public static System.Action<int> OnInvalidUpNavigationOperationEvent;

    public static System.Action<int> OnValidDownNavigationOperationEvent;
    public static System.Action<int> OnInvalidDownNavigationOperationEvent;

    public static System.Action<int> OnValidLeftNavigationOperationEvent;
    public static System.Action<int> OnInvalidLeftNavigationOperationEvent;

    public static System.Action<int> OnValidRightNavigationOperationEvent;
    public static System.Action<int> OnInvalidRightNavigationOperationEvent;

    /// <summary>
    /// Per-instance hooks fired around every grid tween; the end hook re-arms scrollInputMutex
    /// through OnGridLerpEnd.
    /// </summary>
    private System.Action OnLerpBeginEvent;
    private System.Action OnLerpEndEvent;

    //The reference point from which all elements are layout out
    public Transform ReferencePoint;

    public Transform Highlight;

    public Layout LayoutData;

    /// <summary>
    /// Gate for the Navigate methods, which do nothing while it is false; OnGridLerpEnd sets it
    /// back to true.
    /// </summary>
    private bool scrollInputMutex = true;
    /// <summary>
    /// Reference point of the unscrolled grid; Awake and ResetGridScroll restore
    /// onInvalidDestination to it. Its z of 0.045 matches the z the highlight is pinned to for
    /// first-row cells.
    /// </summary>
    private Vector3 initDestination = new Vector3(0, 0f, 0.045f);

    #region Debug

    [Space(10)]
    [Header("DEBUG")]

    [SerializeField] bool enableGizmos;
    [SerializeField] int totalElements;

    /// <summary>
    /// Cell index last returned by keyboard navigation; it becomes backFrameIndex while keyInput is
    /// set.
    /// </summary>
    int index = 0;

    //Scroll of the grid. 
    //Used to know when the end was hit or beginning was reached
    private int y;

    //Used for scaling
    private int scroll;

    /// <summary>
    /// Grid z captured in Awake; ResetGridScroll tweens ReferencePoint back to it.
    /// </summary>
    [SerializeField] private float mStartPositionZ;

    #endregion

    //positions of elements in a specific layout
    internal List<Vector3> positions;

    //Lerping factor for grid scroll animation
    public float lowpassFactor;

    //Used for pointer input check
    Vector3 mousePrePos = Vector3.zero;

    //Used for moving Highlight
    Vector3 currentHighlightPos = Vector3.zero;

    //Used for Highlight Animations
    bool moveHighlight;
    /// <summary>
    /// The MoveHighlight coroutine runs on CoroutineHandler, not on this object, so it must be
    /// stopped there before another starts.
    /// </summary>
    Coroutine moveCoroutine;

    //Grid destination when there is no models to scroll
    private Vector3 onInvalidDestination;

    [SerializeField] public GameObject exploreMoveHighlightCollider;

    /// <summary>
    /// Parsed from the collider parent's name, the part before the first '_'.
    /// </summary>
    int pointerHoverIndex;
    /// <summary>
    /// Hover index seen on the previous frame; a difference from the current one is what triggers
    /// hover selection and row tracking.
    /// </summary>
    int backFrameIndex;

    bool hitExploreModel = false;

    public MenuController menuController;
    /// <summary>
    /// Clicks counted toward a double click; DoubleClick, run 0.3 s after a click, selects only
    /// when the count is 2.
    /// </summary>
    private int ClickCount = 0;

    /// <summary>
    /// Set by a first click: the highlight then stays on pointerHoverIndex_MouseFocus instead of
    /// following the pointer. Any scroll to a new destination clears it.
    /// </summary>
    public bool MouseFocus = false;
    int pointerHoverIndex_MouseFocus = 0;

    /// <summary>
    /// While true, hovering no longer moves the highlight, so a keyboard choice is not overwritten
    /// by a pointer resting on another cell; KeyControlCheck clears it when the mouse moves.
    /// </summary>
    bool keyInput = false;
    void Awake()
    {
        y = 0;
        index = 0;
        mStartPositionZ = transform.position.z;

        // positions must exist before Start hands it to the mouse collider builder.
        positions = new List<Vector3>();

        LayoutData.totalElementCount = 0;
        LayoutData.currentCellIndex = 0;

        // The count and cell index are zeroed first so Init sees an empty grid.
        LayoutData.Init();
        onInvalidDestination = initDestination; 
    }

    private void Start()
    {
        // Unity runs every Awake before Start, so positions here holds whatever
        // GetPositionForNextSlot has added since.
        GridViewControllerByMouse.Instance.CreateGridCellColliders(positions);
        
        MouseFocus = false;
    }

    void Update()
    {
        // Mouse handling runs every frame; keyboard handling arrives through the navigation events
        // instead.
        DetectCellIndex();
    }

    void KeyControlCheck()
    {
        // Any pointer movement since last frame hands control back to the mouse.
        Vector3 mouseWorldPosition = Input.mousePosition;
        if (mouseWorldPosition != mousePrePos)
        {
            keyInput = false;
        }
        mousePrePos = mouseWorldPosition;
    }

    private void DetectCellIndex()
    {
        KeyControlCheck();

        // Hover, wheel and clicks are processed only with mouse support on, in the EXPLORE or
        // DEMOCREATION menu, and with the pointer not over UI.
        if (!MouseSettings.supportEnabled)
            return;

        if (Singleton<MenuController>.Instance.ActiveMenuCategory != MenuCategory.EXPLORE &&
            Singleton<MenuController>.Instance.ActiveMenuCategory != MenuCategory.DEMOCREATION) return;

        if (EventSystem.current.IsPointerOverGameObject()) return;

        RaycastHit[] raycastHits = Singleton<Pointer>.Instance.GetRaycastHits();
        if (raycastHits == null) return;

        hitExploreModel = false;
        if (raycastHits.Length != 0)
        {
            // A second ray goes straight down from the first hit; only colliders whose parent name
            // contains '_' count as cells, e.g. a parent named "12_a" gives index 12.
            if (Physics.Raycast(raycastHits[0].point, Vector3.down, out var hit, Mathf.Infinity))
            {
                if (hit.collider.transform.parent && hit.collider.transform.parent.gameObject.name.Contains("_"))
                {
                    hitExploreModel = true;
                    pointerHoverIndex = int.Parse(hit.collider.transform.parent.gameObject.name.Split('_')[0]);
                }
                else
                {
                    hitExploreModel = false;
                }
            }
        }

        // Missing or out-of-range indices stop here, so the code below may index the generated
        // layout with pointerHoverIndex.
        if (!hitExploreModel || pointerHoverIndex >= (int)LayoutData.totalElementCount || pointerHoverIndex < 0) return;

        // Generated around onInvalidDestination rather than the moving ReferencePoint, so this is
        // where the hovered cell will sit once any scroll tween ends.
        Vector3 targetHighlightPos = LayoutData.GenerateLayoutPositions(onInvalidDestination, (int)LayoutData.totalElementCount)[pointerHoverIndex];

        float scroll = Input.GetAxis("Mouse ScrollWheel");

        // LayoutData must be a GridLayout at runtime, or this cast throws.
        GridLayout gridLayout = (GridLayout)LayoutData;

        // Upper bound for y on wheel-up. Example: 40 elements, ColumnCount 5, RowCount 1 gives
        // ceil(40 / 5) = 8, minus 3 = 5.
        int rows = Mathf.CeilToInt((float)gridLayout.totalElementCount / (gridLayout.ColumnCount * gridLayout.RowCount));
        rows -= 3;

        // Row 0 cells get the same pinned z that UpdateHighlightPosition applies for row index 1.
        if (pointerHoverIndex / (int)gridLayout.ColumnCount == 0)
        {
            targetHighlightPos.z = 0.045f;
        }

        // Wheel up: y steps down the window, capped at 2, and the grid scrolls only while y stays
        // within rows; otherwise the step is undone.
        if (scroll >= 0.01f)
        {
            y++;
            if (y >= 3)
            {
                y = 2;
            }

            if (y <= rows)
            {
                // In focus mode the wheel scrolls around the clicked cell instead of the hovered
                // one.
                if(MouseFocus)
                {
                    UpScrollExplore(pointerHoverIndex_MouseFocus);
                }
                else
                {
                    UpScrollExplore(pointerHoverIndex);
                }
            }
            else
            {
                y--;
                if (y == -1)
                {
                    y = 0;
                }
            }
        }
        else if (scroll <= -0.01f)
        {
            y--;
            if (y == -1)
            {
                y = 0;
            }

            if (y >= 0)
            {
                if(MouseFocus)
                {
                    DownScrollExplore(pointerHoverIndex_MouseFocus);
                }
                else
                {
                    DownScrollExplore(pointerHoverIndex);
                }
            }
            else
            {
                y++;
                if (y >= 3)
                {
                    y = 2;
                }
            }
        }
        else
        {
            // No wheel input: moving onto a new cell shifts y by the row distance, one clamped
            // step at a time. Example: ColumnCount 5, index 3 (row 0) to 13 (row 2) with y = 1
            // adds two steps, ending at 2 after the cap.
            if (pointerHoverIndex != backFrameIndex)
            {
                if(!keyInput && !MouseFocus)
                {
                    int cPointerHoverRowIndex = pointerHoverIndex / (int)gridLayout.ColumnCount;
                    int cBackFrameRowIndex = backFrameIndex / (int)gridLayout.ColumnCount;

                    int rowDifference = Mathf.Abs(cPointerHoverRowIndex - cBackFrameRowIndex);

                    if(cPointerHoverRowIndex - cBackFrameRowIndex > 0)
                    {
                        for(int i=0; i<rowDifference; i++)
                        {
                            y++;
                            if (y >= 3)
                            {
                                y = 2;
                            }
                        }
                    }
                    else if (cPointerHoverRowIndex - cBackFrameRowIndex < 0)
                    {
                        for (int i = 0; i < rowDifference; i++)
                        {
                            y--;
                            if (y == -1)
                            {
                                y = 0;
                            }
                        }
                    }
                }


                // Focus mode keeps re-selecting the clicked cell; otherwise the hovered cell is
                // selected unless a keyboard choice is active.
                if (MouseFocus)
                {
                    MouseSelectModel(pointerHoverIndex_MouseFocus);
                    
                }
                else if (!MouseFocus && !keyInput) 
                {
                    MouseSelectModel(pointerHoverIndex);
                }
            }
        }

        // currentHighlightPos is the target of the last MoveHighlight, so this catches a hovered
        // cell whose position no longer matches it, such as after a scroll. positions is rebuilt
        // and navigation re-armed before selecting.
        if (targetHighlightPos != currentHighlightPos && !MouseFocus && !keyInput)
        {
            UpdateGridPositions();

            OnLerpEndEvent?.Invoke();

            MouseSelectModel(pointerHoverIndex);
        }

        // While focused, any glide is cut and the highlight snaps to the focused cell's mouse
        // collider, so the collider list must be indexed like the cells.
        if(MouseFocus)
        {
            if (moveCoroutine != null)
            {
                CoroutineHandler.Instance.StopCoroutine(moveCoroutine);
                moveCoroutine = null;
                moveHighlight = false;
            }

            UpdateGridPositions();

            Highlight.position = GridViewControllerByMouse.Instance.GetExploreModelColliders()[pointerHoverIndex_MouseFocus].transform.position;
        }



        //update backFrameIndex before doubleclick is executed
        if(MouseFocus)
        {
            backFrameIndex = pointerHoverIndex_MouseFocus;
        }
        else if(keyInput)
        {
            // Recording the keyboard index means a later hover on a different cell registers as a
            // change.
            backFrameIndex = index;
        }
        else
        {
            backFrameIndex = pointerHoverIndex;
        }



        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.EXPLORE ||
            Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.DEMOCREATION)
        {
            // Example: clicking cell 7 twice within 0.3 s. The first click sets focus and
            // ClickCount 1 and schedules DoubleClick. The second sets ClickCount 2 and clears
            // focus, so the first DoubleClick call selects. A click on another cell instead drops
            // focus and selects that cell.
            if (hitExploreModel && Input.GetMouseButtonDown(0))
            {
                // In the demo-creation scene a single click selects and blocks input, with no
                // double click.
                if (menuController.ActiveScene == ActiveScene.DEMOCREATION)
                {
                    Singleton<MenuController>.Instance.OnSelectButtonPressed();
                    Singleton<Controls>.Instance.BlockInput();
                    return;
                }

                if (!MouseFocus)
                {
                    ClickCount++;
                    MouseFocus = true;
                    pointerHoverIndex_MouseFocus = pointerHoverIndex;

                    // Invoke looks the method up by its name string, so renaming DoubleClick
                    // breaks this without a compile error.
                    Invoke("DoubleClick", 0.3f);
                    return;
                }

                else if (MouseFocus)
                {
                    if(pointerHoverIndex_MouseFocus == pointerHoverIndex)
                    {
                        ClickCount++;
                        MouseFocus = false;

                        MouseSelectModel(pointerHoverIndex);
                        
                        Invoke("DoubleClick", 0.3f);
                        
                        return;
                    }

                    else
                    {
                        MouseFocus = false;
                        ClickCount = 0;

                        MouseSelectModel(pointerHoverIndex);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs 0.3 s after each counted click and also counts a click landing in the frame it runs. At
    /// 2 it selects and blocks input; any other count is reset, so the call scheduled by the second
    /// click only clears the count.
    /// </summary>
    public void DoubleClick()
    {
        if (hitExploreModel && Input.GetMouseButtonDown(0) && pointerHoverIndex == pointerHoverIndex_MouseFocus)
        {
            ClickCount++;
        }

        if (ClickCount == 2)
        {
            ClickCount = 0;
            MouseFocus = false;
            Singleton<MenuController>.Instance.OnSelectButtonPressed();
            Singleton<Controls>.Instance.BlockInput();
        }
        else
        {
            ClickCount = 0;
        }
    }

    /// <summary>
    /// Clears double-click state; ErasePositions calls it when the grid is emptied.
    /// </summary>
    public void ResetDoubleClick()
    {
        ClickCount = 0;
        MouseFocus = false;
    }

    /// <summary>
    /// Moves the grid one row further by tweening ReferencePoint back along z, then selects
    /// whatever the pointer is over.
    /// </summary>
    public void UpScrollExplore(int _pointerHoverIndex)
    {
        if (_pointerHoverIndex == -1 || LayoutData.totalElementCount == 0) return;

        GridLayout gridLayout = (GridLayout)LayoutData;

        // This rows is not reduced by 3, unlike the one in DetectCellIndex.
        int rows = Mathf.CeilToInt((float)gridLayout.totalElementCount / (gridLayout.ColumnCount * gridLayout.RowCount));

        scroll += 1;

        // Reaching rows - 2 is undone, so scroll tops out at rows - 3; with rows 8 it stops at 5.
        if (scroll == rows - 2)
        {
            scroll -= 1;
        }

        // Vector3.back is negative z, e.g. CellGap 0.1 and scroll 2 give z -0.2 + 0.05 = -0.15.
        Vector3 destination = gridLayout.CellGap * scroll * Vector3.back;
        destination.z += gridLayout.CellGap / 2f;

        // A real move ends mouse focus, since the focused cell's place changes.
        if(onInvalidDestination != destination)
        {
            MouseFocus = false;
        }

        // Stored before the tween so highlight targets computed during it already use the final
        // position.
        onInvalidDestination = destination;

        OnLerpBeginEvent?.Invoke();

        // Duration is one frame's deltaTime times lowpassFactor; OnComplete snaps exactly to the
        // destination before positions is rebuilt from it.
        ReferencePoint.transform.DOMove(destination,
            Time.deltaTime * lowpassFactor, false).OnComplete(() =>
            {
                ReferencePoint.position = destination;

                UpdateGridPositions();

                OnLerpEndEvent?.Invoke();

                // Once the grid moves, the pointer may rest on a different cell, so the latest
                // hover index is the one selected.
                if(_pointerHoverIndex != pointerHoverIndex)
                {
                    _pointerHoverIndex = pointerHoverIndex;
                }

                //if model scrolled without keyboard, get currentCellIndex from mouse pointer instead of keyboard
                if(!MouseFocus)
                {
                    MouseSelectModel(_pointerHoverIndex, 5);
                }

            });
    }


    /// <summary>
    /// Reverse of UpScrollExplore: scroll drops by one but never below 0, and selection afterwards
    /// pins the highlight z to 0.045 through row index 1.
    /// </summary>
    public void DownScrollExplore(int _pointerHoverIndex)
    {
        if (_pointerHoverIndex == -1 || LayoutData.totalElementCount == 0) return;

        GridLayout gridLayout = (GridLayout)LayoutData;

        int rowIndex = _pointerHoverIndex / (int)gridLayout.ColumnCount;

        scroll -= 1;
        if (scroll == -1)
        {
            scroll += 1;
        }

        Vector3 destination = gridLayout.CellGap * scroll * Vector3.back;

        OnLerpBeginEvent?.Invoke();

        // At the top the grid sits 0.02 further along z, e.g. CellGap 0.1 and scroll 0 give 0.05 +
        // 0.02 = 0.07.
        if (rowIndex == 0 || scroll == 0)
        {
            destination.z += gridLayout.CellGap / 2f + 0.02f;
        }
        else
        {
            destination.z += gridLayout.CellGap / 2f;
        }

        if (onInvalidDestination != destination)
        {
            MouseFocus = false;
        }

        onInvalidDestination = destination;

        ReferencePoint.transform.DOMove(destination, Time.deltaTime * lowpassFactor, false).OnComplete(() =>
        {
            ReferencePoint.position = destination;

            UpdateGridPositions();

            OnLerpEndEvent?.Invoke();

            if (_pointerHoverIndex != pointerHoverIndex)
            {
                _pointerHoverIndex = pointerHoverIndex;
            }

            if (!MouseFocus)
            {
                MouseSelectModel(_pointerHoverIndex, 1);
            }

        });
    }

    /// <summary>
    /// Records the selection in LayoutData, glides the highlight unless focus mode holds it, and
    /// notifies HighlightModelData. currentRowIndex goes to UpdateHighlightPosition, where only the
    /// value 1 changes anything.
    /// </summary>
    public void MouseSelectModel(int pointerHoverIndex, int currentRowIndex = 5)
    {
        Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex = (uint)pointerHoverIndex;
        if(!MouseFocus)
            UpdateHighlightPosition(pointerHoverIndex, currentRowIndex);

        Singleton<HighlightModelData>.Instance.OnValidInput(pointerHoverIndex);
    }

    #region Input
    /// <summary>
    /// OnDisable removes exactly these handlers, so a disabled handler receives no navigation
    /// calls.
    /// </summary>
    void OnEnable()
    {
        //Events for Repositioning of Grid for layout
        OnLerpBeginEvent += OnGridLerpBegin;
        OnLerpEndEvent += OnGridLerpEnd;

        //Navigation you can add events yourself
        //For the navigate events the current index is returned so you have access to the elements

        //Directional navigation
        OnValidUpNavigationOperationEvent += OnValidNavigationUp;
        OnValidDownNavigationOperationEvent += OnValidNavigationDown;
        OnValidLeftNavigationOperationEvent += OnValidNavigationLeft;
        OnValidRightNavigationOperationEvent += OnValidNavigationRight;

        OnInvalidUpNavigationOperationEvent += OnInvalidNavigationUp;
        OnInvalidDownNavigationOperationEvent += OnInvalidNavigationDown;
        OnInvalidLeftNavigationOperationEvent += OnInvalidNavigationLeft;
        OnInvalidRightNavigationOperationEvent += OnInvalidNavigationRight;

        
    }


    void OnDisable()
    {
        //Events for Repositioning of Grid for layout
        OnLerpBeginEvent -= OnGridLerpBegin;
        OnLerpEndEvent -= OnGridLerpEnd;

        //Navigation you can add events yourself
        //For the navigate events the current index is returned so you have access to the elements

        //Directional navigation
        OnValidUpNavigationOperationEvent -= OnValidNavigationUp;
        OnValidDownNavigationOperationEvent -= OnValidNavigationDown;
        OnValidLeftNavigationOperationEvent -= OnValidNavigationLeft;
        OnValidRightNavigationOperationEvent -= OnValidNavigationRight;

        OnInvalidUpNavigationOperationEvent -= OnInvalidNavigationUp;
        OnInvalidDownNavigationOperationEvent -= OnInvalidNavigationDown;
        OnInvalidLeftNavigationOperationEvent -= OnInvalidNavigationLeft;
        OnInvalidRightNavigationOperationEvent -= OnInvalidNavigationRight;
    }
#endregion

    #region Layout Management
    /// <summary>
    /// The count grows first, so the new slot's index is the old count; with 4 elements the
    /// position for index 4 is computed from ReferencePoint and stored in positions.
    /// </summary>
    public Vector3 GetPositionForNextSlot()
    {
        LayoutData.totalElementCount += 1;
        return positions.AddAndGet(LayoutData.GetPositionForIndex(ReferencePoint.position, (int)LayoutData.totalElementCount - 1));
    }

    /// <summary>
    /// Counted indices come from the cached positions; any other index is computed fresh from the
    /// current ReferencePoint.
    /// </summary>
    public Vector3 GetPositionForIndex(int index)
    {
        if(index < LayoutData.totalElementCount)
        {
            return positions[index];
        }

        return LayoutData.GetPositionForIndex(ReferencePoint.position, index);
    }

    /// <summary>
    /// Empties the grid so the next GetPositionForNextSlot starts at index 0.
    /// </summary>
    public void ErasePositions()
    {
        positions = new List<Vector3>();
        LayoutData.totalElementCount = 0;
        pointerHoverIndex = 0;
        ResetDoubleClick();
    }

    /// <summary>
    /// Throws when positions is empty, which is why ResetGridScroll checks the count first; does
    /// nothing while this object or Highlight is inactive.
    /// </summary>
    public void UpdateHighlightPosition(int index = 0, int currentRowIndex = 5)
    {
        if(positions == null || positions.Count == 0)
        {
            throw new UnityException("Wrong operation performed, positions count is invalid");
        }

        if (gameObject.activeSelf && Highlight.gameObject.activeSelf)
        {
            // index must be below totalElementCount, the length of the generated list.
            Vector3 targetHighlightPos = LayoutData.GenerateLayoutPositions(onInvalidDestination, (int)LayoutData.totalElementCount)[index];

            if (currentRowIndex == 1)
            {
                targetHighlightPos.z = 0.045f;
            }

            // A glide still running is stopped so only one coroutine moves Highlight.
            if (moveHighlight)
            {
                if (moveCoroutine != null)
                {
                    CoroutineHandler.Instance.StopCoroutine(moveCoroutine);
                    moveCoroutine = null;
                    moveHighlight = false;
                }

                moveCoroutine = CoroutineHandler.Instance.StartCoroutine(MoveHighlight(targetHighlightPos));
            }
            else
            {
                moveCoroutine = CoroutineHandler.Instance.StartCoroutine(MoveHighlight(targetHighlightPos));
            }
        }
    }

    /// <summary>
    /// Stores the target in currentHighlightPos before any early exit, since DetectCellIndex
    /// compares against it. It then lerps Highlight each physics step by deltaTime * lowpassFactor
    /// and stops once summed time passes that fraction plus 0.2 s; a fraction of 0.2 ends near 0.4
    /// s.
    /// </summary>
    public IEnumerator MoveHighlight(Vector3 targetHighlightPos)
    {
        moveHighlight = true;

        currentHighlightPos = targetHighlightPos;

        //scroll occurs but not keyboard input
        if(LayoutData.GenerateLayoutPositions(onInvalidDestination, (int)LayoutData.totalElementCount)[pointerHoverIndex] != currentHighlightPos && !keyInput)
        {
            yield break;
        }

        float sum = 0;

        while (true)
        {
            sum += Time.deltaTime;

            float highlightTime = Time.deltaTime * lowpassFactor;

            if (highlightTime + 0.2f < sum)
            {
                moveHighlight = false;
                break;
            }

            Highlight.position = Vector3.Lerp(Highlight.position, targetHighlightPos, highlightTime);

            yield return new WaitForFixedUpdate();
        }
    }
    #endregion

    #region Grid Operations

    /// <summary>
    /// LayoutData picks the next index and fires the valid or invalid event with it; the returned
    /// index feeds backFrameIndex while keyInput holds.
    /// </summary>
    public void NavigateUp()
    {
        if (!scrollInputMutex)
            return;

        //Make sure to call only KEY FUNCTION here .

        index = (int)LayoutData.NavigateUp(OnValidUpNavigationOperationEvent, OnInvalidUpNavigationOperationEvent);
    }

    public void NavigateDown()
    {
        if (!scrollInputMutex)
            return;

        //Make sure to call only KEY FUNCTION here .
        index = (int)LayoutData.NavigateDown(OnValidDownNavigationOperationEvent, OnInvalidDownNavigationOperationEvent);
    }

    public void NavigateLeft()
    {
        if (!scrollInputMutex)
            return;

        //Make sure to call only KEY FUNCTION here .

        index = (int)LayoutData.NavigateLeft(OnValidLeftNavigationOperationEvent, OnInvalidLeftNavigationOperationEvent);
    }

    public void NavigateRight()
    {
        if (!scrollInputMutex)
            return;

        //Make sure to call only KEY FUNCTION here .

        index = (int)LayoutData.NavigateRight(OnValidRightNavigationOperationEvent, OnInvalidRightNavigationOperationEvent);
    }

    /// <summary>
    /// Must run only after ReferencePoint has its final position, because positions are generated
    /// from it; each tween's OnComplete snaps first for that reason.
    /// </summary>
    private void UpdateGridPositions()
    {
        //Recreating positions for updated layouts
        positions = new List<Vector3>();
        positions = LayoutData.GenerateLayoutPositions(ReferencePoint.position, (int)LayoutData.totalElementCount);
    }

    /// <summary>
    /// Returns to the unscrolled state. y and scroll go to 0, the reference point jumps to
    /// initDestination and its z tweens to the Awake value over 0.1 s. Afterwards positions and the
    /// mouse colliders are rebuilt, and the highlight moves to cell 0 with z forced to 0.045.
    /// </summary>
    internal void ResetGridScroll()
    {
        float tempPosition = mStartPositionZ;

        y = 0;
        scroll = 0;

        onInvalidDestination = initDestination;

        ReferencePoint.position = initDestination;

        ReferencePoint.transform.DOMoveZ(tempPosition, 0.1f, false).OnComplete(() =>
        {
            UpdateGridPositions();
            // An empty grid (a filter or search that matched nothing) has no cell to highlight.
            if (positions.Count > 0)
                UpdateHighlightPosition(0, 1);
            if (Highlight.position.z != 0.045f)
            {
                Vector3 cHighlightPosition = Highlight.position;
                cHighlightPosition.z = 0.045f;
                Highlight.position = cHighlightPosition;
            }
            GridViewControllerByMouse.Instance.CreateGridCellColliders(positions);
        });

    }

    #region Navigation
    /// <summary>
    /// Keyboard move to a higher row: y climbs inside the window; at 3 it is held at 2 and the grid
    /// scrolls one row instead, with UpScrollExplore's cap and destination formula.
    /// </summary>
    private void OnValidNavigationUp(int index)
    {
        keyInput = true;
        MouseFocus = false;
        //Make sure to call only KEY FUNCTION here .

        if (index == -1 || LayoutData.totalElementCount == 0) return;

        GridLayout gridLayout = (GridLayout)LayoutData;

        int rowIndex = index / (int)gridLayout.ColumnCount;

        int nextIndex = index + 5;

        int rows = Mathf.CeilToInt((float)gridLayout.totalElementCount / (gridLayout.ColumnCount * gridLayout.RowCount));

        y += 1;
        if (y >= 3)
        {
            y = 2;
            scroll += 1;

            if (scroll == rows - 2)
            {
                scroll -= 1;
            }

            Vector3 destination = gridLayout.CellGap * scroll * Vector3.back;
            destination.z += gridLayout.CellGap / 2f;

            onInvalidDestination = destination;
            OnLerpBeginEvent?.Invoke();

            // The highlight moves before the tween only on row index 3 or when fewer than index +
            // 5 elements exist; otherwise no highlight update is made here.
            if (rowIndex == 3 || LayoutData.totalElementCount < nextIndex)
            {
                UpdateHighlightPosition(index, 3);
            }

            ReferencePoint.transform.DOMove(destination,
                Time.deltaTime * lowpassFactor, false).OnComplete(() =>
                {
                    ReferencePoint.position = destination;

                    UpdateGridPositions();

                    OnLerpEndEvent?.Invoke();

                });
        }
        else
        {
            UpdateHighlightPosition(index);
        }
    }

    /// <summary>
    /// Invalid moves keep the index: the grid snaps to its last target and the highlight is
    /// re-aimed at the current cell.
    /// </summary>
    private void OnInvalidNavigationUp(int index)
    {
        if (index == -1 || LayoutData.totalElementCount == 0) return;

        ReferencePoint.position = onInvalidDestination;

        UpdateGridPositions();

        UpdateHighlightPosition(index);
    }

    /// <summary>
    /// Keyboard move to a lower row: any glide is stopped, y falls inside the window, and at -1 it
    /// stays 0 while the grid scrolls back a row, never below scroll 0.
    /// </summary>
    private void OnValidNavigationDown(int index)
    {
        keyInput = true;
        MouseFocus = false;

        if (moveCoroutine != null)
        {
            CoroutineHandler.Instance.StopCoroutine(moveCoroutine);
            moveCoroutine = null;
            moveHighlight = false;
        }

        //Make sure to call only KEY FUNCTION here .

        if (index == -1 || LayoutData.totalElementCount == 0) return;

        GridLayout gridLayout = (GridLayout)LayoutData;

        int rowIndex = index / (int)gridLayout.ColumnCount;

        y -= 1;
        if (y == -1)
        {
            y = 0;
            scroll -= 1;

            if (scroll == -1)
            {
                scroll += 1;
            }

            Vector3 destination = gridLayout.CellGap * scroll * Vector3.back;

            OnLerpBeginEvent?.Invoke();

            // Row 0 gets the top offset of 0.02 and an immediate highlight pinned to z 0.045.
            if (rowIndex == 0)
            {
                destination.z += gridLayout.CellGap / 2f + 0.02f;
                UpdateHighlightPosition(index, 1);
            }
            else
            {
                destination.z += gridLayout.CellGap / 2f;
            }

            onInvalidDestination = destination;

            ReferencePoint.transform.DOMove(destination,
                Time.deltaTime * lowpassFactor, false).OnComplete(() =>
                {
                    ReferencePoint.position = destination;

                    UpdateGridPositions();

                    OnLerpEndEvent?.Invoke();

                });
        }
        else
        {
            UpdateHighlightPosition(index);
        }
    }

    private void OnInvalidNavigationDown(int index)
    {
        if (index == -1 || LayoutData.totalElementCount == 0) return;

        ReferencePoint.position = onInvalidDestination;

        UpdateGridPositions();

        UpdateHighlightPosition(index);
    }

    /// <summary>
    /// Left and right stay within a row, so the grid only settles at its last target before
    /// re-highlighting.
    /// </summary>
    private void OnValidNavigationLeft(int index)
    {
        keyInput = true;
        MouseFocus = false;

        //Make sure to call only KEY FUNCTION here .

        if (index == -1 || LayoutData.totalElementCount == 0) return;

        ReferencePoint.position = onInvalidDestination;

        UpdateGridPositions();

        UpdateHighlightPosition(index);
    }
    private void OnInvalidNavigationLeft(int index)
    {
        if (index == -1 || LayoutData.totalElementCount == 0) return;

        ReferencePoint.position = onInvalidDestination;

        UpdateGridPositions();

        UpdateHighlightPosition(index);
    }

    private void OnValidNavigationRight(int index)
    {
        keyInput = true;
        MouseFocus = false;

        //Make sure to call only KEY FUNCTION here .

        if (index == -1 || LayoutData.totalElementCount == 0) return;

        ReferencePoint.position = onInvalidDestination;

        UpdateGridPositions();

        UpdateHighlightPosition(index);
    }
    private void OnInvalidNavigationRight(int index)
    {
        if (index == -1 || LayoutData.totalElementCount == 0) return;

        ReferencePoint.position = onInvalidDestination;

        UpdateGridPositions();

        UpdateHighlightPosition(index);
    }
    #endregion


    private void OnGridLerpBegin()
    {
    }

    /// <summary>
    /// Re-arms the Navigate methods after each grid tween.
    /// </summary>
    private void OnGridLerpEnd()
    {
        scrollInputMutex = true;
    }

    /// <summary>
    /// Selects index and scrolls so its row is visible. Rows 0 to 2 use scroll 0 with the top
    /// offset; a deeper row r gives scroll r - 2 and y 2. Example: ColumnCount 5, index 23 is row
    /// 4, so scroll 2 and z = -2 * CellGap + CellGap / 2.
    /// </summary>
    public void MoveGridToIndex(int index, float _timeToMove = -1.0f)
    {
        if (index == -1 || LayoutData.totalElementCount == 0)
            return;

        Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex = (uint)index;
        pointerHoverIndex = index;

        GridLayout gridLayout = (GridLayout)LayoutData;

        y = index / (int)gridLayout.ColumnCount;

        if (y < 3)
        {
            scroll = 0;

            Vector3 destination = gridLayout.CellGap * scroll * Vector3.back;

            if (scroll == 0)
            {
                destination.z += gridLayout.CellGap / 2f + 0.02f;
            }
            else
            {
                destination.z += gridLayout.CellGap / 2f;
            }

            onInvalidDestination = destination;
            OnLerpBeginEvent?.Invoke();

            // The default of -1 means one frame's deltaTime times lowpassFactor.
            float moveTime = _timeToMove == -1.0f ? Time.deltaTime * lowpassFactor : _timeToMove;

            ReferencePoint.transform.DOMove(destination, moveTime).OnComplete(() =>
            {
                ReferencePoint.position = destination;

                UpdateGridPositions();

                UpdateHighlightPosition(index, 5);

                OnLerpEndEvent?.Invoke();
            });
        }
        else if (y >= 3)
        {
            scroll = y - 2;
            y = 2;

            Vector3 destination = gridLayout.CellGap * scroll * Vector3.back;

            if (scroll == 0)
            {
                destination.z += gridLayout.CellGap / 2f + 0.02f;
            }
            else
            {
                destination.z += gridLayout.CellGap / 2f;
            }

            onInvalidDestination = destination;
            OnLerpBeginEvent?.Invoke();

            ReferencePoint.transform.DOMove(destination, Time.deltaTime * lowpassFactor, false).OnComplete(() =>
            {
                ReferencePoint.position = destination;

                UpdateGridPositions();

                UpdateHighlightPosition(index, 5);

                OnLerpEndEvent?.Invoke();
            });
        }

        // HighlightModelData is told at once, before the tween finishes.
        Singleton<HighlightModelData>.Instance.ManualOverride(index);
    }
    #endregion

}
