// Stand-in for NGUI: TweenRotation, turns the object from the Euler angles 'from' to 'to' (local rotation).
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	// The angles are blended one by one, so a turn of more than 180 degrees (or several turns) is kept.
	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(new Vector3(
			Mathf.Lerp(from.x, to.x, factor),
			Mathf.Lerp(from.y, to.y, factor),
			Mathf.Lerp(from.z, to.z, factor)));
	}
}
