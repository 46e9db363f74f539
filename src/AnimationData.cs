/*
 * One serializable record per animation clip, storing its names, a transform offset, a target pose
 * with time, type, post-action and limb, an event string, a length and step indices.
 */
using UnityEngine;

[System.Serializable]
public class AnimationData
{
	[SerializeField] public AnimationClip	clip;
	[SerializeField] public string			name;
	[SerializeField] public string			identifier;
	[SerializeField] public Vector3			translation;
	[SerializeField] public Quaternion		rotation;
	/// <summary>
	/// A position relative to the owning object; AnimationDebugger rotates it by the object's
	/// rotation and adds the object's position to get a world point.
	/// </summary>
	[SerializeField] public Vector3			target;
	[SerializeField] public Quaternion		targetRotation;
	[SerializeField] public float			targetTime;
	[SerializeField] public int				targetType;
	[SerializeField] public int				targetPostAction;
	[SerializeField] public AnimationQueue.IKLimb	targetLimb;
	[SerializeField] public string			eventString;
	[SerializeField] public float			length;
	[SerializeField] public int				firstStep;
	public int								lastStep;	
}
