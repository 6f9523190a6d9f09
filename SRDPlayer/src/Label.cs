/*
 * Wraps the TextMeshProUGUI on the same GameObject so that callers read and set its text through
 * Text.
 */
using UnityEngine;

using TMPro;

public class Label : MonoBehaviour
{
	#region Field

	private TextMeshProUGUI	_label = null;

	#endregion // Field

//-------------------------------------------------------------------------------------------------

	#region Property

	public string Text
	{
		get { return _label.text; }
		set { _label.text = value; }
	}

	#endregion // Property

//-------------------------------------------------------------------------------------------------

	#region Operation

	void Awake()
	{
		// If no such component exists, _label stays null and any use of Text throws.
		TryGetComponent(out _label);
	}

	#endregion // Operation
}
