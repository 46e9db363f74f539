using UnityEngine;

/// <summary>
/// Rotating power gauge: Value maps 0..1 onto a z angle from gaugeValueStart over gaugeLenth
/// degrees.
/// </summary>
public class GaugeSlider : MonoBehaviour
{
	public float gaugeLenth;
	
	public float gaugeValueStart;
	
	/// <summary>
	/// The minimum win range.
	/// </summary>
	private float minWinRange = float.MaxValue;
	
	/// <summary>
	/// The maximum win range.
	/// </summary>
	private float maxWinRange = float.MinValue;
	
	/// <summary>
	/// Set color that indicate the first color.
	/// </summary>
	public Color32 firstColor = Color.red;
	
	/// <summary>
	/// Set color that indicate the second color.
	/// </summary>
	public Color32 secondColor = Color.yellow;
	
	/// <summary>
	/// Set color that indicate the third color.
	/// </summary>
	public Color32 thirdcolor = Color.green;
	
	/// <summary>
	/// Gradients the color key.
	/// </summary>
	private GradientColorKey[] gaugekey = new GradientColorKey[5];
	
	/// <summary>
	/// Gradients the Alpha key.
	/// </summary>
	private GradientAlphaKey[] gaugeAkey = new GradientAlphaKey[0];
	
	[SerializeField]
	private GameObject gaugeArrow = null;
	
	[SerializeField]
	private CircularGradientTexture gaugeTexture = null;
	
	private float gaugeValue;
	
	public float minGreenZoneWide = 20;
	
	public float rangeGreenZoneWide = 40;
	
	public float secondColorWidth = 0.05f;
	
	/// <summary>
	/// Gets the minimum win range.
	/// </summary>
	/// <value>The minimum win range.</value>
	public float MinWinRange
	{
		get
		{
			return this.minWinRange;
		}
	}

	/// <summary>
	/// Gets the maximum win range.
	/// </summary>
	/// <value>The maximum win range.</value>
	public float MaxWinRange
	{
		get
		{
			return this.maxWinRange;
		}
	}
	
	/// <summary>
	/// Creates the gradient.
	/// </summary>
	/// <param name="centerPosition">Center position.</param>
	/// <param name="wide">Wide.</param>
	public void CreateGradient(float centerPosition, float wide)
	{
		this.CreateGradient(centerPosition, wide, 229f);
	}
	
	public void LoadGredient(float centerPosition, float wide)
	{
		this.LoadGradient(centerPosition, wide, 229f);
	}
	
	/// <summary>
	/// Creates the gradient.
	/// </summary>
	/// <param name="centerPosition">Center position.</param>
	/// <param name="wide">Wide.</param>
	/// <param name="circleStart">Circle start offset.</param>
	public void CreateGradient(float centerPosition, float wide, float circleStart)
	{
		this.LoadGradient(centerPosition, wide, circleStart);
		
		this.gaugeTexture.Create();
	}
	
	public void LoadGradient(float centerPosition, float wide, float circleStart)
	{
		this.gaugeTexture.circleStart = Mathf.Clamp(circleStart, 0f, 360f);
		
		// The full zone width; it is halved below. With 20+40 and wide
		// 0.01 the zone is 0.6 wide, e.g. centre 0.5 gives 0.2..0.8.
		float winZoneWide = (this.minGreenZoneWide + this.rangeGreenZoneWide) * wide;
		
		this.minWinRange = Mathf.Clamp01(centerPosition - (winZoneWide / 2f));
		
		this.maxWinRange = Mathf.Clamp01(centerPosition + (winZoneWide / 2f));
		
		// Assign the color on index 0
		this.gaugekey[0].color = this.firstColor;
		// Keys run first, second, third, second, first colour, so the outer colour is solid beyond
		// secondColorWidth on each side.
		this.gaugekey[0].time = Mathf.Clamp01(minWinRange - this.secondColorWidth);
		
		// Assign the color on index 1
		this.gaugekey[1].color = this.secondColor;
		this.gaugekey[1].time = this.minWinRange;
		
		// Assign the color on index 2
		this.gaugekey[2].color = this.thirdcolor;
		// centerPosition is not clamped, unlike the other key times.
		this.gaugekey[2].time = centerPosition;
		
		// Assign the color on index 3
		this.gaugekey[3].color = this.secondColor;
		this.gaugekey[3].time = this.maxWinRange;
		
		// Assign the last color on index 4
		this.gaugekey[4].color = this.firstColor;
		this.gaugekey[4].time = Mathf.Clamp01(maxWinRange + this.secondColorWidth);
		
		// Creates the gradient for the fading effect.
		this.gaugeTexture.gradientColor.SetKeys(this.gaugekey, this.gaugeAkey);
	}
	
	/// <summary>
	/// Value of the gauge.
	/// </summary>
	public float Value
	{
		get
		{
			// Inverse of the setter; a gaugeLenth of 0 would divide by zero.
			return (this.gaugeValue - this.gaugeValueStart) / this.gaugeLenth;
		}
		set
		{
			this.gaugeValue = this.gaugeValueStart + this.gaugeLenth * Mathf.Clamp01(value);
			
			// Get the local rotation of this instance.
			Vector3 localEuler = this.gaugeArrow.transform.localRotation.eulerAngles;
			
			// Assign the milestone of z rotation.
			localEuler.z = this.gaugeValue;
			
			// Assign the rotation of this instance.
			this.gaugeArrow.transform.eulerAngles = localEuler;
		}
	}
}
