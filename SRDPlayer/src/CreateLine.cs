using UnityEngine;

public class CreateLine : MonoBehaviour
{
    LineRenderer lineRenderer;
    public float lazerDistance;
    void Awake() {
        lineRenderer = GetComponent<LineRenderer>();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        DrawLine();
    }

    /// <summary>
    /// Point 0 sits at this object and point 1 lazerDistance units along its forward axis, redrawn
    /// every frame.
    /// </summary>
    void DrawLine() {
        Vector3 lineForward = transform.forward * lazerDistance;
        lineRenderer.SetPosition(0, transform.position);
        lineRenderer.SetPosition(1, transform.position + lineForward);
    }
}
