/*
 * Runs a tackle quick-time event. It picks a random animation set, attaches colliders to the first
 * active opponent, parents a dedicated ball to that opponent and plays matching opponent and ball
 * clips at a speed derived from player level and vision. A shared TackleQTETouch object reports
 * back through callbacks. TouchDetected records the result, StartEnd plays the fall or hides the
 * UI and ends the command, and CompleteQuickTimeEvent or OnTimeout notify the game event and then
 * Clear. The setup steps must run in order, because the ball setup needs opponentList and
 * selectedAnimSet and the touch setup needs the ball.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using Utils;
using FootballManagement;

public class StartTackleQTEAnimationCommand : BaseCommand
{
	public TackleQTEParam tackleParam;

	/// <summary>
	/// The field is static, so one detector object is shared by every instance. CreateTackleQTE
	/// reuses it until Clear destroys it.
	/// </summary>
	private static GameObject tackleQTETouchDetector;

	public Vector2 timeScaleRange = new Vector2( 1.2f , 1.8f );
	public AnimationClip[] interceptAnim;
	/// <summary>
	/// This array is indexed with the same selectedAnimSet as interceptAnim, so it needs at least
	/// as many entries.
	/// </summary>
	public AnimationClip[] ballAnimation;
	public AnimationClip fallAnim;
	public AnimationClip injuriesAnim;

	[Range(0,1)]
	public float endAnimationPercentToPlay = 0.1f;
	/// <summary>
	/// This is the trigger radius used while waiting for a touch. StartFallAnimation switches the
	/// ball to ballPhysicRadious.
	/// </summary>
	public float ballHitRadious = 0.18f;
	public float ballPhysicRadious = 0.12f;
	public float ballGraphicDisplace = 0.035f;
	/// <summary>
	/// The ball's local height above the opponent is set in SetupPlayer as the ground's top plus
	/// ballGraphicDisplace.
	/// </summary>
	private float yDisplace;
	private float fallSoundDelay = 0.8f;

	public GameObject legColliderR;
	public GameObject legColliderL;
	public GameObject footColliderR;
	public GameObject footColliderL;

	public GameObject hitParticle;

	private List<GameObject>  opponentList = null;
	private GameObject		  ball = null;
	/// <summary>
	/// This is assigned only in StartFallAnimation and stays empty before then.
	/// </summary>
	string 					  playingAnimName = string.Empty;
	private List<GameObject>  colliders = null;
	protected ShootParam param = null;
	private int				selectedAnimSet;

	public float timeout = 10f;
	private GameEvent resultEvent = GameEvent.Dribbling;

	public float failAnimationSpeed = 0.25f;
	public float calculatedAnimationSpeed = 0.5f;

	[SerializeField]
	protected float[] difficultyFactor = new float[4] {
		1f,
		1.5f,
		2f,
		3f,
	};

	[SerializeField]
	protected float[] rankLimits = new float[6] {
		0.4f,
		0.4f,
		0.5f,
		0.8f,
		0.9f,
		1.2f,
		
	};

	[SerializeField]
	public float attenuacyMultiplier = 2f;

	public int maxAdeguacyDelta = 30;

	public static StartTackleQTEAnimationCommand Create()
	{
		return ScriptableObject.CreateInstance<StartTackleQTEAnimationCommand>();
	}

	protected override void Execute_pv()
	{
		UIController.Menu.ShowContents(new int[]{"TackleUIContent".GetHashCode()});

		// The defaults mean that a timeout, or no touch at all, is reported as the dribble
		// continuing.
		resultEvent = GameEvent.Dribbling;
	
		tackleParam.status = TackleQTEStatus.NotIntercepted;

		// This must run before StartAnimations, which applies calculatedAnimationSpeed.
		CalculateTackleDifficulty();		

		SetupPlayer();
		SetupBall();
		SetupQTETouchDetector();
		StartAnimations();

		ActionTimeout actionTimeout = GameplayComponents.Instance.GetObjectComponent<ActionTimeout>(StaticConf.GameComponentsID.ActionTimeout);
		// If nothing clears the event within timeout seconds, OnTimeout reports Dribbling as CPU
		// and clears.
		actionTimeout.WaitStart(timeout,OnTimeout);
	}

	protected override void Interrupt_pv()
	{
		base.Interrupt_pv();
	}

	protected virtual void CalculateTackleDifficulty()
	{
		FootballSkillsData skillsData = ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquip;
	
		int playerLevel = GameLogic.GameInfo.PlayerLevel;

		//calculate level factor
		int difficultyRank = 0;
		int maxDifficultyRank = 4;
			
		// The first product that the level does not exceed picks the rank. A level above all four
		// products gets rank 4.
		if (playerLevel <= skillsData.vision * difficultyFactor [0])
		{
			difficultyRank = 0;
		}
		else if (playerLevel <= skillsData.vision * difficultyFactor [1])
		{
			difficultyRank = 1;
		}
		else if (playerLevel <= skillsData.vision * difficultyFactor [2])
		{
			difficultyRank = 2;
		}
		else if (playerLevel <= skillsData.vision * difficultyFactor [3])
		{
			difficultyRank = 3;
		}
		else
		{
			difficultyRank = 4;
		}

		//calculate adequacy factor

		int adeguacyDelta = 0;
		// Poor vision adequacy pushes the rank up by 0, 1 or 3 before clamping.
		int adeguacyFactor = CalculateControlAdequacyFactor(out adeguacyDelta);

		//calculate attenuance
		float attenuance = (100.0f/rankLimits[0]) * attenuacyMultiplier;
		
		//final calc
		difficultyRank = Mathf.Clamp(difficultyRank + adeguacyFactor , 0 , maxDifficultyRank);

		// The rank was clamped to 0..4 just above, so rank+1 stays inside the six rankLimits.
		float[] extremes = new float[2]
		{
			rankLimits[difficultyRank],
			rankLimits[difficultyRank+1]
		};

		// This is the level-to-vision ratio plus the adequacy delta over maxAdeguacyDelta, clamped
		// to 0..1.
		float clampedLevel = Mathf.Clamp01((playerLevel / (float)skillsData.vision) + (adeguacyDelta/(float)maxAdeguacyDelta));

		// Example with the default arrays, vision 20, level 25 and no adequacy penalty. 25 > 20
		// but 25 ≤ 30, so the rank is 1 and the extremes are 0.4 and 0.5. clampedLevel is
		// min(1.25, 1) = 1. attenuance is (100/0.4)*2 = 500. The speed is 0.1*1 + 0.4 + 25/500 =
		// 0.55, which lies within 0.4..1.2.
		float calculatedSpeed = ((extremes[1] - extremes[0]) * (clampedLevel)) + extremes[0] + (playerLevel/attenuance);
		calculatedSpeed = Mathf.Clamp(calculatedSpeed , rankLimits[0] , rankLimits[rankLimits.Length-1]);

		calculatedAnimationSpeed = calculatedSpeed;

	}

	/// <summary>
	/// Returns 0 with delta 0 unless there is an active match and main player and vision is the
	/// most inadequate skill. In that case NotQuiteAdequate gives 1, Inadequate gives 3, any other
	/// value gives 0, and delta is the negated DeltaPoints.
	/// </summary>
	private int CalculateControlAdequacyFactor(out int adeguacyDelta)
	{
		int factor = 0;
		adeguacyDelta = 0;

		Player mainPlayer = ManagementDataManager.GetInstance().MainPlayer;
		MatchInPlayManagementData match = MatchPlayer.GetInstance().ActiveMatchInPlay;

		if (match != null && mainPlayer != null)
		{
			SkillsAdequacy playerAdequacyData = AdequacyEvaluator.Evaluate(mainPlayer, match.match);
			SkillAdequacyData visionAdequacyData = playerAdequacyData.GetSkillAdequacy(SkillsAdequacyID.VISION);

			PlayerData.PlayerFootballSkill? playerFootballSkill = playerAdequacyData.mostInadequateSkill;
			if (playerFootballSkill.HasValue && playerFootballSkill.Value == PlayerData.PlayerFootballSkill.Vision)
			{
				switch (visionAdequacyData.adequacy)
				{
				case SkillAdequacy.NotQuiteAdequate:
					factor = 1;
					break;
					
				case SkillAdequacy.Inadequate:
					factor = 3;
					break;
				}

				adeguacyDelta = -visionAdequacyData.DeltaPoints;
			}	
		}

		return factor;
	}

	private void SetupPlayer()
	{
		// The whole list is passed to ReleaseObject, but the list keeps its references, and only
		// entry 0 is animated below.
		opponentList = MatchResourcesManager.Instance.GetActiveObjectsByTag("Opponent");
		MatchResourcesManager.Instance.ReleaseObject(opponentList.ToArray());

		// One random index chooses both the opponent clip and the matching ball clip.
		selectedAnimSet = UnityEngine.Random.Range(0, interceptAnim.Length);

		SoccerPlayingField spf = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
		spf.DisableAIColliders();

		// Add intercept animation
		opponentList[0].GetComponent<Animation>().AddClip(interceptAnim[selectedAnimSet], interceptAnim[selectedAnimSet].name);
		opponentList[0].GetComponent<Animation>().clip = interceptAnim[selectedAnimSet];
		tackleParam.interceptAnimName = interceptAnim[selectedAnimSet].name;
		opponentList[0].GetComponent<Animation>().animatePhysics = true;
		opponentList[0].GetComponent<Animation>().AddClip(fallAnim, fallAnim.name);
		tackleParam.fallAnimName = fallAnim.name;
		opponentList[0].GetComponent<Animation>().AddClip(injuriesAnim, injuriesAnim.name);
		tackleParam.injuriesAnimName = injuriesAnim.name;

		// Setup colliders
		colliders = new List<GameObject>();
		SetupCollider(legColliderR, "jt_r_knee");
		SetupCollider(legColliderL, "jt_l_knee");
		SetupCollider(footColliderR, "jt_r_foot");
		SetupCollider(footColliderL, "jt_l_foot");
		// AlwaysAnimate keeps the opponent animating, and so moving the attached colliders, even
		// when off screen.
		opponentList[0].GetComponent<Animation>().cullingType = AnimationCullingType.AlwaysAnimate;
		opponentList[0].GetComponent<PlayerRenderersCtrl>().SetSkinned(true);

		// Calculate player ground height
		GameObject stadium = MatchResourcesManager.Instance.GetObjectByID("Stadium");
		MatchResourcesManager.Instance.ReleaseObject(stadium);
		Transform ground = stadium.GetComponent<Stadium>().ground;
		// The ground's top face is its y plus the box centre y plus half the box height. For
		// example, y 0, centre 0 and height 0.2 give 0.1, so yDisplace is 0.135.
		float groundHeight = ground.transform.position.y + ((BoxCollider)ground.collider).center.y + ((BoxCollider)ground.collider).size.y/2;
		yDisplace = groundHeight + ballGraphicDisplace;
	}

	private void SetupBall()
	{
		// Get the ball
		ball = MatchResourcesManager.Instance.GetObjectByID("BallTackleQTE");
		MatchResourcesManager.Instance.ReleaseObject(ball);

		// Setup the ball
		Tools.FindTransform(ball.transform, "Ball_Animated").GetComponent<Rigidbody>().isKinematic = true;
		Tools.FindTransform(ball.transform, "Ball_Animated").localPosition = Vector3.zero;
		Tools.FindTransform(ball.transform, "Ball_Animated").GetComponent<Collider>().isTrigger = true;
		Tools.FindTransform(ball.transform, "Ball_Animated").GetComponent<SphereCollider>().radius = ballHitRadious;

		// Reset the ball parent
		ball.transform.parent = opponentList[0].transform;

		// Place the ball near the opponent
		ball.transform.localPosition = 
			Vector3.right * 0f +
			Vector3.up * yDisplace +
			Vector3.forward * 0f;
		ball.transform.localRotation = Quaternion.identity;

		// Add intercept animation
		Tools.FindTransform(ball.transform, "Animation").GetComponent<Animation>().AddClip(ballAnimation[selectedAnimSet], ballAnimation[selectedAnimSet].name);
		Tools.FindTransform(ball.transform, "Animation").GetComponent<Animation>().clip = ballAnimation[selectedAnimSet];
		tackleParam.ballAnimName = ballAnimation[selectedAnimSet].name;
	}

	private void SetupQTETouchDetector()
	{
		// Touches are tested against the animated ball child, which carries the ballHitRadious
		// trigger.
		GameObject touchTarget = Tools.FindTransform(ball.transform, "Ball_Animated").gameObject;

		CreateTackleQTE();
		tackleQTETouchDetector.GetComponent<TackleQTETouch>().touchEventCallBack = TouchDetected;
		tackleQTETouchDetector.GetComponent<TackleQTETouch>().startEndEventCallBack = StartEnd;
		tackleQTETouchDetector.GetComponent<TackleQTETouch>().waitEndConfirmFunc = AnimationIsPlaying;
		tackleQTETouchDetector.GetComponent<TackleQTETouch>().outOfRendererEventCallBack = DisableAll;
		tackleQTETouchDetector.GetComponent<TackleQTETouch>().endEventCallBack = CompleteQuickTimeEvent;
		tackleQTETouchDetector.GetComponent<TackleQTETouch>().cameraTackle = Camera.main;
		tackleQTETouchDetector.GetComponent<TackleQTETouch>().targetToCheck = touchTarget;
		tackleQTETouchDetector.GetComponent<TackleQTETouch>().enabled = true;
	}

	private void SetupCollider(GameObject gameObjectCollider, string parentName)
	{
		// The template's world position and rotation are reused as the copy's local offset under
		// the named bone. Each copy is kept in colliders for Clear to destroy.
		Vector3 localPostion = gameObjectCollider.transform.position;
		Quaternion localRotation = gameObjectCollider.transform.rotation;
		GameObject collider = UnityEngine.Object.Instantiate(gameObjectCollider) as GameObject;
		collider.transform.parent = Tools.FindTransform(opponentList[0].transform, parentName);
		collider.transform.localPosition = localPostion;
		collider.transform.localRotation = localRotation;
		colliders.Add(collider);
	}

	private void StartAnimations()
	{
		SetAnimationsSpeed(calculatedAnimationSpeed);
		opponentList[0].GetComponent<Animation>().Play();
		Tools.FindTransform(ball.transform, "Animation").GetComponent<Animation>().Play();
	}

	private void SetAnimationsSpeed( float speed )
	{
		// Only the intercept and ball clips are sped up or slowed down. The fall clip plays at its
		// own speed.
		opponentList[0].GetComponent<Animation>()[interceptAnim[selectedAnimSet].name].speed = speed;
		Tools.FindTransform(ball.transform, "Animation").GetComponent<Animation>()[ballAnimation[selectedAnimSet].name].speed = speed;
	}

	private void TouchDetected (TackleQTEStatus result)
	{
		// Intercepted freezes both clips and spawns the hit particle at the ball. Foul and Missed
		// slow both clips to failAnimationSpeed. Any other status changes nothing.
		if (result==TackleQTEStatus.Intercepted)
		{
			// Tackle and Foul are later notified as human events, and Dribbling as a CPU event.
			resultEvent = GameEvent.Tackle;
			tackleParam.status = TackleQTEStatus.Intercepted;
			StadiumAmbienceManager.Instance.PlayEventSound("kick");
			UnityEngine.Object.Instantiate(hitParticle, Tools.FindTransform(ball.transform, "Ball_Animated").position, hitParticle.transform.rotation);
			opponentList[0].GetComponent<Animation>().Stop();
			Tools.FindTransform(ball.transform, "Animation").GetComponent<Animation>().Stop();
		}
		else if (result==TackleQTEStatus.Foul)
		{
			resultEvent = GameEvent.Foul;
			tackleParam.status = TackleQTEStatus.Foul;
			StadiumAmbienceManager.Instance.PlayEventSound("playerClash");
			SetAnimationsSpeed(failAnimationSpeed);
		}                     
		else if (result==TackleQTEStatus.Missed)
		{
			resultEvent = GameEvent.Dribbling;
			tackleParam.status = TackleQTEStatus.Missed;
			SetAnimationsSpeed(failAnimationSpeed);
		}
	}

	private void StartEnd(TackleQTEStatus result)
	{
		// A foul plays the fall with a delayed sound. A miss hides the UI and restores the
		// calculated speed. Every result, Intercepted included, then ends the command.
		if (result==TackleQTEStatus.Foul)
		{
			StadiumAmbienceManager.Instance.PlayEventSound("fall", fallSoundDelay);
			StartFallAnimation(fallAnim, tackleParam.fallAnimName);
		}                     
		else if (result==TackleQTEStatus.Missed)
		{
			UIMenu.TackleUIContent tackleContent = UIController.Menu.GetMenuContent<UIMenu.TackleUIContent>("TackleUIContent".GetHashCode());
			tackleContent.HideUI();

			SetAnimationsSpeed(calculatedAnimationSpeed);
		}

		commandEndCallback();
	}
	
	/// <summary>
	/// This is used as the detector's wait-end check. For example, with a 2 s clip, time 0.2 s and
	/// a threshold of 0.1, the ratio reaches 0.1 and it reports false.
	/// </summary>
	public bool AnimationIsPlaying()
	{
		if (opponentList!=null)
		{
		AnimationState animState = opponentList[0].GetComponent<Animation>()[playingAnimName];
		bool isPlaying = opponentList[0].GetComponent<Animation>().IsPlaying(playingAnimName);

		if (animState!=null && ( animState.time / animState.length) >= endAnimationPercentToPlay)
		{
			isPlaying = false;
		}

		return isPlaying;
		}

		return false;
	}
	
	/// <summary>
	/// Called when the target leaves the renderer; it hides the opponent and the ball, each only if
	/// still referenced.
	/// </summary>
	private void DisableAll()
	{
		if (opponentList!=null)
		{
		opponentList[0].SetActive(false);
		}

		if (ball!=null)
			ball.SetActive(false);
	}

	private void CompleteQuickTimeEvent()
	{
		FootballGameEvents fge = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
				
		if( resultEvent == GameEvent.Dribbling )
		{
			fge.NotifyEventAsCPU( resultEvent );
		}
		else
		{
			fge.NotifyEventAsHuman( resultEvent );
		}

		Clear();
	}

	private void OnTimeout()
	{
		FootballGameEvents fge = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
		
		fge.NotifyEventAsCPU( GameEvent.Dribbling );
	
		Clear();
	}

	private void StartFallAnimation(AnimationClip anim, string animName)
	{
		playingAnimName = animName;

		// Stop ball animation
		Tools.FindTransform(ball.transform, "Animation").GetComponent<Animation>().Stop();
		// The ball is detached, made a non-kinematic solid with ballPhysicRadious, and pushed with
		// a force of 100 along negative x.
		ball.transform.parent = null;
		Tools.FindTransform(ball.transform, "Ball_Animated").GetComponent<Rigidbody>().isKinematic = false;
		Tools.FindTransform(ball.transform, "Ball_Animated").GetComponent<Collider>().isTrigger = false;
		Tools.FindTransform(ball.transform, "Ball_Animated").GetComponent<SphereCollider>().radius = ballPhysicRadious;
		Tools.FindTransform(ball.transform, "Ball_Animated").GetComponent<Rigidbody>().AddForce(Vector3.right * -100f);

		// Check pelvis position for teleport
		Vector3 pelvisTelport = Tools.FindTransform(opponentList[0].transform, "jt_pelvis").position;
		pelvisTelport = new Vector3 (pelvisTelport.x, opponentList [0].transform.position.y, pelvisTelport.z);
		float pelvisX = pelvisTelport.x - opponentList[0].transform.position.x;
		float pelvisY = pelvisTelport.y - opponentList[0].transform.position.y;
		float pelvisZ = pelvisTelport.z - opponentList[0].transform.position.z;
		tackleParam.animationDisplace = new Vector3(pelvisX, pelvisY, pelvisZ);
		tackleParam.originalPelvisPos = opponentList[0].transform.position;
		opponentList[0].transform.position = new Vector3(pelvisTelport.x, opponentList[0].transform.position.y, pelvisTelport.z);

		// Play animation
		opponentList[0].GetComponent<Animation>().Stop();
		opponentList[0].GetComponent<Animation>().clip = anim;
		opponentList[0].GetComponent<Animation>().Play();

		UIController.Menu.GetMenuContent<UIMenu.TackleUIContent>("TackleUIContent".GetHashCode()).HideUI();
	}

	private void Clear()
	{
		// Time scale is restored to 1 in every case, even when nothing else is left to clear.
		Time.timeScale = 1;

		if( tackleQTETouchDetector!=null )
		{
			tackleQTETouchDetector.GetComponent<TackleQTETouch>().touchEventCallBack = null;

			GameObject.Destroy( tackleQTETouchDetector );
			tackleQTETouchDetector = null;
		}

		if( opponentList != null )
		{
			// The opponent and ball are handed to tackleParam before the references are dropped.
			// The null checks make a later Clear leave them as the first call set them.
			tackleParam.player = opponentList[0];

			opponentList.Clear();
			opponentList = null;
		}

		if( ball != null )
		{
			tackleParam.ball = ball;

			ball.transform.parent = null;
			ball = null;
		}

		if( colliders != null )
		{
			for( int i=0 ; i<colliders.Count ; i++)
			{
				GameObject.Destroy( colliders[i] );
			}
			colliders.Clear();
			colliders = null;
		}

		param = null;
	}

	private void CreateTackleQTE()
	{
		// A new detector is created only when none exists, because the field is shared across
		// instances.
		if( tackleQTETouchDetector == null )
		{
			tackleQTETouchDetector = new GameObject("tackleQTETouchDetector");
			tackleQTETouchDetector.AddComponent<TackleQTETouch>();
		}
	}
}
