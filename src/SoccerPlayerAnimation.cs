using UnityEngine;

/// <summary>
/// Drives one player's animation: config says what the next action is (kind, behaviour, point
/// and direction of interest), PathFinder plans the path to it and AnimationQueue plays the clips
/// on a timeline that PlayUpdate advances. The player runs towards the point of interest; the
/// target action (the moment PlayerFieldStates ask for it) plays the clip that ends in the
/// action's contact, placed so that the contact lands on the point, and the queue's target event
/// tells the contact. The callbacks tell the keeper's catch and repel.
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
	/// Kind of contact an animation ends in; AnimationData.targetType holds these values. The clips
	/// mark a foot contact with 1 and a hand contact with 2 or 7; AnimationQueue marks the
	/// celebrations 10 and the damns 11.
	/// </summary>
	public enum TargetActionType
	{
		NONE = 0,
		KICK = 1,
		CATCH = 2,
		HEADER = 3,
		STOP = 4,
		DODGE = 5,
		REPEL = 7,
		CELEBRATE = 10,
		DAMN = 11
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
	// The action and point that the path was last planned for: a config written since (the kicker's, the keeper's:
	// no state of theirs chases the point) is played as the timeline plays: its target action's clip from its start,
	// where the rig holds it; a stopped timeline plays the config again when it starts.
	private Action configuredAction = Action.NONE;
	private Vector3 configuredPoint;
	private bool timelineRunning;
	private float timeline;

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
		if (animationQueue != null)
		{
			animationQueue.StartRig();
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
		configuredAction = Action.NONE;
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

	/// <summary>
	/// Length of the planned path (0 with no path).
	/// </summary>
	private float PathLength()
	{
		return animationQueue != null ? animationQueue.GetPathTime() : 0f;
	}

	public float GetTimelineNormalized()
	{
		return PathLength() > 0f ? Mathf.Clamp01(timeline / PathLength()) : 0f;
	}

	public void SetTimelineNormalized(float normalized)
	{
		SetTimeline(normalized * PathLength());
	}

	/// <summary>
	/// Advances the timeline, holding the end of the path (past it AnimationQueue would go back
	/// to its first clip); the action queued by NextAction starts when the path is over.
	/// </summary>
	public void PlayUpdate(float deltaTime)
	{
		if (!timelineRunning)
		{
			return;
		}
		if (config.action != configuredAction || config.interestPoint != configuredPoint)
		{
			DynamicConfiguration();
			if (TargetAnimation(config.action) != null)
			{
				DoTargetAction();
				SetTimeline(0f);
			}
		}
		SetTimeline(Mathf.Min(timeline + deltaTime, PathLength()));
		if (timeline >= PathLength() && nextAction != Action.NONE)
		{
			DoNowAction(nextAction);
			nextAction = Action.NONE;
		}
	}

	/// <summary>
	/// Poses the player on the path; a player with no path stays as he is.
	/// </summary>
	public void UpdateSkinning()
	{
		if (animationQueue != null && animationQueue.queueData.Count > 0)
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
	/// Applies the config: the path runs from where the player stands to the point of interest,
	/// in the steps of the PathFinder's movement, and the clip that ends in the action's contact
	/// is kept for the target action, to meet the point in the direction of interest within
	/// config.inTime. With no such clip the player gets no path.
	/// </summary>
	public void DynamicConfiguration()
	{
		nextAction = Action.NONE;
		configuredAction = config.action;
		configuredPoint = config.interestPoint;
		currentAction = config.action == Action.NONE ? Action.RUN : currentAction;
		string target = TargetAnimation(config.action);
		if (pathFinder == null || target == null)
		{
			return;
		}
		Vector3 toPoint = config.interestPoint - transform.position;
		toPoint.y = 0f;
		Vector3 runDirection = toPoint.sqrMagnitude > 0f ? toPoint.normalized : transform.forward;
		pathFinder.SetFrom(transform.position, runDirection);
		pathFinder.SetTo(config.interestPoint, config.interestDirection);
		pathFinder.SetTargetAnimation(target);
		animationQueue.ResetPath();
		animationQueue.setCurrentTransformPathStart(transform.position, Quaternion.LookRotation(runDirection, Vector3.up));
		pathFinder.CalcPathSimple(0f, false, config.inTime);
		SetTimeline(0f);
	}

	/// <summary>
	/// Identifier (name less its foot suffix) of the first clip whose contact is the action's;
	/// null when the rig holds none.
	/// </summary>
	private string TargetAnimation(Action action)
	{
		TargetActionType contact;
		switch (action)
		{
		case Action.KICK: contact = TargetActionType.KICK; break;
		case Action.HEADSHOT: contact = TargetActionType.HEADER; break;
		case Action.STOPBALL: contact = TargetActionType.STOP; break;
		case Action.TRY:
		case Action.CATCH: contact = TargetActionType.CATCH; break;
		case Action.REPEL: contact = TargetActionType.REPEL; break;
		case Action.DODGE:
		case Action.DODGEHIT: contact = TargetActionType.DODGE; break;
		case Action.CELEBRATE: contact = TargetActionType.CELEBRATE; break;
		case Action.DAMN: contact = TargetActionType.DAMN; break;
		default: return null;
		}
		for (int i = 0; animationQueue != null && i < animationQueue.getAnimationDataCount(); i++)
		{
			if (animationQueue.getAnimationTargetType(i) == (int)contact)
			{
				return animationQueue.getAnimationIdentifier(i);
			}
		}
		return null;
	}

	/// <summary>
	/// Starts the action at once, cutting the current path where the player stands.
	/// </summary>
	public void DoNowAction(Action action)
	{
		currentAction = action;
		config.action = configuredAction = action;
		if (animationQueue != null)
		{
			animationQueue.CutNow(true, transform);
		}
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
		if (pathFinder != null && pathFinder.hasSavedPath())
		{
			// The contact clip starts from where the run has brought the player, easing onto
			// the place from which its contact lands on the point.
			animationQueue.ResetPath();
			pathFinder.SetSavedPath();
			animationQueue.CorrectPathStartPointError(transform.position);
			timeline = animationQueue.GetTimeline();
		}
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
		config.action = configuredAction = action;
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
