using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// This forwards Unity mouse events on this object's collider to UnityEvents set in the Inspector.
/// </summary>
public class ControllerButton : MonoBehaviour
{
    public UnityEvent buttonDownEvent;

    public UnityEvent buttonUpEvent;
    
    /// <summary>
    /// Triggers Buttonn Down Events
    /// </summary>
    private void OnMouseDown()
    {
        // An unassigned UnityEvent field is normally created by serialization, so Invoke works
        // without listeners.
        buttonDownEvent.Invoke();
    }

    /// <summary>
    /// Triggers Buttonn Up Events
    /// </summary>
    private void OnMouseUp()
    {
        buttonUpEvent.Invoke();
    }
}
