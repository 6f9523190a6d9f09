/*
 * A PropertyAttribute whose constructor fixes, in read-only fields, a method name, one optional
 * argument, the editor modes it applies in (play mode by default) and an optional label.
 */
using UnityEngine;

public class ButtonInvoke : PropertyAttribute
{
	public enum DisplayIn
	{
		PlayMode, EditMode, PlayAndEditModes
	}

	public readonly string customLabel;
	public readonly string methodName;
	public readonly object methodParameter;
	public readonly DisplayIn displayIn;
	public ButtonInvoke(string methodName, object methodParameter = null, DisplayIn displayIn = DisplayIn.PlayMode, string customLabel = "")
	{
		this.methodName = methodName;
		this.methodParameter = methodParameter;
		this.displayIn = displayIn;
		this.customLabel = customLabel;
	}
}
