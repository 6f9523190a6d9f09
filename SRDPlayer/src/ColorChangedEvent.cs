/*
 * Serializable UnityEvent that passes a Color to its listeners.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ColorChangedEvent : UnityEvent<Color>
{
}
