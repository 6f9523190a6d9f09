/*
 * Draws a flat circle of the given radius in a local-space LineRenderer, and each frame turns the
 * object toward the object named WatcherAnchor.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class DrawCircle : MonoBehaviour
{
    public float radius = 5.0f;
    public int segments = 100;
    private LineRenderer lineRenderer;

    // Start is called before the first frame update
    void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.positionCount = segments + 1;
        lineRenderer.useWorldSpace = false;

        CreatePoints();
    }



    // Update is called once per frame
    void Update()
    {
        this.transform.LookAt(GameObject.Find("WatcherAnchor").transform);
    }


    void CreatePoints()
    {
        // This is the angle step in radians: with 100 segments the points are 2π/100 ≈ 0.0628 rad
        // apart.
        float deg = Mathf.PI * 2 / segments;
        Vector3[] points = new Vector3[segments + 1];
        Vector3 watcherAnchorForward = GameObject.Find("WatcherAnchor").transform.forward;
        for (int i = 0; i < segments; i++)
        {
            float x = Mathf.Cos(deg * i) * radius;
            float y = Mathf.Sin(deg * i) * radius;
            points[i] = new Vector3(x, y, 0);

        }
        // The last point repeats the first so the line closes the loop, which is why positionCount
        // is segments + 1.
        points[segments] = points[0];

        lineRenderer.SetPositions(points);
        
        lineRenderer.transform.rotation = Quaternion.LookRotation(watcherAnchorForward);
        
    }
    void OnValidate()
    {
        // OnValidate can run before Start has cached the renderer, and the null check skips
        // redrawing until then.
        if (lineRenderer != null)
            CreatePoints();
    }
}
