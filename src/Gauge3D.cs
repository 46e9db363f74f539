using UnityEngine;

/// <summary>
/// Holds references to a gauge sprite and its pivot for other code to read.
/// </summary>
public class Gauge3D : MonoBehaviour
{
	/// <summary>
	/// Sprite of the gauge.
	/// </summary>
	[SerializeField] private UISprite sprite = null;
	
	/// <summary>
	/// Transform of pivot.
	/// </summary>
	[SerializeField] private Transform pivot = null;
	
	/// <summary>
	/// Pivot transform.
	/// </summary>
	public Transform Pivot
	{
		get
		{
			return this.pivot;
		}
	}
	
	/// <summary>
	/// Sprite that this instance has.
	/// </summary>
	public UISprite Sprite
	{
		get
		{
			return this.sprite;
		}
	}
}
