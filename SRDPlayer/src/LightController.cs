/*
 * Orbits the object around the vertical axis at its starting height while turning it toward the
 * world origin; ToggleLightRotation starts and stops it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightController : MonoBehaviour
{
    public float angle;

    public float rotateSpeed = 10f;

    public Image lightButtonImage;

    Vector3 startPos;

    bool rotate;

    private void Start()
    {
        startPos = transform.localPosition;
    }
    // Update is called once per frame
    void Update()
    {
        if (rotate)
        {
            angle += rotateSpeed * Time.deltaTime;

            transform.LookAt(Vector3.zero);
            // Radius is startPos.z: with 2 and angle 90, x is 2 and z 0.
            transform.localPosition = new Vector3(startPos.z * Mathf.Sin(Mathf.Deg2Rad * angle),
                    startPos.y,
                    startPos.z * Mathf.Cos(Mathf.Deg2Rad * angle));
        }
    }

    public void ToggleLightRotation()
    {
        rotate = !rotate;
    }
}
