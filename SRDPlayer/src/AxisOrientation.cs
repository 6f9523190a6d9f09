using System;

/// <summary>
/// A model axis chosen as forward or as up, one bit each, so that a forward axis OR an up axis
/// gives an AxisOrientationPair. Saved as a number.
/// </summary>
[Flags]
public enum AxisOrientation : uint
{
    POSITIVE_Z_FORWARD = 1 << 0,
    NEGATIVE_Z_FORWARD = 1 << 1,
    POSITIVE_X_FORWARD = 1 << 2,
    NEGATIVE_X_FORWARD = 1 << 3,
    POSITIVE_Y_FORWARD = 1 << 4,
    NEGATIVE_Y_FORWARD = 1 << 5,
    POSITIVE_Z_UP = 1 << 6,
    NEGATIVE_Z_UP = 1 << 7,
    POSITIVE_X_UP = 1 << 8,
    NEGATIVE_X_UP = 1 << 9,
    POSITIVE_Y_UP = 1 << 10,
    NEGATIVE_Y_UP = 1 << 11
}
