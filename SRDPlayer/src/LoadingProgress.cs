using UnityEngine;

public class LoadingProgress : MonoBehaviour
{

    /// <summary>
    /// Spins clockwise at 100 degrees per second, one full turn every 3.6 s.
    /// </summary>
    float rotateSpeed = 100f;

    // Update is called once per frame
    void Update()
    {
        Vector3 newRot = transform.localEulerAngles;
        newRot.z -= rotateSpeed * Time.deltaTime;
        transform.localEulerAngles = newRot;
    }
}
