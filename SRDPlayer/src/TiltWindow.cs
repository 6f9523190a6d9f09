/*
 * Tilts the object toward the mouse by smoothing the cursor's offset from the screen centre,
 * scaled to -1..1, into rotation on top of the starting local rotation.
 */
using UnityEngine;

public class TiltWindow : MonoBehaviour
{
    public Vector2 range = new Vector2(5f, 3f);

    private Transform mTrans;
    private Quaternion mStart;
    private Vector2 mRot = Vector2.zero;

    private void Start()
    {
        mTrans = transform;
        mStart = mTrans.localRotation;
    }

    void Update()
    {
        Vector3 pos = Input.mousePosition;

        float halfWidth = Screen.width * 0.5f;
        float halfHeight = Screen.height * 0.5f;

        float x = Mathf.Clamp((pos.x - halfWidth) / halfWidth, -1f, 1f);
        float y = Mathf.Clamp((pos.y - halfHeight) / halfHeight, -1f, 1f);
        mRot = Vector2.Lerp(mRot, new Vector2(x, y), Time.deltaTime * 5f);

        // With the cursor at the top-right corner and the default range, this adds 5 degrees of
        // yaw and -3 degrees of pitch.
        mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * range.y, mRot.x * range.x, 0f);
    }
}
