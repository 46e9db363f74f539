using UnityEngine;

/// <summary>
/// Button that can be used to activate the specified target game object.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	/// <summary>
	/// Game object to be activated.
	/// </summary>

	public GameObject target;

	/// <summary>
	/// Should the target be set to active or inactive?
	/// </summary>

	public bool state = true;

	/// <summary>
	/// With no target this does nothing. Repeated clicks apply the same state rather than toggling.
	/// </summary>
	void OnClick ()
	{
		if (target != null)
			NGUITools.SetActive(target, state);
	}
}
