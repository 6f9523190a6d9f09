/*
 * Moves a uint cell index around a row-major grid in which "up" means the next row in index order
 * (+columnCount), "down" the previous row, and left and right ±1 within the same row. Each
 * function either rejects the move or writes the new index through the ref parameter. It then
 * fires the matching callback with the index cast to int and returns that index, so callers can
 * use either the ref value or the return value. Callbacks may be null, because they are invoked
 * with ?.. Only NavigateUp reads rowCount, and neither Down nor Left reads totalElementCount.
 */
using System;
using UnityEngine;


public static class GridNavigation
{
    /// <summary>
    /// Moves up by one row. Near the end it snaps to the last element, or refuses the move when
    /// already on the last row or the grid is empty (the snap would wrap around in uint).
    /// </summary>
    public static uint NavigateUp_Variation7(ref uint currentCellIndex,
                                                uint rowCount,
                                                uint columnCount,
                                                uint totalElementCount,
                                                Action<int> ValidNavigationCallback,
                                                Action<int> InvalidNavigationCallback)
    {
        // The divisor is columnCount * rowCount, so with rowCount 1 this is the row count
        // ceil(total / columnCount). Example: columnCount 4, rowCount 1, total 10 gives totalRow
        // 3. Index 7 is on row 1, and 7 + 4 = 11 ≥ 10, so it snaps to 9. Index 9 is on row 2 =
        // totalRow − 1, so the move is refused. A columnCount of zero throws on the uint division
        // in the next line.
        int totalRow = Mathf.CeilToInt(totalElementCount / (float)(columnCount * rowCount));
        int currentRow = Mathf.FloorToInt(currentCellIndex / columnCount);
        if (currentCellIndex + columnCount >= totalElementCount)
        {
            if (currentRow == totalRow - 1 || totalElementCount == 0)
            {
                InvalidNavigationCallback?.Invoke((int)currentCellIndex);
                return currentCellIndex;
            }
            currentCellIndex = totalElementCount - 1;

            ValidNavigationCallback?.Invoke((int)currentCellIndex);
            return currentCellIndex;
        }
        currentCellIndex = currentCellIndex + columnCount;

        ValidNavigationCallback?.Invoke((int)currentCellIndex);
        return currentCellIndex;
    }


    /// <summary>
    /// Refuses the move on row 0. Otherwise it subtracts columnCount, which cannot underflow
    /// because the index is then at least columnCount. Example: columnCount 4 and index 5 gives 1.
    /// A columnCount of zero throws DivideByZeroException.
    /// </summary>
    public static uint NavigateDown_Variation7(ref uint currentCellIndex,
                                                    uint rowCount,
                                                    uint columnCount,
                                                    uint totalElementCount,
                                                    Action<int> ValidNavigationCallback,
                                                    Action<int> InvalidNavigationCallback)
    {
        if (currentCellIndex / columnCount == 0)
        {
            InvalidNavigationCallback?.Invoke((int)currentCellIndex);
            return currentCellIndex;
        }
        currentCellIndex = currentCellIndex - columnCount;

        ValidNavigationCallback?.Invoke((int)currentCellIndex);
        return currentCellIndex;
    }

    /// <summary>
    /// Refuses at column 0 instead of wrapping to the end of the previous row. Example: columnCount
    /// 4 and index 4 is refused, while index 6 becomes 5.
    /// </summary>
    public static uint NavigateLeft_Variation7(ref uint currentCellIndex,
                                                uint rowCount,
                                                uint columnCount,
                                                uint totalElementCount,
                                                Action<int> ValidNavigationCallback,
                                                Action<int> InvalidNavigationCallback)
    {
        if (currentCellIndex % columnCount == 0)
        {
            InvalidNavigationCallback?.Invoke((int)currentCellIndex);
            return currentCellIndex;
        }
        currentCellIndex = currentCellIndex - 1;

        ValidNavigationCallback?.Invoke((int)currentCellIndex);
        return currentCellIndex;
    }

    public static uint NavigateRight_Variation7(ref uint currentCellIndex,
                                                    uint rowCount,
                                                    uint columnCount,
                                                    uint totalElementCount,
                                                    Action<int> ValidNavigationCallback,
                                                    Action<int> InvalidNavigationCallback)
    {
        // Two stops apply: the last column of a row, and the last element of a partly filled final
        // row. Example: columnCount 4 and total 6. Index 5 is in column 1, but 5 + 1 ≥ 6, so the
        // move is refused.
        if ((currentCellIndex % columnCount == columnCount - 1) || currentCellIndex + 1 >= totalElementCount)
        {
            InvalidNavigationCallback?.Invoke((int)currentCellIndex);
            return currentCellIndex;
        }
        currentCellIndex = currentCellIndex + 1;
        ValidNavigationCallback?.Invoke((int)currentCellIndex);
        return currentCellIndex;
    }
}
