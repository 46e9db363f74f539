/*
 * Chooses and drives a kinematic camera for on-field player actions, and gives the ball a
 * kinematic target while ball physics has not taken over. Start collects the camera manager,
 * playing field and ball force system, builds the camera container from the settings asset and
 * disables the component. Init must then be called to subscribe the animation event handlers, and
 * Deinit removes them. Start events pick a camera info by action type, activate it and notify it.
 * Target events forward to the current camera info and enable Update, which ticks that camera info
 * every frame.
 */
using System;
using UnityEngine;

using GameplayCamera;

public class ActionKinematicComponent : MonoBehaviour
{
	#region KINEMATIC INFO CONTAINER	
	/// <summary>
	/// One settings entry: a camera info, the probability handed to the container with it, and the
	/// action type it serves.
	/// </summary>
	[Serializable]
	public class KinematicInfoAndProbability
	{
		public KinematicCameraInfo							cameraInfo;
		public float										probability;
		public SoccerPlayerAnimation.TargetActionType		actionType;
		/// <summary>
		/// When true, opponentHash is added to actionType to form the camera key, as done in
		/// CamerasInit.
		/// </summary>
		public bool 										hashType;
	}
	
	#endregion
	
	#region KINEMATIC INFO 
	private SoccerPlayingField							soccerPlayingField;
	[SerializeField]
	private ActionKinematicComponentContainerSettings 	infoSettings;
	public Camera										mainCamera;
	#endregion
	
	#region BALL INFO
	private BallForcesSystem							ballForcesSystem;
	#endregion	
	
	#region CAMERAS INFO
	[SerializeField]
	private KinematicCameraContainer 					cameraContainers;
	private GameplayCamera.GameplayCameraManager 		cameraManager;
	private KinematicCameraInfo 						currentCameraInfo;
	#endregion
	
	#region EVENT INFO
	private SoccerPlayerAnimation.TargetActionType		actionType;
	/// <summary>
	/// Subscriber key for the ball force system; the same value is used to unsubscribe.
	/// </summary>
	private int 										classHashCode;
	/// <summary>
	/// Flag values passed with each subscription in Init, one for each start or target handler.
	/// </summary>
	private uint 										eventStartHumanFlag;
	private uint 										eventStartMateFlag;
	private uint 										eventTargetMateFlag;
	private uint										eventStartOpponentFlag;
	private uint 										eventTargetOpponentFlag;
	private uint 										eventStartKeeperOpponentFlag;
	private uint 										eventTargetKeeperOpponentFlag;
	#endregion
	
	/// <summary>
	/// Set by Disactivate when the ball force system raises its event. While true, start events
	/// enable the component instead of setting a ball target, and mate target events are ignored.
	/// Cleared by Deinit.
	/// </summary>
	private bool 										ballPhysics;
	
	//camera effect dof
	public float 										effectDofGradient = 24.8f;
	public float 										effectDofRange = 15.0f;
	public float 										effectDofRFocusDist = -0.8f;
	
	
	//compleatly temporal variables
	private int 												cameraId;
	/// <summary>
	/// Filled as out parameters by GetCameraInfo and passed straight on to ActivateCamera.
	/// </summary>
	private KinematicCameraInfo.KinematicActionCameraInputTargets 				kinematicActionCameraInputTargets;
	/// <summary>
	/// Computed once. Init and UnsuscribeFromEvent read the same fields, so the keys used to
	/// subscribe and unsubscribe always match.
	/// </summary>
	private static readonly int 								startActionEventHash = "startActionEventHash".GetHashCode();
	private static readonly int 								onTargetActionEventHash = "onTargetActionEventHash".GetHashCode();
	private static readonly int 								onKeeperBallRepelledHash = "onKeeperBallRepelled".GetHashCode();
	/// <summary>
	/// Offset added to an action type to form a separate camera key for opponent actions. Example:
	/// type value 2 becomes 2 + opponentHash, so mate and opponent cameras of the same type use
	/// different keys.
	/// </summary>
	private static readonly int									opponentHash = "OPPONENT".GetHashCode();
	
	private void Start ()
	{
		this.cameraManager = GameplayComponents.Instance.GetObjectComponent<GameplayCamera.GameplayCameraManager>( StaticConf.GameComponentsID.CameraManager );
		this.soccerPlayingField = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
		// The ball object is fetched only to read its BallForcesSystem, then handed back through
		// ReleaseObject.
		GameObject ball = MatchResourcesManager.Instance.GetObjectByID( "Ball" );
		this.ballForcesSystem = ball.GetComponent<BallForcesSystem>();
		MatchResourcesManager.Instance.ReleaseObject( ball );
		this.eventStartHumanFlag = 561u;
		this.eventStartMateFlag = 562u;
		this.eventTargetMateFlag = 594u;
		this.eventStartOpponentFlag = 554u;
		this.eventTargetOpponentFlag = 586u;
		this.eventStartKeeperOpponentFlag = 556u;
		this.eventTargetKeeperOpponentFlag = 588u;
		this.classHashCode = "ActionKinematicComponetPhysic".GetHashCode();
		this.CamerasInit();
		// Update runs only after an action event has set currentCameraInfo and enabled the
		// component.
		this.enabled = false;
	}
	
	public void Init()
	{
		// Each handler is registered with an event key and its own flag. Mate, opponent and
		// opponent-keeper events each go to separate start and target methods.
		this.soccerPlayingField.Subscribe(startActionEventHash, this.eventStartHumanFlag, this.StartHumanActionEvent);
		this.soccerPlayingField.Subscribe(startActionEventHash, this.eventStartMateFlag, this.StartMateActionEvent);
		this.soccerPlayingField.Subscribe(onTargetActionEventHash, this.eventTargetMateFlag, this.OnMateTargetActionEvent);
		this.soccerPlayingField.Subscribe(startActionEventHash, this.eventStartOpponentFlag, this.StartOpponentActionEvent);
		this.soccerPlayingField.Subscribe(onTargetActionEventHash, this.eventTargetOpponentFlag, this.OnOpponentTargetActionEvent);
		this.soccerPlayingField.Subscribe(startActionEventHash, this.eventStartKeeperOpponentFlag, this.StartKeeperOpponentActionEvent);
		this.soccerPlayingField.Subscribe(onTargetActionEventHash, this.eventTargetKeeperOpponentFlag, this.OnKeeperOpponentActionEvent);
		// An event from the ball force system with flag 1u switches to ball-physics mode until
		// Deinit.
		ballForcesSystem.Subscribe( this.classHashCode , 1u, Disactivate);
	}
	
	public void Deinit()
	{
		this.UnsuscribeFromEvent();
		this.ballPhysics = false;
	}
	
	private void Disactivate(EventInfo iEvent)
	{
		this.ballPhysics = true;
	}
	
	/// <summary>
	/// Disabling the component deactivates the camera info currently in use.
	/// </summary>
	private void OnDisable()
	{
		if(this.currentCameraInfo != null)
		{
			this.currentCameraInfo.OnDeactivate();
		}
	}
	
	private void CamerasInit()
	{
		this.cameraContainers = new KinematicCameraContainer();
		int type = -1;
		for(int i = 0; i < this.infoSettings.settings.Length;i++)
		{
			// Example: actionType 5 with hashType false gives key 5; with hashType true it gives 5
			// + opponentHash, the same key the opponent handlers compute.
			type = (int)this.infoSettings.settings[i].actionType + (this.infoSettings.settings[i].hashType ? opponentHash : 0);
			this.infoSettings.settings[i].cameraInfo.Init( type );
			this.cameraContainers.AddCameraInfo( this.infoSettings.settings[i].cameraInfo, this.infoSettings.settings[i].probability );
		}
	}
	
	private void UnsuscribeFromEvent()
	{
		if( this.soccerPlayingField != null )
		{
			// Unsubscribes by key alone, without the flags that were used in Init.
			this.soccerPlayingField.Unsubscribe(startActionEventHash);
			this.soccerPlayingField.Unsubscribe(onTargetActionEventHash);
			this.soccerPlayingField.Unsubscribe(onKeeperBallRepelledHash);
		}
		
		if( this.ballForcesSystem != null )
		{
			this.ballForcesSystem.Unsubscribe( this.classHashCode );
		}
	}
	
	private void OnDestroy()
	{
		this.UnsuscribeFromEvent();
	}
	
	private void Update()
	{
		this.currentCameraInfo.Update();
	}
	
	private void StartHumanActionEvent(EventInfo iInfo)
	{
		
	}
	
	private void StartKeeperOpponentActionEvent(EventInfo iInfo)
	{
		AI.AnimationEventInfo animInfo = (AI.AnimationEventInfo) iInfo;
		// Keeper events use the same opponent offset, so they share camera entries with other
		// opponent actions of the same type.
		this.actionType = (SoccerPlayerAnimation.TargetActionType)((int)animInfo.actionType + opponentHash);
		// GetCameraInfo fills the camera info, its ID and its input targets, and ActivateCamera
		// receives the camera info's delay along with them.
		this.cameraContainers.GetCameraInfo( (int)this.actionType, animInfo, out this.currentCameraInfo, out this.cameraId, out this.kinematicActionCameraInputTargets);
		this.cameraContainers.ActivateCamera( this.cameraManager, this.currentCameraInfo.delay, this.cameraId, this.kinematicActionCameraInputTargets , this.mainCamera);
		this.currentCameraInfo.OnStartAction( animInfo );
	}
	
	private void OnKeeperOpponentActionEvent(EventInfo iInfo)
	{
		// The keeper target event reuses the opponent target handling.
		OnOpponentTargetActionEvent(iInfo);
	}
	
	private void StartMateActionEvent(EventInfo iInfo)
	{
		AI.AnimationEventInfo animInfo = (AI.AnimationEventInfo) iInfo;
		this.actionType = animInfo.actionType;
		
		// A mate DODGE changes neither the camera nor the ball target.
		if(this.actionType != SoccerPlayerAnimation.TargetActionType.DODGE)
		{
			// DAMN and CELEBRATE, or a ball already under physics, enable Update at once. Other
			// actions give the ball a kinematic target and leave enabling to the target event.
			if(this.actionType == SoccerPlayerAnimation.TargetActionType.DAMN 
					|| this.actionType == SoccerPlayerAnimation.TargetActionType.CELEBRATE ||
					this.ballPhysics)
			{
				this.enabled = true;
				
			}else
			{
				this.ballForcesSystem.SetKinematicTarget( animInfo.localTargetPosition);
			}
			
			this.cameraContainers.GetCameraInfo((int)this.actionType, animInfo, out this.currentCameraInfo, out this.cameraId, out this.kinematicActionCameraInputTargets);
			this.cameraContainers.ActivateCamera( this.cameraManager, this.currentCameraInfo.delay, this.cameraId, this.kinematicActionCameraInputTargets , this.mainCamera);
			this.currentCameraInfo.OnStartAction( animInfo );
		}
	}
	
	private void OnMateTargetActionEvent(EventInfo iInfo)
	{
		AI.AnimationEventInfo animInfo = (AI.AnimationEventInfo) iInfo;
		this.actionType = animInfo.actionType;
		// Ignored under ball physics, because StartMateActionEvent has already enabled the
		// component in that case.
		if(this.actionType != SoccerPlayerAnimation.TargetActionType.DODGE && !this.ballPhysics)
		{
			this.currentCameraInfo.OnTargetAction( animInfo );
			this.enabled = true;
		}
	}
	
	private void StartOpponentActionEvent(EventInfo iInfo)
	{
		AI.AnimationEventInfo animInfo = (AI.AnimationEventInfo) iInfo;
		this.actionType = (SoccerPlayerAnimation.TargetActionType)((int)animInfo.actionType + opponentHash);
		// Unlike a mate DODGE, an opponent DODGE still selects a camera; only the ball target is
		// skipped.
		if(this.ballPhysics || (int)this.actionType == (int)SoccerPlayerAnimation.TargetActionType.DODGE + opponentHash || 
			(int)this.actionType == (int)SoccerPlayerAnimation.TargetActionType.CELEBRATE + opponentHash ||
			(int)this.actionType == (int)SoccerPlayerAnimation.TargetActionType.DAMN  + opponentHash )
		{
			this.enabled = true;
			
		}else
		{
			this.ballForcesSystem.SetKinematicTarget( animInfo.localTargetPosition);
		}
		
		this.cameraContainers.GetCameraInfo( (int)this.actionType, animInfo, out this.currentCameraInfo, out this.cameraId, out this.kinematicActionCameraInputTargets);
		this.cameraContainers.ActivateCamera(this.cameraManager, this.currentCameraInfo.delay , this.cameraId, this.kinematicActionCameraInputTargets , this.mainCamera);
		this.currentCameraInfo.OnStartAction( animInfo );
	}
	
	private void OnOpponentTargetActionEvent(EventInfo iInfo)
	{
		AI.AnimationEventInfo animInfo = (AI.AnimationEventInfo) iInfo;
		this.actionType = (SoccerPlayerAnimation.TargetActionType)((int)animInfo.actionType + opponentHash);
		// There is no DODGE or ballPhysics check here, so opponent target events always reach the
		// current camera info.
		this.currentCameraInfo.OnTargetAction( animInfo );
		this.enabled = true;
	}
}
