/*
 * Spins this object in local space at 10 degrees per second, in the negative direction, about each
 * flagged axis, and also offers one-off turns by a given angle. RotateYBy turns opposite to the
 * sign given.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
    public bool rotateX;
    public bool rotateY;
    public bool rotateZ;

    void Update()
    {
        if (rotateX)
            transform.Rotate(Vector3.right * -10 * Time.deltaTime);
        if (rotateY)
            transform.Rotate(Vector3.up * -10 * Time.deltaTime);
        if (rotateZ)
            transform.Rotate(Vector3.forward * -10 * Time.deltaTime);
    }

    public void RotateXBy(float val)
    {
        transform.Rotate(Vector3.right * val);


    }

    public void RotateYBy(float val)
    {
        transform.Rotate(-Vector3.up * val);
    }

    public void RotateZBy(float val)
    {
        transform.Rotate(Vector3.forward * val);
    }
}
