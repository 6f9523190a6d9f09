/*
 * Abstract ScriptableObject base for layouts, holding the selection state that navigation works
 * on. Subclasses override these virtual methods, and any method left unoverridden throws
 * NotImplementedException when called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public abstract class Layout : ScriptableObject
{
    /// <summary>
    /// Shared with subclasses: GridLayout passes currentCellIndex by ref to its navigation
    /// handlers, which may change it, and passes totalElementCount along to them.
    /// </summary>
    public uint currentCellIndex;
    public uint totalElementCount;

    public virtual void Init()
    {
        throw new NotImplementedException("Please provide the override logic for Init()");
    }

    public virtual List<Vector3> GenerateLayoutPositions(Vector3 referencePosition, int totalElements)
    {
        throw new NotImplementedException("Please provide the override logic for GenerateLayoutPositions()");
    }

    public virtual Vector3 GetPositionForIndex(Vector3 referencePosition, int index)
    {
        throw new NotImplementedException("Please provide the override logic for GetPositionForIndex()");
    }

    public virtual uint NavigateLeft(Action<int> ValidNavigationCallback, Action<int> InvalidNavigationCallback)
    {
        throw new NotImplementedException("Please provide the override logic for NavigateLeft()");
    }

    public virtual uint NavigateRight(Action<int> ValidNavigationCallback, Action<int> InvalidNavigationCallback)
    {
        throw new NotImplementedException("Please provide the override logic for NavigateRight()");
    }

    public virtual uint NavigateUp(Action<int> ValidNavigationCallback, Action<int> InvalidNavigationCallback)
    {
        throw new NotImplementedException("Please provide the override logic for NavigateTop()");
    }

    public virtual uint NavigateDown(Action<int> ValidNavigationCallback, Action<int> InvalidNavigationCallback)
    {
        throw new NotImplementedException("Please provide the override logic for NavigateBottom()");
    }
}
