using UnityEngine;

/// <summary>
/// Drives one player's animation: config says what the next action is (kind, behaviour, point
/// and direction of interest), PathFinder plans the path to it and AnimationQueue plays the clips
/// on a timeline that PlayUpdate advances. The target action is the moment of contact with the
/// ball; the callbacks tell the keeper's catch and repel.
/// </summary>
public class SoccerPlayerAnimation : MonoBehaviour
{
	public enum Action
	{
		NONE,
		RUN,
		STOPRUN,
		KICK,
		HEADSHOT,
		STOPBALL,
		TRY,
		REPEL,
		CATCH,
		DODGE,
		DODGEHIT,
		WALLJUMP,
		CELEBRATE,
		DAMN
	}

	/// <summary>
	/// Kind of contact an animation ends in; AnimationData.targetType holds these values.
	/// </summary>
	public enum TargetActionType
	{
		NONE,
		KICK,
		HEADER,
		STOP,
		CATCH,
		REPEL,
		DODGE,
		CELEBRATE,
		DAMN
	}

	/// <summary>
	/// Time of the kick in the last path PathFinder planned.
	/// </summary>
	public static float playerKickTiming;

	public SoccerPlayerAnimationConfig config = new SoccerPlayerAnimationConfig();
	public PathFinder pathFinder;
	public Action currentAction = Action.NONE;

	public System.Action OnBallInHands;
	public System.Action OnRepelBall;

	/// <summary>
	/// Ball speed (impulse over mass) above which the keeper repels instead of catching.
	/// </summary>
	public float CatchThreshold;

	private AnimationQueue animationQueue;
	private Action nextAction = Action.NONE;
	private bool timelineRunning;
	private float timeline;
	private float timelineLength = 1f;

	private Vector2 hitDirection;
	private float hitForce;
	private int hitFoot;
	private float skillLevel;
	private Utils.Game.KeeperSkillByBallDistance keeperSkillByDistance;

	public void Init(AnimationQueue iAnimationQueue, PathFinder iPathFinder)
	{
		animationQueue = iAnimationQueue;
		pathFinder = iPathFinder;
		if (pathFinder != null)
		{
			pathFinder.Init(animationQueue);
		}
	}

	public bool Valid()
	{
		return animationQueue != null && pathFinder != null;
	}

	public bool ValidTimeline()
	{
		return timelineRunning;
	}

	public void StartTimeline()
	{
		timelineRunning = true;
		if (animationQueue != null)
		{
			animationQueue.Play();
		}
	}

	public void StopTimeline()
	{
		timelineRunning = false;
		if (animationQueue != null)
		{
			animationQueue.Stop();
		}
	}

	public void Rewind()
	{
		SetTimeline(0f);
	}

	public void SetTimeline(float time)
	{
		timeline = time;
		if (animationQueue != null)
		{
			animationQueue.SetTimeline(time);
		}
	}

	public float GetTimelineNormalized()
	{
		return timelineLength > 0f ? Mathf.Clamp01(timeline / timelineLength) : 0f;
	}

	public void SetTimelineNormalized(float normalized)
	{
		SetTimeline(normalized * timelineLength);
	}

	/// <summary>
	/// Advances the timeline; the action queued by NextAction starts when the current one is over.
	/// </summary>
	public void PlayUpdate(float deltaTime)
	{
		if (!timelineRunning)
		{
			return;
		}
		SetTimeline(timeline + deltaTime);
		if (timeline >= timelineLength && nextAction != Action.NONE)
		{
			DoNowAction(nextAction);
			nextAction = Action.NONE;
		}
	}

	public void UpdateSkinning()
	{
		if (animationQueue != null)
		{
			animationQueue.UpdateRig();
		}
	}

	public void LateUpdateSkinning()
	{
		if (animationQueue != null)
		{
			animationQueue.LateRigUpdate();
		}
	}

	/// <summary>
	/// Applies the config of a DYNAMIC action: the path runs from where the player stands to the
	/// point of interest, facing the direction of interest.
	/// </summary>
	public void DynamicConfiguration()
	{
		if (pathFinder != null)
		{
			pathFinder.SetFrom(transform.position, transform.forward);
			pathFinder.SetTo(config.interestPoint, config.interestDirection);
		}
		nextAction = Action.NONE;
		currentAction = config.action == Action.NONE ? Action.RUN : currentAction;
	}

	/// <summary>
	/// Starts the action at once, cutting the current one.
	/// </summary>
	public void DoNowAction(Action action)
	{
		currentAction = action;
		config.action = action;
		timeline = 0f;
	}

	public void NextAction(Action action)
	{
		nextAction = action;
	}

	/// <summary>
	/// The contact of the configured action: a keeper's catch or repel is told through its
	/// callback.
	/// </summary>
	public void DoTargetAction()
	{
		currentAction = config.action;
		if (currentAction == Action.CATCH && OnBallInHands != null)
		{
			OnBallInHands();
		}
		else if (currentAction == Action.REPEL && OnRepelBall != null)
		{
			OnRepelBall();
		}
	}

	public void ReplaceTargetAction(Action action)
	{
		config.action = action;
		DoTargetAction();
	}

	public void SampleDefaultPose()
	{
		currentAction = Action.NONE;
		if (animationQueue != null)
		{
			animationQueue.ResetOffset();
		}
	}

	public void SetDefaultPose(string animationName, float normalizedTime)
	{
		currentAction = Action.NONE;
		if (animationQueue != null)
		{
			animationQueue.SampleAnimation(animationName, normalizedTime);
		}
	}

	public void RemoveAnimations()
	{
		if (animationQueue != null)
		{
			animationQueue.RemoveRigClips();
		}
	}

	public void RestoreAnimations()
	{
		if (animationQueue != null)
		{
			animationQueue.RestoreRigClips();
		}
	}

	public void SetHitDirection(Vector2 direction)
	{
		hitDirection = direction;
	}

	public void SetHitForce(float force)
	{
		hitForce = force;
	}

	public void SetHitFoot(int foot)
	{
		hitFoot = foot;
		if (pathFinder != null)
		{
			pathFinder.targetFoot = foot;
		}
	}

	public void SetSkillLevel(float skill, Utils.Game.KeeperSkillByBallDistance skillByDistance)
	{
		skillLevel = skill;
		keeperSkillByDistance = skillByDistance;
	}

	/// <summary>
	/// The keeper faces the point of interest from where it stands, on the ground plane.
	/// </summary>
	public Vector3 GetGoalkeeperOrientation()
	{
		Vector3 direction = config.interestPoint - transform.position;
		direction.y = 0f;
		return direction.sqrMagnitude > 0f ? direction.normalized : transform.forward;
	}
}
