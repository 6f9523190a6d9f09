using System;
using UnityEngine;

/// <summary>
/// The renderers of one controller button in ControllerUI: its press sprite, an optional
/// highlight sprite and, for the X and Y buttons, a mesh that is tinted instead.
/// </summary>
[Serializable]
public class JoystickButton
{
    public SpriteRenderer buttonSpriteRenderer;
    public SpriteRenderer buttonHighlightSpriteRenderer;
    public MeshRenderer meshRenderer;
}
