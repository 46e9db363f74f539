using UnityEngine;

/// <summary>
/// In game energy behaviour is here: update the filled sprite.
/// </summary>
public class InGameEnegyPower : MonoBehaviour
{
	/// <summary>
	/// The sprite filled to region percentage.
	/// </summary>
	[SerializeField] private UISprite filledPower;

	/// <summary>
	/// Awake this instance and disable the update method.
	/// </summary>
	private void Awake()
	{
		// Update is switched off from the start; only the serialized sprite reference remains.
		this.enabled = false;
	}	
}
