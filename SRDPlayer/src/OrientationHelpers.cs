/*
 * Static lookup tables for model orientation: the Euler rotation for each forward/up axis pair,
 * the axes that may pair with a given axis, and a label for each axis. ModelOrientationController
 * reads CombinationMap to build its choice lists and PairRotationVectorMap to rotate the model.
 * Every forward/up pair that CombinationMap can produce has an entry in PairRotationVectorMap.
 */
using System.Collections.Generic;
using UnityEngine;

public static class OrientationHelpers
{
    /// <summary>
    /// Euler angles in degrees for Quaternion.Euler, which applies the z, then x, then y rotation.
    /// There are twenty-four entries: six forward directions, each with the four up directions
    /// perpendicular to it. +Z forward with +Y up is the zero rotation, and -Z forward with +Y up
    /// is a 180 degree turn about y. Within the Z and X forward groups, -Y up adds 180 about z to
    /// the +Y up entry.
    /// </summary>
    public static readonly Dictionary<AxisOrientationPair, Vector3> PairRotationVectorMap = new()
    {
        { AxisOrientationPair.POS_Z_F_POS_Y_U, new Vector3(0, 0, 0) },
        { AxisOrientationPair.POS_Z_F_NEG_Y_U, new Vector3(0, 0, 180) },
        { AxisOrientationPair.POS_Z_F_POS_X_U, new Vector3(0, 0, 270) },
        { AxisOrientationPair.POS_Z_F_NEG_X_U, new Vector3(0, 0, 90) },

        { AxisOrientationPair.NEG_Z_F_POS_Y_U, new Vector3(0, 180, 0) },
        { AxisOrientationPair.NEG_Z_F_NEG_Y_U, new Vector3(0, 180, 180) },
        { AxisOrientationPair.NEG_Z_F_POS_X_U, new Vector3(0, 180, 90) },
        { AxisOrientationPair.NEG_Z_F_NEG_X_U, new Vector3(0, 180, 270) },

        { AxisOrientationPair.POS_X_F_POS_Y_U, new Vector3(0, 90, 0) },
        { AxisOrientationPair.POS_X_F_NEG_Y_U, new Vector3(0, 90, 180) },
        { AxisOrientationPair.POS_X_F_POS_Z_U, new Vector3(0, 90, 90) },
        { AxisOrientationPair.POS_X_F_NEG_Z_U, new Vector3(0, 90, 270) },

        { AxisOrientationPair.NEG_X_F_POS_Y_U, new Vector3(0, 270, 0) },
        { AxisOrientationPair.NEG_X_F_NEG_Y_U, new Vector3(0, 270, 180) },
        { AxisOrientationPair.NEG_X_F_POS_Z_U, new Vector3(0, 270, 270) },
        { AxisOrientationPair.NEG_X_F_NEG_Z_U, new Vector3(0, 270, 90) },

        { AxisOrientationPair.POS_Y_F_POS_Z_U, new Vector3(270, 180, 0) },
        { AxisOrientationPair.POS_Y_F_NEG_Z_U, new Vector3(270, 0, 0) },
        { AxisOrientationPair.POS_Y_F_POS_X_U, new Vector3(270, 270, 0) },
        { AxisOrientationPair.POS_Y_F_NEG_X_U, new Vector3(270, 90, 0) },

        { AxisOrientationPair.NEG_Y_F_POS_Z_U, new Vector3(90, 0, 0) },
        { AxisOrientationPair.NEG_Y_F_NEG_Z_U, new Vector3(90, 180, 0) },
        { AxisOrientationPair.NEG_Y_F_POS_X_U, new Vector3(90, 90, 0) },
        { AxisOrientationPair.NEG_Y_F_NEG_X_U, new Vector3(90, 270, 0) },
    };

    /// <summary>
    /// Keyed by either a forward or an up axis; each set holds the four axes of the other kind
    /// perpendicular to the key, so both signs of the key's own line are excluded. For example, +X
    /// forward pairs with +Y, -Y, +Z and -Z up. Twelve keys cover all six directions as forward and
    /// as up. The controller looks up ForwardAxis to fill its up list and UpAxis to fill its
    /// forward list.
    /// </summary>
    public static readonly Dictionary<AxisOrientation, HashSet<AxisOrientation>> CombinationMap = new()
    {
        { AxisOrientation.POSITIVE_Z_FORWARD, new HashSet<AxisOrientation>() {
            AxisOrientation.POSITIVE_Y_UP, AxisOrientation.NEGATIVE_Y_UP,
            AxisOrientation.POSITIVE_X_UP, AxisOrientation.NEGATIVE_X_UP } },
        { AxisOrientation.NEGATIVE_Z_FORWARD, new HashSet<AxisOrientation>() {
            AxisOrientation.POSITIVE_Y_UP, AxisOrientation.NEGATIVE_Y_UP,
            AxisOrientation.POSITIVE_X_UP, AxisOrientation.NEGATIVE_X_UP } },


        { AxisOrientation.POSITIVE_X_FORWARD, new HashSet<AxisOrientation>() {
            AxisOrientation.POSITIVE_Y_UP, AxisOrientation.NEGATIVE_Y_UP,
            AxisOrientation.POSITIVE_Z_UP, AxisOrientation.NEGATIVE_Z_UP } },
        { AxisOrientation.NEGATIVE_X_FORWARD, new HashSet<AxisOrientation>() {
            AxisOrientation.POSITIVE_Y_UP, AxisOrientation.NEGATIVE_Y_UP,
            AxisOrientation.POSITIVE_Z_UP, AxisOrientation.NEGATIVE_Z_UP } },


        { AxisOrientation.POSITIVE_Y_FORWARD, new HashSet<AxisOrientation>() {
            AxisOrientation.POSITIVE_Z_UP, AxisOrientation.NEGATIVE_Z_UP,
            AxisOrientation.POSITIVE_X_UP, AxisOrientation.NEGATIVE_X_UP } },
        { AxisOrientation.NEGATIVE_Y_FORWARD, new HashSet<AxisOrientation>() {
            AxisOrientation.POSITIVE_Z_UP, AxisOrientation.NEGATIVE_Z_UP,
            AxisOrientation.POSITIVE_X_UP, AxisOrientation.NEGATIVE_X_UP } },


        { AxisOrientation.POSITIVE_Y_UP, new HashSet<AxisOrientation>() {
            AxisOrientation.POSITIVE_Z_FORWARD, AxisOrientation.NEGATIVE_Z_FORWARD,
            AxisOrientation.POSITIVE_X_FORWARD, AxisOrientation.NEGATIVE_X_FORWARD } },
        { AxisOrientation.NEGATIVE_Y_UP, new HashSet<AxisOrientation>() {
            AxisOrientation.POSITIVE_Z_FORWARD, AxisOrientation.NEGATIVE_Z_FORWARD,
            AxisOrientation.POSITIVE_X_FORWARD, AxisOrientation.NEGATIVE_X_FORWARD } },


        { AxisOrientation.POSITIVE_X_UP, new HashSet<AxisOrientation>() {
            AxisOrientation.POSITIVE_Z_FORWARD, AxisOrientation.NEGATIVE_Z_FORWARD,
            AxisOrientation.POSITIVE_Y_FORWARD, AxisOrientation.NEGATIVE_Y_FORWARD } },
        { AxisOrientation.NEGATIVE_X_UP, new HashSet<AxisOrientation>() {
            AxisOrientation.POSITIVE_Z_FORWARD, AxisOrientation.NEGATIVE_Z_FORWARD,
            AxisOrientation.POSITIVE_Y_FORWARD, AxisOrientation.NEGATIVE_Y_FORWARD } },


        { AxisOrientation.POSITIVE_Z_UP, new HashSet<AxisOrientation>() {
            AxisOrientation.POSITIVE_X_FORWARD, AxisOrientation.NEGATIVE_X_FORWARD,
            AxisOrientation.POSITIVE_Y_FORWARD, AxisOrientation.NEGATIVE_Y_FORWARD } },
        { AxisOrientation.NEGATIVE_Z_UP, new HashSet<AxisOrientation>() {
            AxisOrientation.POSITIVE_X_FORWARD, AxisOrientation.NEGATIVE_X_FORWARD,
            AxisOrientation.POSITIVE_Y_FORWARD, AxisOrientation.NEGATIVE_Y_FORWARD } },
    };

    /// <summary>
    /// Label for each of the twelve axis values: sign and axis letter followed by Forward or Up.
    /// </summary>
    public static readonly Dictionary<AxisOrientation, string> OrientationStringMap = new()
    {
        { AxisOrientation.POSITIVE_Z_FORWARD, "+Z Forward" },
        { AxisOrientation.NEGATIVE_Z_FORWARD, "-Z Forward" },
        { AxisOrientation.POSITIVE_X_FORWARD, "+X Forward" },
        { AxisOrientation.NEGATIVE_X_FORWARD, "-X Forward" },
        { AxisOrientation.POSITIVE_Y_FORWARD, "+Y Forward" },
        { AxisOrientation.NEGATIVE_Y_FORWARD, "-Y Forward" },
        { AxisOrientation.POSITIVE_Z_UP, "+Z Up" },
        { AxisOrientation.NEGATIVE_Z_UP, "-Z Up" },
        { AxisOrientation.POSITIVE_X_UP, "+X Up" },
        { AxisOrientation.NEGATIVE_X_UP, "-X Up" },
        { AxisOrientation.POSITIVE_Y_UP, "+Y Up" },
        { AxisOrientation.NEGATIVE_Y_UP, "-Y Up" },
    };
}
