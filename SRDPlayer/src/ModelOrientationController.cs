/*
 * Holds the forward and up axes being edited, plus the Reference pair they are committed to. It
 * rebuilds the lists of axes that can pair with each current choice and broadcasts them through
 * OnOrientationChangedEvent. Preview and Apply rotate the last model in ViewerDisplayParent's list
 * by the Euler angles OrientationHelpers gives for the pair. Apply also copies the edit into the
 * Reference pair and hands storing to ModelOrientationHandler, and the revert and reset methods
 * delegate to it as well.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the forward and up axes being edited apart from the Reference pair, which a model's load,
/// Apply and the handler's reset to the saved state set.
/// </summary>
public class ModelOrientationController : Singleton<ModelOrientationController>
{
    public AxisOrientation ForwardAxis = AxisOrientation.POSITIVE_Z_FORWARD;
    public AxisOrientation UpAxis = AxisOrientation.POSITIVE_Y_UP;

    public AxisOrientation ReferenceForwardAxis = AxisOrientation.POSITIVE_Z_FORWARD;
    public AxisOrientation ReferenceUpAxis = AxisOrientation.POSITIVE_Y_UP;

    public List<AxisOrientation> ForwardValues = new();
    public List<AxisOrientation> UpValues = new();

    public static Action<AxisOrientation, AxisOrientation, List<AxisOrientation>, List<AxisOrientation>> OnOrientationChangedEvent;

    private void Start()
    {
        UpdateOrientationCombinations();
    }

    public void UpdateOrientationCombinations()
    {
        ForwardValues.Clear();
        UpValues.Clear();

        // UpValues gets the up axes perpendicular to the current ForwardAxis, e.g. +Z forward
        // yields +Y, -Y, +X and -X up; ForwardValues likewise gets the forward axes perpendicular
        // to UpAxis.
        foreach (AxisOrientation forward in OrientationHelpers.CombinationMap[ForwardAxis])
        {
            UpValues.Add(forward);
        }

        foreach (AxisOrientation up in OrientationHelpers.CombinationMap[UpAxis])
        {
            ForwardValues.Add(up);
        }

        OnOrientationChangedEvent?.Invoke(ForwardAxis, UpAxis, ForwardValues, UpValues);
    }

    public void PreviewOrientationValues()
    {
        // The map key is the bitwise OR of the two axes cast to a pair; a pair absent from the
        // map, such as two axes on the same line, makes the indexer throw.
        ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].transform.rotation = Quaternion.Euler(
            OrientationHelpers.PairRotationVectorMap[(AxisOrientationPair)(ForwardAxis | UpAxis)]);
    }

    public void ApplyOrientationValues()
    {
        ReferenceForwardAxis = ForwardAxis;
        ReferenceUpAxis = UpAxis;
        ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].transform.rotation = Quaternion.Euler(
            OrientationHelpers.PairRotationVectorMap[(AxisOrientationPair)(ReferenceForwardAxis | ReferenceUpAxis)]);
        ModelOrientationHandler.Instance.ApplyPositionAndScale();
    }

    public void RevertOrientationValues()
    {
        ModelOrientationHandler.Instance.RevertPositionAndScale();
    }

    public void RevertOrientationValues(Quaternion _defaultLocalRotation)
    {
        ModelOrientationHandler.Instance.RevertPositionAndScale(_defaultLocalRotation);
    }

    public void ResetOrientationValues()
    {
        ModelOrientationHandler.Instance.ResetPositionAndScale();
    }

    public void ResetModelComposition()
    {
        // Passing false restores the saved state without leaving the current menu.
        ModelOrientationHandler.Instance.ResetPositionAndScale(false);
    }
}
