/// <summary>
/// A corner of a RectTransform, for RectTransformUtil's relative positions.
/// </summary>
public enum Corner
{
    LeftTop,
    RightTop,
    LeftBottom,
    RightBottom
}
