/*
 * Maps a flat element index to a position on a grid that lies in the X–Z plane. The column (index
 * % colCount) steps along X and the row steps along Z, both by cellGap. The result is then shifted
 * back by halfXCellGap and halfYCellGap, and Y is always copied from referencePosition. The page
 * variants split the index into pages of elementsPerPage cells and push each page along +X, −X, +Z
 * or −Z. The push is either a fixed pageGap or, in the NoGap forms, one full page width or depth,
 * so that pages sit edge to edge. All nine formulas share one parameter list, and each ignores the
 * arguments it does not read. A colCount of zero, or an elementsPerPage of zero in the page
 * variants, makes the integer division throw DivideByZeroException.
 */
using UnityEngine;

public static class GridFormulae
{
    /// <summary>
    /// Single unpaged grid; rowCount, elementsPerPage and pageGap are unused here. Because index is
    /// an int and the counts are uint, the arithmetic runs in long, so a negative index gives
    /// negative offsets instead of wrapping. Example: with colCount 4, cellGap 2 and index 6, the
    /// column is 6 % 4 = 2 and the row is 6 / 4 = 1. That gives x = ref.x + 4 − halfXCellGap and z
    /// = ref.z + 2 − halfYCellGap.
    /// </summary>
    public static Vector3 BaseFormula(Vector3 referencePosition,
                                                    int index, uint rowCount,
                                                    uint colCount,
                                                    float cellGap,
                                                    float halfXCellGap,
                                                    float halfYCellGap,
                                                    uint elementsPerPage,
                                                    float pageGap)
    {
        return new Vector3(referencePosition.x + (index % colCount) * cellGap - halfXCellGap,
                                referencePosition.y,
                                referencePosition.z + (index / colCount) * cellGap - halfYCellGap);
    }

    /// <summary>
    /// The page number index / elementsPerPage moves X forward by pageGap per page, and the row
    /// within a page is (index % elementsPerPage) / colCount. The column uses index % colCount
    /// directly, which equals the column within the page only when elementsPerPage is a multiple of
    /// colCount. Example: colCount 3, elementsPerPage 6, pageGap 10, cellGap 1, index 8. Page 1
    /// adds 10, column 2 adds 2, and row (8 % 6) / 3 = 0, so x = ref.x + 12 − halfXCellGap and z =
    /// ref.z − halfYCellGap.
    /// </summary>
    public static Vector3 PositiveXPageIncrement(Vector3 referencePosition,
                                                    int index, uint rowCount,
                                                    uint colCount,
                                                    float cellGap,
                                                    float halfXCellGap,
                                                    float halfYCellGap,
                                                    uint elementsPerPage,
                                                    float pageGap)
    {
        return new Vector3(referencePosition.x + (index / elementsPerPage) * pageGap +
                                (index % colCount) * cellGap - halfXCellGap,
                                referencePosition.y,
                                referencePosition.z + (index % elementsPerPage / colCount) * cellGap - halfYCellGap);
    }

    /// <summary>
    /// Same split as PositiveXPageIncrement, but each page moves X back by pageGap. The cells
    /// inside a page still advance toward +X and +Z, so only the page origins march toward −X.
    /// </summary>
    public static Vector3 NegativeXPageIncrement(Vector3 referencePosition,
                                                    int index, uint rowCount,
                                                    uint colCount,
                                                    float cellGap,
                                                    float halfXCellGap,
                                                    float halfYCellGap,
                                                    uint elementsPerPage,
                                                    float pageGap)
    {
        return new Vector3(referencePosition.x - ((index / elementsPerPage) * pageGap) +
                                (index % colCount) * cellGap - halfXCellGap,
                                referencePosition.y,
                                referencePosition.z + (index % (int)elementsPerPage / colCount) * cellGap - halfYCellGap);
    }

    /// <summary>
    /// Pages stack along +Z by pageGap per page; X depends only on the column, so every page shares
    /// the same X columns.
    /// </summary>
    public static Vector3 PositiveZPageIncrement(Vector3 referencePosition,
                                                    int index, uint rowCount,
                                                    uint colCount,
                                                    float cellGap,
                                                    float halfXCellGap,
                                                    float halfYCellGap,
                                                    uint elementsPerPage,
                                                    float pageGap)
    {
        return new Vector3(referencePosition.x + (index % colCount) * cellGap - halfXCellGap,
                                referencePosition.y,
                                referencePosition.z + (index / elementsPerPage) * pageGap +
                                (index % (int)elementsPerPage / colCount) * cellGap - halfYCellGap);
    }

    /// <summary>
    /// Mirror of PositiveZPageIncrement: page origins step toward −Z by pageGap, while rows inside
    /// a page still grow toward +Z.
    /// </summary>
    public static Vector3 NegativeZPageIncrement(Vector3 referencePosition,
                                                    int index, uint rowCount,
                                                    uint colCount,
                                                    float cellGap,
                                                    float halfXCellGap,
                                                    float halfYCellGap,
                                                    uint elementsPerPage,
                                                    float pageGap)
    {
        return new Vector3(referencePosition.x + (index % colCount) * cellGap - halfXCellGap,
                                referencePosition.y,
                                referencePosition.z - (index / elementsPerPage) * pageGap +
                                (index % elementsPerPage / colCount) * cellGap - halfYCellGap);
    }
    /// <summary>
    /// Page stride is cellGap * colCount, one full row width, so each page starts one cell step
    /// past the last column of the page before and pageGap is ignored. Example: colCount 3, cellGap
    /// 2, elementsPerPage 6. Index 2 (page 0, column 2) gives x offset 4, and index 6 (page 1,
    /// column 0) gives 6, keeping even spacing across the page boundary.
    /// </summary>
    public static Vector3 PositiveXPageNoGap(Vector3 referencePosition,
                                                    int index, uint rowCount,
                                                    uint colCount,
                                                    float cellGap,
                                                    float halfXCellGap,
                                                    float halfYCellGap,
                                                    uint elementsPerPage,
                                                    float pageGap)
    {
        return new Vector3(referencePosition.x + (index / elementsPerPage) * (cellGap * colCount) +
                                (index % colCount) * cellGap - halfXCellGap,
                                referencePosition.y,
                                referencePosition.z + (index % elementsPerPage / colCount) * cellGap - halfYCellGap);
    }

    /// <summary>
    /// As PositiveXPageNoGap, but the page origins step toward −X by cellGap * colCount while the
    /// columns inside a page still run toward +X.
    /// </summary>
    public static Vector3 NegativeXPageNoGap(Vector3 referencePosition,
                                                    int index, uint rowCount,
                                                    uint colCount,
                                                    float cellGap,
                                                    float halfXCellGap,
                                                    float halfYCellGap,
                                                    uint elementsPerPage,
                                                    float pageGap)
    {
        return new Vector3(referencePosition.x - ((index / elementsPerPage) * (cellGap * colCount)) +
                                (index % colCount) * cellGap - halfXCellGap,
                                referencePosition.y,
                                referencePosition.z + (index % (int)elementsPerPage / colCount) * cellGap - halfYCellGap);
    }

    /// <summary>
    /// Page stride along Z is cellGap * rowCount, so this and NegativeZPageNoGap are the only
    /// formulas that read rowCount. Pages abut only when elementsPerPage / colCount rows fit within
    /// rowCount.
    /// </summary>
    public static Vector3 PositiveZPageNoGap(Vector3 referencePosition,
                                                int index, uint rowCount,
                                                uint colCount,
                                                float cellGap,
                                                float halfXCellGap,
                                                float halfYCellGap,
                                                uint elementsPerPage,
                                                float pageGap)
    {

        return new Vector3(referencePosition.x + (index % colCount) * cellGap - halfXCellGap,
                                referencePosition.y,
                                referencePosition.z + (index / elementsPerPage) * (cellGap * rowCount) +
                                (index % (int)elementsPerPage / colCount) * cellGap - halfYCellGap);
    }


    /// <summary>
    /// Page origins step toward −Z by cellGap * rowCount; the rows inside a page still grow toward
    /// +Z.
    /// </summary>
    public static Vector3 NegativeZPageNoGap(Vector3 referencePosition,
                                                    int index, uint rowCount,
                                                    uint colCount,
                                                    float cellGap,
                                                    float halfXCellGap,
                                                    float halfYCellGap,
                                                    uint elementsPerPage,
                                                    float pageGap)
    {
        return new Vector3(referencePosition.x + (index % colCount) * cellGap - halfXCellGap,
                                referencePosition.y,
                                referencePosition.z - (index / elementsPerPage) * (cellGap * rowCount) +
                                (index % (int)elementsPerPage / colCount) * cellGap - halfYCellGap);
    }
}
