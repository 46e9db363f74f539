/*
 * Maps a screen position through camera2D to a world point at depth z, then moves this object and
 * its trail there; Awake disables the component.
 */
using UnityEngine;

public class FreeHandDrawing : MonoBehaviour
{
	[SerializeField]
	private TrailRenderer	trail;
	[SerializeField]
	private Camera			camera2D;
	[SerializeField]
	private float			z;

	void Awake()
	{
		enabled				= false;
	}

	public void Draw (Vector3 pos)
	{
		Vector3 worldPos			= camera2D.ScreenToWorldPoint(pos);
		worldPos.z				=  z;
		transform.position	= worldPos;
		trail.transform.position	= worldPos;
	}

	void OnDestroy ()
	{
		camera2D			= null;
	}
}
