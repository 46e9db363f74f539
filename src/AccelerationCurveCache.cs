using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Distance run from a standing start, one entry per fixed time step: the speed at each step is
/// maxSpeed scaled by the acceleration curve at that time.
/// </summary>
public class AccelerationCurveCache : ScriptableObject
{
	/// <summary>
	/// The cache stops once the curve has reached its last key; later steps run at the last speed.
	/// </summary>
	public float maxSpeed;
	public AnimationCurve acceleration;

	private List<float> space = new List<float>();
	private float lastSpeed;

	public void IntegrateSpeed()
	{
		space.Clear();
		float step = Time.fixedDeltaTime;
		Keyframe[] keys = acceleration != null ? acceleration.keys : new Keyframe[0];
		float duration = keys.Length > 0 ? keys[keys.Length - 1].time : 0f;
		float distance = 0f;
		lastSpeed = maxSpeed;
		space.Add(0f);
		for(float t = step; t <= duration + step; t += step) {
			lastSpeed = maxSpeed * acceleration.Evaluate(t);
			distance += lastSpeed * step;
			space.Add(distance);
		}
	}

	public float this[int index] {
		get {
			if(space.Count == 0) {
				return maxSpeed * Time.fixedDeltaTime * index;
			}
			int last = space.Count - 1;
			if(index <= last) {
				return space[index];
			}
			return space[last] + lastSpeed * Time.fixedDeltaTime * (index - last);
		}
	}
}
