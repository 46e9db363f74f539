using UnityEngine;

namespace AI
{
	/// <summary>
	/// The keeper's dive: how long it takes and which points it reaches. A point is in reach when it
	/// lies within the running range plus the dive's own reach on the ground and below the dive
	/// height.
	/// </summary>
	public class DiveBehavior : MonoBehaviour
	{
		public float duration = 0.4f;
		public float reach = 2.2f;
		public float height = 2.4f;

		public float Duration
		{
			get{ return duration; }
		}

		public bool IsPointInArea(Transform keeper, float range, Vector3 point, float time)
		{
			Vector3 flat = point - keeper.position;
			float up = flat.y;
			flat.y = 0;
			return time >= duration && flat.magnitude <= range + reach && up <= height;
		}

		public void Stop()
		{
			StopAllCoroutines();
		}
	}
}
