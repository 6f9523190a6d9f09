/*
 * Lays objects out in a row, in edit and play mode, one width-plus-span step per index.
 */
using UnityEngine;


[ExecuteAlways]
public class alignerScript : MonoBehaviour
{       
    // Update is called once per frame
    void Update()
    {
        transform.localPosition = pivotPosition + Vector3.right * (width + span) * index;
    }
    public Vector3 pivotPosition;
    public float span;
    public float width;
    public int index;
}
