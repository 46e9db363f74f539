/*
 * Plays one clip on the object's legacy Animation component at a set speed. Every frame it marks
 * the world-space target of each library entry whose name matches that clip with a red three-axis
 * cross, and logs that entry's targetTime and the current time.
 */
using UnityEngine;

public class AnimationDebugger : MonoBehaviour
{
	public AnimationDataLibrary library;
	public AnimationClip clip;
	public float speed = 6.12660f;
	
	void Start()
	{
		animation.AddClip(clip, clip.name);
		animation.Play(clip.name);

		// The state for the clip name exists only after AddClip, so the speed is set last.
		animation[clip.name].speed = speed;
		Debug.Log("InitialTime.time -> " + Time.time);
	}

	void Update()
	{
		for (int i = 0; i < library.animationData.Length; i++)
		{
			if (library.animationData[i].name == clip.name)
			{
				float drawDebugForwardsAmount = 0.1f;
				// For example, target (0,0,1) with no rotation and the object at (2,0,0) gives the
				// world point (2,0,1).
				Vector3 targetPosition = transform.rotation * library.animationData[i].target + transform.position;

				// Each line lasts 10 seconds, so crosses drawn on successive frames pile up.
				Debug.DrawLine(targetPosition - Vector3.right * drawDebugForwardsAmount, targetPosition + Vector3.right * drawDebugForwardsAmount, Color.red, 10f);
				Debug.DrawLine(targetPosition - Vector3.up * drawDebugForwardsAmount, targetPosition + Vector3.up * drawDebugForwardsAmount, Color.red, 10f);
				Debug.DrawLine(targetPosition - Vector3.forward * drawDebugForwardsAmount, targetPosition + Vector3.forward * drawDebugForwardsAmount, Color.red, 10f);
				Debug.Log("Target -> " + library.animationData[i].targetTime);
			}
		}
		Debug.Log("Time.time -> " + Time.time);
	}
}
