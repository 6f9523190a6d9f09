/*
 * Computes world positions for elements laid out in rows and columns, paged once they outnumber
 * the cells, and moves a selected cell index around that grid. Init derives half-extent offsets
 * and the page size from the serialized settings. GetPositionForIndex hands these to a formula
 * chosen by the variation, and GenerateLayoutPositions repeats that for each index. The Navigate
 * methods choose a handler by variation the same way and pass the base class's currentCellIndex by
 * reference so the handler can move it. Init must run before any position is requested.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Grid Layout", menuName = "Layouts/Grid", order = 1)]
[Serializable]
public class GridLayout : Layout
{
    /// <summary>
    /// Signature shared by the position formulas; each receives the values cached by Init instead
    /// of deriving them per call.
    /// </summary>
    private delegate Vector3 GridFormulaVariant(Vector3 referencePosition,int index, uint rowCount, uint colCount, float cellGap, float halfXCellGap, float halfYCellGap, uint elementsPerPage, float pageGap);
    /// <summary>
    /// Signature shared by the navigation handlers; the cell index is passed by ref so the handler
    /// can change the stored selection, and both callbacks are forwarded unchanged.
    /// </summary>
    private delegate uint GridNavigationVariant(ref uint currentCellIndex, uint rowCount, uint columnCount, uint totalElementCount, Action<int> ValidNavigationCallback, Action<int> InvalidNavigationCallback);

    /// <summary>
    /// Every enum value has an entry here, so the lookup in GetPositionForIndex never misses and
    /// never yields null.
    /// </summary>
    private static Dictionary<VARIATION, GridFormulaVariant> gridFormulaMap = new Dictionary<VARIATION, GridFormulaVariant>()
    {
        { VARIATION.VARIATION_0, new GridFormulaVariant(GridFormulae.BaseFormula) },
        { VARIATION.VARIATION_1, new GridFormulaVariant(GridFormulae.PositiveXPageIncrement) },
        { VARIATION.VARIATION_2, new GridFormulaVariant(GridFormulae.NegativeXPageIncrement) },
        { VARIATION.VARIATION_3, new GridFormulaVariant(GridFormulae.PositiveZPageIncrement) },
        { VARIATION.VARIATION_4, new GridFormulaVariant(GridFormulae.NegativeZPageIncrement) },
        { VARIATION.VARIATION_5, new GridFormulaVariant(GridFormulae.PositiveXPageNoGap) },
        { VARIATION.VARIATION_6, new GridFormulaVariant(GridFormulae.NegativeXPageNoGap) },
        { VARIATION.VARIATION_7, new GridFormulaVariant(GridFormulae.PositiveZPageNoGap) },
        { VARIATION.VARIATION_8, new GridFormulaVariant(GridFormulae.NegativeZPageNoGap) },
    };

    /// <summary>
    /// Only VARIATION_7 has a handler in this map and the three below, so navigation works only
    /// under that variation; for any other, the dictionary indexer throws KeyNotFoundException.
    /// </summary>
    private static Dictionary<VARIATION, GridNavigationVariant> gridUpNavigationMap = new Dictionary<VARIATION, GridNavigationVariant>()
    {
        { VARIATION.VARIATION_7, new GridNavigationVariant(GridNavigation.NavigateUp_Variation7) },
    };

    private static Dictionary<VARIATION, GridNavigationVariant> gridDownNavigationMap = new Dictionary<VARIATION, GridNavigationVariant>()
    {
        { VARIATION.VARIATION_7, new GridNavigationVariant(GridNavigation.NavigateDown_Variation7) },
    };

    private static Dictionary<VARIATION, GridNavigationVariant> gridLeftNavigationMap = new Dictionary<VARIATION, GridNavigationVariant>()
    {
        { VARIATION.VARIATION_7, new GridNavigationVariant(GridNavigation.NavigateLeft_Variation7) },
    };

    private static Dictionary<VARIATION, GridNavigationVariant> gridRightNavigationMap = new Dictionary<VARIATION, GridNavigationVariant>()
    {
        { VARIATION.VARIATION_7, new GridNavigationVariant(GridNavigation.NavigateRight_Variation7) },
    };

    /// <summary>
    /// Key into the formula and navigation maps; the layout each value gives is set by those map
    /// entries.
    /// </summary>
    [Serializable]
    public enum VARIATION
    {
        VARIATION_0,
        VARIATION_1,
        VARIATION_2,
        VARIATION_3,
        VARIATION_4,
        VARIATION_5,
        VARIATION_6,
        VARIATION_7,
        VARIATION_8,
    }

    [SerializeField]
    private VARIATION variation = VARIATION.VARIATION_3;
    /// <summary>
    /// The Range attribute limits only inspector edits; Init assumes both counts are at least 1,
    /// because it subtracts 1 from these unsigned values.
    /// </summary>
    [SerializeField] [Range(1, 6)]
    private uint columnCount = 5;
    [SerializeField] [Range(1, 6)]
    private uint rowCount = 3;
    [SerializeField]
    private float cellGap = 5.10f;
    [SerializeField]
    private float pageGap = 5.07f;

    /// <summary>
    /// These derived fields hold zero or stale values until Init runs.
    /// </summary>
    private Vector2 half;
    private float halfCellGap;
    private float halfXCellGap;
    private float halfYCellGap;
    private uint elementsPerPage;

    public uint ColumnCount => columnCount;
    public uint RowCount => rowCount;
    public float CellGap => cellGap;
    public float PageGap => pageGap;

    public override void Init()
    {
        halfCellGap = cellGap * 0.5f;

        // Half the grid's span in cells, measured between the centres of the outer cells; the
        // default 5 columns and 3 rows give (2, 1).
        half = new Vector2((float)(columnCount - 1) / 2,
                (float)(rowCount - 1) / 2);


        // Converts that span to distance: with cellGap 5.10 the defaults give 10.2 and 5.1.
        halfXCellGap = half.x * cellGap;
        halfYCellGap = half.y * cellGap;

        // Cells per page; the defaults give 5 × 3 = 15.
        elementsPerPage = columnCount * rowCount;
    }

    public override List<Vector3> GenerateLayoutPositions(Vector3 referencePosition, int totalElements)
    {
        // A negative count makes the List constructor throw, and zero returns an empty list.
        List<Vector3> positions = new List<Vector3>(totalElements); // Pre-allocate memory for efficiency

        for (int i = 0; i < totalElements; i++)
        {
            // List index i holds element i's position, so callers can match elements by index.
            positions.Add(GetPositionForIndex(referencePosition, i));
        }

        return positions;
    }

    public override Vector3 GetPositionForIndex(Vector3 referencePosition, int index)
    {
        // Because the formula uses values cached by Init, changes to the serialized settings do
        // not affect positions until Init runs again.
        Vector3? calculatedPosition = gridFormulaMap[variation]?.Invoke(referencePosition,
                                                                        index,
                                                                        rowCount,
                                                                        columnCount,
                                                                        cellGap,
                                                                        halfXCellGap,
                                                                        halfYCellGap,
                                                                        elementsPerPage,
                                                                        pageGap);
        // The null-conditional produces a nullable; the cast back succeeds because every map entry
        // is a non-null delegate.
        return (Vector3)calculatedPosition;
    }

    public override uint NavigateLeft(Action<int> ValidNavigationCallback, Action<int> InvalidNavigationCallback)
    {
        // The handler supplies the returned index and may also update currentCellIndex through the
        // ref.
        uint? calculatedUpIndex = gridLeftNavigationMap[variation]?.Invoke(ref currentCellIndex,
                                                                          RowCount,
                                                                          ColumnCount,
                                                                          totalElementCount,
                                                                          ValidNavigationCallback,
                                                                          InvalidNavigationCallback);
        return (uint)calculatedUpIndex;
    }

    public override uint NavigateRight(Action<int> ValidNavigationCallback, Action<int> InvalidNavigationCallback)
    {
        uint? calculatedUpIndex = gridRightNavigationMap[variation]?.Invoke(ref currentCellIndex,
                                                                          RowCount,
                                                                          ColumnCount,
                                                                          totalElementCount,
                                                                          ValidNavigationCallback,
                                                                          InvalidNavigationCallback);
        return (uint)calculatedUpIndex;
    }

    public override uint NavigateUp(Action<int> ValidNavigationCallback, Action<int> InvalidNavigationCallback)
    {
        uint? calculatedUpIndex = gridUpNavigationMap[variation]?.Invoke(ref currentCellIndex,
                                                                          RowCount,
                                                                          ColumnCount,
                                                                          totalElementCount,
                                                                          ValidNavigationCallback,
                                                                          InvalidNavigationCallback);
        return (uint)calculatedUpIndex;
    }

    public override uint NavigateDown(Action<int> ValidNavigationCallback, Action<int> InvalidNavigationCallback)
    {
        // As with the other directions, totalElementCount on the base should be set before
        // navigating, since the handler receives it.
        uint? calculatedUpIndex = gridDownNavigationMap[variation]?.Invoke(ref currentCellIndex,
                                                                          RowCount,
                                                                          ColumnCount,
                                                                          totalElementCount,
                                                                          ValidNavigationCallback,
                                                                          InvalidNavigationCallback);
        return (uint)calculatedUpIndex;
    }
}
