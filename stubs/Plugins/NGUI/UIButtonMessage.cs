// Stand-in for NGUI: UIButtonMessage, on click sends a message (functionName, with this object as argument) to a target.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	// The receiver; this object when not set.
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName))
			return;
		GameObject go = target != null ? target : gameObject;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
