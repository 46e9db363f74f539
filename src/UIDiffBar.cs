using UnityEngine;

/// <summary>
/// Bar that shows a value and animates it by a change, with the change written in the label once
/// the animation ends. Values are on a 0 to maxValue scale.
/// </summary>
public class UIDiffBar : MonoBehaviour
{
	[SerializeField]
	protected UISliderAnimation sliderDiffIndicatorAnim;

	[SerializeField]
	protected UILabel labelValue;

	public float maxValue = 100f;
	public Color increaseColor = Color.green;
	public Color decreaseColor = Color.red;

	protected Color currentColor;
	protected bool increseVal;

	protected virtual void Awake()
	{
	}

	/// <summary>
	/// Shows val at once, then animates to val + incVal. A change of 0 counts as a decrease.
	/// </summary>
	public void SetValues(float val, float incVal)
	{
		increseVal = incVal > 0;
		currentColor = increseVal ? increaseColor : decreaseColor;

		labelValue.text = (increseVal ? "+" : string.Empty) + Mathf.RoundToInt(incVal).ToString();
		labelValue.alpha = 0f;

		float diffPos = Mathf.Clamp01((val + incVal) / maxValue);
		InternalUpdateUI(currentColor, val, incVal, diffPos);

		sliderDiffIndicatorAnim.ValueNow = Mathf.Clamp01(val / maxValue);
		sliderDiffIndicatorAnim.OnStopAnimation += OnAnimationSliderFinished;
		sliderDiffIndicatorAnim.Value = diffPos;
	}

	public virtual void OnAnimationSliderFinished()
	{
		sliderDiffIndicatorAnim.OnStopAnimation -= OnAnimationSliderFinished;
		labelValue.alpha = 1f;
	}

	protected virtual void InternalUpdateUI(Color color, float val, float incVal, float diffPos)
	{
	}
}
