using System;
using UnityEngine;

/// <summary>
/// Holds a shared lock for timeToWait seconds after the action starts. The lock is also released on
/// deactivate.
/// </summary>
public class KinematicCelebrateDamnCameraInfo : KinematicCameraInfo
{
	private float time = 0;
	public float timeToWait = 2f;
	private Action onUpdate;
	private static Action gm;

	private static readonly int KinematicCelebrateDamnCameraInfoID = "KinematicCelebrateDamnCameraInfo".GetHashCode();

	public override void OnStartActionPV (AI.AnimationEventInfo info)
	{
		// If the lock is already held, onUpdate is not assigned here. Update then does nothing if
		// no earlier start assigned it.
		if(!LockComponents.Instance.IsAlreadyLockedBy(KinematicCelebrateDamnCameraInfoID))
		{
			LockComponents.Instance.Lock(KinematicCelebrateDamnCameraInfoID);
			time = 0;
			onUpdate = UpdateTime;
		}
	}

	void UpdateTime ()
	{
		if(time >= timeToWait)
		{
			LockComponents.Instance.Unlock(KinematicCelebrateDamnCameraInfoID);
			
			// Replaces the callback with a no-op so the lock is released only once.
			onUpdate = () => {};
		}

		time += Time.deltaTime;
	}

	public override void Update ()
	{
		if(onUpdate != null)
			onUpdate();
	}

	public override void OnDeactivatePv ()
	{
		LockComponents.Instance.Unlock(KinematicCelebrateDamnCameraInfoID);
	}
}
