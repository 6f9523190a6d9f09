/*
 * Eases this object toward targetPosition each frame. setPosition moves only the target's X,
 * keeping the current Y and Z, hides the fader, then queues it on fadeClassQueue.
 */
using UnityEngine;
using nUtil;

public class focusLightScript : MonoBehaviour
{
    public float lerpFactor = 4f;
    public Vector3 targetPosition;

    fadeClass2 _fader;
    fadeClassQueue _queue;

    void Awake()
    {
        _queue = GetComponent<fadeClassQueue>();
        _fader = GetComponent<fadeClass2>();
        targetPosition = transform.position;
    }
    void Update()
    {
        // Each frame closes deltaTime × lerpFactor of the remaining gap, which is about 6.7
        // percent at 60 fps with a factor of 4.
        transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * lerpFactor);
    }
    public void setPosition(Vector3 pos)
    {
        if (_fader == null)
        {
            return;
        }

        targetPosition = new Vector3(pos.x, transform.position.y, transform.position.z);
        _fader.hide(0, true);
        _queue.queue(_fader, 0.2f, true);

    }
}
