/// <summary>
/// A forward/up axis pair: the OR of one forward and one up AxisOrientation.
/// </summary>
public enum AxisOrientationPair : uint
{
    /// <summary>
    /// Each member ORs one forward flag with one up flag on a different axis. The explicit uint
    /// casts are needed because members of another enum cannot initialise these directly.
    /// </summary>
    POS_Z_F_POS_Y_U = (uint)(AxisOrientation.POSITIVE_Z_FORWARD | AxisOrientation.POSITIVE_Y_UP),
    POS_Z_F_NEG_Y_U = (uint)(AxisOrientation.POSITIVE_Z_FORWARD | AxisOrientation.NEGATIVE_Y_UP),
    POS_Z_F_POS_X_U = (uint)(AxisOrientation.POSITIVE_Z_FORWARD | AxisOrientation.POSITIVE_X_UP),
    POS_Z_F_NEG_X_U = (uint)(AxisOrientation.POSITIVE_Z_FORWARD | AxisOrientation.NEGATIVE_X_UP),
    /// <summary>
    /// Z forward, positive or negative, pairs with the four up flags of Y and X, which gives four
    /// members each.
    /// </summary>
    NEG_Z_F_POS_Y_U = (uint)(AxisOrientation.NEGATIVE_Z_FORWARD | AxisOrientation.POSITIVE_Y_UP),
    NEG_Z_F_NEG_Y_U = (uint)(AxisOrientation.NEGATIVE_Z_FORWARD | AxisOrientation.NEGATIVE_Y_UP),
    NEG_Z_F_POS_X_U = (uint)(AxisOrientation.NEGATIVE_Z_FORWARD | AxisOrientation.POSITIVE_X_UP),
    NEG_Z_F_NEG_X_U = (uint)(AxisOrientation.NEGATIVE_Z_FORWARD | AxisOrientation.NEGATIVE_X_UP),
    /// <summary>
    /// X forward pairs with the up flags of Y and Z.
    /// </summary>
    POS_X_F_POS_Y_U = (uint)(AxisOrientation.POSITIVE_X_FORWARD | AxisOrientation.POSITIVE_Y_UP),
    POS_X_F_NEG_Y_U = (uint)(AxisOrientation.POSITIVE_X_FORWARD | AxisOrientation.NEGATIVE_Y_UP),
    POS_X_F_POS_Z_U = (uint)(AxisOrientation.POSITIVE_X_FORWARD | AxisOrientation.POSITIVE_Z_UP),
    POS_X_F_NEG_Z_U = (uint)(AxisOrientation.POSITIVE_X_FORWARD | AxisOrientation.NEGATIVE_Z_UP),
    NEG_X_F_POS_Y_U = (uint)(AxisOrientation.NEGATIVE_X_FORWARD | AxisOrientation.POSITIVE_Y_UP),
    NEG_X_F_NEG_Y_U = (uint)(AxisOrientation.NEGATIVE_X_FORWARD | AxisOrientation.NEGATIVE_Y_UP),
    NEG_X_F_POS_Z_U = (uint)(AxisOrientation.NEGATIVE_X_FORWARD | AxisOrientation.POSITIVE_Z_UP),
    NEG_X_F_NEG_Z_U = (uint)(AxisOrientation.NEGATIVE_X_FORWARD | AxisOrientation.NEGATIVE_Z_UP),
    /// <summary>
    /// Y forward pairs with the up flags of X and Z. Six forward flags times four up flags give the
    /// 24 members.
    /// </summary>
    POS_Y_F_POS_X_U = (uint)(AxisOrientation.POSITIVE_Y_FORWARD | AxisOrientation.POSITIVE_X_UP),
    POS_Y_F_NEG_X_U = (uint)(AxisOrientation.POSITIVE_Y_FORWARD | AxisOrientation.NEGATIVE_X_UP),
    POS_Y_F_POS_Z_U = (uint)(AxisOrientation.POSITIVE_Y_FORWARD | AxisOrientation.POSITIVE_Z_UP),
    POS_Y_F_NEG_Z_U = (uint)(AxisOrientation.POSITIVE_Y_FORWARD | AxisOrientation.NEGATIVE_Z_UP),
    NEG_Y_F_POS_X_U = (uint)(AxisOrientation.NEGATIVE_Y_FORWARD | AxisOrientation.POSITIVE_X_UP),
    NEG_Y_F_NEG_X_U = (uint)(AxisOrientation.NEGATIVE_Y_FORWARD | AxisOrientation.NEGATIVE_X_UP),
    NEG_Y_F_POS_Z_U = (uint)(AxisOrientation.NEGATIVE_Y_FORWARD | AxisOrientation.POSITIVE_Z_UP),
    NEG_Y_F_NEG_Z_U = (uint)(AxisOrientation.NEGATIVE_Y_FORWARD | AxisOrientation.NEGATIVE_Z_UP)
}
