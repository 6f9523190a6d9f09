using UnityEngine;

/// <summary>
/// Finds the position from which a camera with a fixed rotation and field of view sees every given
/// point, as close as the frustum allows: the tightest fit of the horizontal and of the vertical
/// half-angle, whichever lies further back, and never closer than the near plane.
/// </summary>
public class CamAutoPos
{
    private readonly Vector3 right;
    private readonly Vector3 up;
    private readonly Vector3 forward;
    private readonly float tanHalfVertical;
    private readonly float tanHalfHorizontal;
    private readonly float near;

    public CamAutoPos(Quaternion rotation, float halfVerticalFov, float halfHorizontalFov, float near, float far)
    {
        right = rotation * Vector3.right;
        up = rotation * Vector3.up;
        forward = rotation * Vector3.forward;
        tanHalfVertical = Mathf.Tan(halfVerticalFov * Mathf.Deg2Rad);
        tanHalfHorizontal = Mathf.Tan(halfHorizontalFov * Mathf.Deg2Rad);
        this.near = near;
    }

    public Vector3 getCamPos(Vector3[] worldVertices)
    {
        // In the camera's axes a point (x, y, z) is seen when |x - cx| <= tan * (z - cz), and the
        // same for y. The largest x - tan*z and the smallest x + tan*z bound cx and cz.
        float maxXLow = float.MinValue, minXHigh = float.MaxValue;
        float maxYLow = float.MinValue, minYHigh = float.MaxValue;
        float minZ = float.MaxValue;
        foreach (Vector3 vertex in worldVertices)
        {
            float x = Vector3.Dot(vertex, right);
            float y = Vector3.Dot(vertex, up);
            float z = Vector3.Dot(vertex, forward);
            maxXLow = Mathf.Max(maxXLow, x - tanHalfHorizontal * z);
            minXHigh = Mathf.Min(minXHigh, x + tanHalfHorizontal * z);
            maxYLow = Mathf.Max(maxYLow, y - tanHalfVertical * z);
            minYHigh = Mathf.Min(minYHigh, y + tanHalfVertical * z);
            minZ = Mathf.Min(minZ, z);
        }

        float cx = 0.5f * (maxXLow + minXHigh);
        float cy = 0.5f * (maxYLow + minYHigh);
        float cz = Mathf.Min(0.5f * (minXHigh - maxXLow) / tanHalfHorizontal,
                             0.5f * (minYHigh - maxYLow) / tanHalfVertical,
                             minZ - near);
        return cx * right + cy * up + cz * forward;
    }
}
