/*
 * UnityEvent with three float arguments; unlike ColorChangedEvent, it is not marked Serializable.
 */
using UnityEngine.Events;

public class HSVChangedEvent : UnityEvent<float, float, float>
{
}
