using UnityEngine.Events;

using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class SingleSlider : MonoBehaviour
{
	#region Property

	[Header("References")]
	[SerializeField] Label	_label	= null;
	[SerializeField] Slider	_slider	= null;

	public bool IsEnabled
	{
		get { return _slider.interactable; }
		set { _slider.interactable = value; }
	}

	public float Value
	{
		get { return _slider.value; }
		set { _slider.value = value; }
	}

	public bool WholeNumbers
	{
		get { return _slider.wholeNumbers; }
		set { _slider.wholeNumbers  = value; }
	}

	#endregion // Property

//-------------------------------------------------------------------------------------------------

	#region Operation

	void Awake()
	{
		// Replaces any inspector-assigned slider with the one on this object, which
		// RequireComponent guarantees.
		TryGetComponent(out _slider);
	}

	/// <summary>
	/// Bounds are set before value so the value is clamped to the new range. The value is set without
	/// notifying, so the initial value never reaches valueChanged, not even the listeners an earlier
	/// call attached. Each call adds them again.
	/// </summary>
	public void Setup(float value, float minValue, float maxValue, UnityAction<float> valueChanged)
	{
		_slider.minValue = minValue;
		_slider.maxValue = maxValue;
		_slider.SetValueWithoutNotify(value);
		_slider.onValueChanged.AddListener(Slider_OnValueChanged);
		_slider.onValueChanged.AddListener(valueChanged);
	}

	void Slider_OnValueChanged(float arg0)
	{
	}

	protected virtual void UpdateLabel()
	{
		if( null == _label ) { return; }
	}

	#endregion // Operation
}
