// Stand-in for NGUI: UICamera, the camera that takes the UI's touches. Nothing is drawn or hit: a raycast finds no widget.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// The camera of the last touch event; the first UI camera enabled until then.
	public static Camera currentCamera;
	// The object under the touch; null while there is none.
	public static GameObject hoveredObject;

	void OnEnable()
	{
		if (currentCamera == null)
			currentCamera = GetComponent<Camera>();
	}

	public static bool Raycast(Vector3 inPos, out RaycastHit hit)
	{
		hit = new RaycastHit();
		return false;
	}
}
