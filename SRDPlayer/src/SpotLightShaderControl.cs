/*
 * Plays a 0.3-second pulse on this renderer's material. StartAnimation sets the "_Animation" flag
 * and records the start time. Update then drives "_Distance" up and back down each frame, and
 * clears the flag at the end.
 */
using UnityEngine;

public class SpotLightShaderControl : MonoBehaviour
{
    private Material _material;

    private float time = 0;
    private float start = 0;
    private bool IsAnimated; 

    void Start()
    {
        _material = gameObject.GetComponent<Renderer>().material;
    }

    public void StartAnimation()
    {
        IsAnimated = true;
        // A call made during a pulse restarts the pulse from zero.
        start = Time.time;
        _material.SetFloat("_Animation", 1);
    }

    private void StopAnimation()
    {
        IsAnimated = false;
        _material.SetFloat("_Animation", 0);
    }

    void Update()
    {
        if (IsAnimated)
        {
            time = Time.time - start;
            if (time < 0.3)
            {
                if (time < 0.15)
                {
                    // For the first 0.15 s the value rises linearly from 0 to 1.
                    _material.SetFloat("_Distance", time / 0.15f);
                }
                else
                {
                    // The value then falls linearly; at time 0.225 it is 1 - 0.075/0.15 = 0.5.
                    _material.SetFloat("_Distance", 1.0f - ((time - 0.15f) / 0.15f));
                }
            }
            else
            {
                _material.SetFloat("_Distance", 0);
                StopAnimation();
            }
        }
    }
}
