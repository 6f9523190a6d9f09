/*
 * Tilts the object toward the mouse pointer: each frame the pointer's offset from screen center,
 * clamped to -1..1 per axis, is smoothed and applied as a small rotation on top of the starting
 * local rotation.
 */
using UnityEngine;

namespace HSVPicker.Examples
{
    public class TiltWindow : MonoBehaviour
    {
        public Vector2 range = new Vector2(5f, 3f);

        private Transform mTrans;
        private Vector2 mRot = Vector2.zero;
        private Quaternion mStart;

        private void Start()
        {
            mTrans = transform;
            mStart = mTrans.localRotation;
        }

        private void Update()
        {
            Vector3 pos = Input.mousePosition;

            var halfScreenWidth = Screen.width*0.5f;
            var halfScreenHeight = Screen.height*0.5f;

            var halfPercentX = Mathf.Clamp((pos.x - halfScreenWidth)/halfScreenWidth, -1f, 1f);
            var halfPercentY = Mathf.Clamp((pos.y - halfScreenHeight)/halfScreenHeight, -1f, 1f);
            // Closes deltaTime*5 of the gap each frame; at 60 fps that is about 8%, so the tilt
            // eases toward the pointer.
            mRot = Vector2.Lerp(mRot, new Vector2(halfPercentX, halfPercentY), Time.deltaTime*5f);
            mTrans.localRotation = mStart*Quaternion.Euler(-mRot.y*range.y, mRot.x*range.x, 0f);
        }
    }
}
