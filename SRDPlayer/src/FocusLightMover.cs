/*
 * Turns this object every frame to face a target, either fully or only around the vertical by
 * levelling the target to this object's own height, and can then flip it 180 degrees about its
 * local Y axis. FindObj fills the target by GameObject name, but only when none is set yet; while
 * target is null, Update does nothing.
 */
using UnityEngine;

public class FocusLightMover : MonoBehaviour
{
    public Vector3 upVector = new Vector3(0, 1, 0);
    public string findTarget = "Main Camera";
    public Transform target;
    public bool isYOnly;
    public bool isInversed;

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (target == null)
        {
            return;
        }
        if (isYOnly)
        {
            transform.LookAt(getXZVector(target.position, transform.position.y), upVector);
            if (isInversed)
            {
                transform.Rotate(Vector3.up * 180);
            }
        }
        else
        {
            transform.LookAt(target, upVector);
            if (isInversed)
            {
                transform.Rotate(Vector3.up * 180);
            }
        }
    }

    public Vector3 getXZVector(Vector3 vector, float constY = 0f)
    {
        return new Vector3(vector.x, constY, vector.z);
    }


    public void FindObj()
    {
        if (target != null)
            return;
        if (GameObject.Find(findTarget) != null)
        {
            target = GameObject.Find(findTarget).transform;
        }
    }
}
