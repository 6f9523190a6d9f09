using UnityEngine;

/// <summary>
/// The start/end trim slider of the animation control panel: two sliders over the clip's
/// normalized time. Moving one writes the start or end point of the current clip back to
/// ModelAnimationController's data; the start stays at least one step below the end.
/// </summary>
public class DoubleSlider : MonoBehaviour
{
    [SerializeField] private SingleSlider _sliderMin;
    [SerializeField] private SingleSlider _sliderMax;

    private float _step;

    public float MinValue => _sliderMin.Value;
    public float MaxValue => _sliderMax.Value;

    public void Setup(float minRange, float maxRange, float minValue, float maxValue, float step)
    {
        _step = step;
        _sliderMin.Setup(minValue, minRange, maxRange, MinValueChanged);
        _sliderMax.Setup(maxValue, minRange, maxRange, MaxValueChanged);
    }

    private void MinValueChanged(float value)
    {
        float limit = _sliderMax.Value - _step;
        if (value > limit)
        {
            _sliderMin.Value = limit;
            return;
        }
        ModelAnimationController.Instance.Data.SetStartPoint(value, true);
    }

    private void MaxValueChanged(float value)
    {
        float limit = _sliderMin.Value + _step;
        if (value < limit)
        {
            _sliderMax.Value = limit;
            return;
        }
        ModelAnimationController.Instance.Data.SetEndPoint(value);
    }
}
