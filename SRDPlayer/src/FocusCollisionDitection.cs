/*
 * Lights this object's emission while a collider named "Focus" is inside its trigger and turns it
 * off when that collider leaves; emission starts off from Awake.
 */
using UnityEngine;

public class FocusCollisionDitection : MonoBehaviour
{
    public GameObject targetObject;

    private Material _material;
    private Color _baseColor;

    void Awake()
    {
        _material = gameObject.GetComponent<MeshRenderer>().material;

        _baseColor = new Color(0.02f, 0.06f, 0.2f, 1.0f);
        _material.SetVector("_EmissionColor", _baseColor * 0);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Focus")
        { 
            // Scaling by 20 turns the dark blue base into an RGB emission of (0.4, 1.2, 4.0).
            _material.SetVector("_EmissionColor", _baseColor * 20);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "Focus")
        {
            _material.SetVector("_EmissionColor", _baseColor * 0);
        }
    }
}
