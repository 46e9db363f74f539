/*
 * Runs an AI simulation of both teams reacting to a predicted player shot, then hands the outcome
 * to the team behaviours. Init collects the scene objects and fills one TeamInfo for the human
 * side and one for the CPU side. It then creates the two SoccerTeam components and links each to
 * its opponent and to a shared event supervisor. StartAISimulation sets team1 to attacking and
 * team2 to defending and calls Simulation. Simulation walks the predicted ball path, gathers
 * intercept candidates, and picks best and fallback players for each side. PlaySimulation must
 * come after it, because it passes those results to the teams. Update only runs while
 * SimulateActionInitialSituation has the component enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AI;
using FootballManagement;
using UnityEngine;
using Side = Stadium.PlayerSide;

public class SoccerPlayingField : MonoBehaviour
{
	private const int AttackTeam = 0;
	private const int DefenseTeam = 1;
	private const int CatchPlayers = 0;
	private const int MissPlayers = 1;
	private const int Goalkeeper = 2;
	/// <summary>
	/// Distance, in world units, that EditInterceptPoint pulls a target point back toward the
	/// player, so the player stops short of it.
	/// </summary>
	private const float backFactor = 3.5f;
	/// <summary>
	/// Compared against a squared horizontal distance, so it means an attacker within 2 units of
	/// the ball's ground position.
	/// </summary>
	private const float nearDistanceCatch = 4f;
	/// <summary>
	/// Ball speed below which an in-area sample counts as slow in Simulation. The first slow sample
	/// seeds the near-goal list, and the second one ends the search.
	/// </summary>
	private const float minVelocityForCatch = 13f;
	
	/// <summary>
	/// The teams report animation events through this supervisor's OnEvent, which InitializeTeam
	/// passes in. Subscriptions are keyed by an int ID and filtered by a mask.
	/// </summary>
	private EventSupervisor animationEventSupervisor = new EventSupervisor();
	/// <summary>
	/// Set by StartAISimulation. When no player is active on either team, PlaySimulation does
	/// nothing.
	/// </summary>
	private bool simulationCanStart = true;
	/// <summary>
	/// Hash codes of fixed strings, used only as subscription keys inside this process.
	/// </summary>
	private readonly int leadingActorCallback = "PlayingFieldLeading".GetHashCode();
	private readonly int followActorOnTargetCallback = "PlayingFieldFollowingOnTagert".GetHashCode();
	/// <summary>
	/// Read by Update to tell when the timed initial-situation simulation ends. Set in
	/// SimulateActionInitialSituation.
	/// </summary>
	private float duration = -1;	
	private Action onFinish;
	private float timeSinceStart;

	public static Material debugFontMaterial;
	public static Font debugFontInstance;

	public TeamInfo entityTeam1;
	public TeamInfo entityTeam2;

    /// <summary>
    /// Attackers that can reach the ball near its path, keyed by sample time.
    /// </summary>
    private SortedDictionary<float, SimulationResult> bestAttackerNearBallTrajectory = new SortedDictionary<float, SimulationResult>();
    /// <summary>
    /// Attackers that can reach the ball inside the area, keyed by squared distance from the
    /// intercept point to the defending goal centre.
    /// </summary>
    private SortedDictionary<float, SimulationResult> bestAttackerNearGoal = new SortedDictionary<float, SimulationResult>();
	/// <summary>
	/// Filled by BestAttackerAvoidDefender with near-goal attackers that beat the first defender or
	/// keeper. Keys are copied from the source list.
	/// </summary>
	private SortedDictionary<float, SimulationResult> bestAttackerAvoidDefender = new SortedDictionary<float, SimulationResult>();
	private SortedDictionary<float, SimulationResult> bestAttackerAvoidDefenderNearTrajectory = new SortedDictionary<float, SimulationResult>();

	/// <summary>
	/// Cleared to null at the start of Simulation and acts as a "keeper already found" marker. It
	/// then holds a clone of the first usable keeper result.
	/// </summary>
	private SimulationResult goalKeeperInterceptPoints = new SimulationResult();
	/// <summary>
	/// Reusable buffers that CheckClosestToBall and GoalkeeperPredict overwrite on every sample,
	/// which is why Simulation clones them before keeping them.
	/// </summary>
	private SimulationResult attackBestResult = new SimulationResult();
	private SimulationResult defenseBestResult = new SimulationResult();
	private SimulationResult goalkeeperBestResult = new SimulationResult();
	/// <summary>
	/// Fallback players for each side, reset and refilled on every Simulation.
	/// </summary>
	private SimulationResult worstDefender = new SimulationResult();
	private SimulationResult worstAttaker = new SimulationResult();
	private SimulationResult bestDefender;
	private SimulationResult bestOfBestAttaker;
	private SimulationResult goalkeeperRes;

	public PredictBallTrajectory predictBallTrajectory;

	public BallForcesSystem ballForceSystem;

	public float predictionDeltaTime = 0.017f;

	/// <summary>
	/// Horizontal and height margins passed to IsNearGoalMouth when testing each sample.
	/// </summary>
	[SerializeField] private float displaceFromGoalMouth = 1.3f;
	[SerializeField] private float displaceFromGoalMouthHeight = 0.75f;

	/// <summary>
	/// Positions the ball passes through. Index 0 is the shot origin, and later entries are one per
	/// loop step.
	/// </summary>
	List<Vector3> ballTrajectoryAtTime = new List<Vector3>();
	/// <summary>
	/// Last sample that GameAreaContains accepted with factor 1. It is the fallback target when
	/// nobody intercepts the ball.
	/// </summary>
	Vector3 lastTrajectoryPointInGameArea;
	bool thereIsBestDefender;
	bool thereIsBestAttacker;
	bool isBallTrajectoryInGoal;

	float time;

	private AI.SoccerTeam team1;
	private AI.SoccerTeam team2;

	SimulationResultOut resultSimulation = new SimulationResultOut();
	private StadiumBorders stadiumEdge;

	public Font debugFont;

	/// <summary>
	/// Becomes true once any sample is near the goal mouth, and is cleared at the end of Simulation
	/// when an attacker was chosen.
	/// </summary>
	private bool isLastShootNearGoalMouth;
	private Vector3 lastShootNearGoalMouthPoint;

	[UnityEngine.Range(0f, 1f)]
	public float factorForPass = .5f;

	public void Subscribe(int iID, uint iMask, Action<EventInfo> iAction)
	{
		animationEventSupervisor.Subscribe(iID, iMask, iAction);
	}

	/// <summary>
	/// The null check matters because OnDestroy sets the supervisor to null.
	/// </summary>
	public void Unsubscribe(int iID)
	{
		if (animationEventSupervisor != null)
		{
			animationEventSupervisor.Unsubscribe(iID);
		}
	}

	/// <summary>
	/// Stores the font's material in a static field so it is reachable without this instance.
	/// </summary>
	void Awake()
	{
		debugFontMaterial = debugFont.material;
	}

	void Start()
	{
		// Keeps Update from running until SimulateActionInitialSituation enables the component
		// again.
		enabled = false;
	}

	/// <summary>
	/// Fills both TeamInfo entries from tagged or ID-looked-up scene objects and builds the AI
	/// teams. The stadium side is mirrored between the teams. Team 1 gets the object with ID
	/// "GoalkeeperTeammate" and team 2 gets "Goalkeeper".
	/// </summary>
	public void Init(MatchDataConverter.FootballTeamData mainPlayerTeam, MatchDataConverter.FootballTeamData cpuTeam)
	{
		GameObject[] team1Player = MatchResourcesManager.Instance.GetAllObjectsByTag("Teammate").ToArray();
		GameObject[] team2Player = MatchResourcesManager.Instance.GetAllObjectsByTag("Opponent").ToArray();

		GameObject goalkeepTeam1 = MatchResourcesManager.Instance.GetObjectByID("Goalkeeper");
		GameObject goalkeepTeam2 = MatchResourcesManager.Instance.GetObjectByID("GoalkeeperTeammate");

		GameObject mainPlayer = MatchResourcesManager.Instance.GetObjectByID("Player");

		Stadium stadium = MatchResourcesManager.Instance.GetObjectByID("Stadium").GetComponent<Stadium>();

		var player = ManagementDataManager.GetInstance().MainPlayer;
		var activeMatch = MatchPlayer.GetInstance().ActiveMatchInPlay;
		SkillAdequacy skillAdequacy = SkillAdequacy.Adequate;
		PlayerData.PlayerFootballSkill? worstSkill = null;
		// Skill adequacy is only evaluated when both an active match and a main player exist.
		// Otherwise the human side stays Adequate with no worst skill, as the CPU side always
		// does.
		if (activeMatch != null && player != null)
		{
			var playerAdequacy = AdequacyEvaluator.Evaluate(player, activeMatch.match);
			worstSkill = playerAdequacy.MostInadequateSkill;
			if (worstSkill != null) 
				skillAdequacy = playerAdequacy.GetSkillAdequacy(worstSkill.Value).adequacy;
		}

		var ball = MatchResourcesManager.Instance.GetObjectByID("Ball");

		stadiumEdge = stadium.StadiumBorder;

		entityTeam1.name = mainPlayerTeam.Name + mainPlayer.name;
		entityTeam1.stadiumSide = stadium.side == Side.South ? stadium.StadiumSouth : stadium.StadiumNorth;
		entityTeam1.playerGameObject = team1Player;
		entityTeam1.goalkeeper = goalkeepTeam2;
		entityTeam1.stadiumBorders = stadium.StadiumBorder;
		entityTeam1.humanPlayer = mainPlayer;
		entityTeam1.skills = mainPlayerTeam.Skill;
		entityTeam1.skillAdequacy = skillAdequacy;
		entityTeam1.worstSkill = worstSkill;

		entityTeam2.name = cpuTeam.Name;
		entityTeam2.stadiumSide = stadium.side == Side.South ? stadium.StadiumNorth : stadium.StadiumSouth;
		entityTeam2.playerGameObject = team2Player;
		entityTeam2.goalkeeper = goalkeepTeam1;
		entityTeam2.stadiumBorders = stadium.StadiumBorder;
		entityTeam2.humanPlayer = null;
		entityTeam2.skills = cpuTeam.Skill;
		entityTeam2.skillAdequacy = SkillAdequacy.Adequate;
		entityTeam2.worstSkill = null;

		ballForceSystem = ball.GetComponent<BallForcesSystem>();
		predictBallTrajectory = GameplayComponents.Instance.GetObjectComponent<PredictBallTrajectory>(StaticConf.GameComponentsID.PredictBallTrajectory);
        // The references stored in the TeamInfo fields and the ball component are taken before
        // these objects are released back to the manager.
        MatchResourcesManager.Instance.ReleaseObject(ball);
        MatchResourcesManager.Instance.ReleaseObject(stadium.gameObject);
		MatchResourcesManager.Instance.ReleaseObject(team1Player);
        MatchResourcesManager.Instance.ReleaseObject(team2Player);
		MatchResourcesManager.Instance.ReleaseObject(goalkeepTeam1);
        MatchResourcesManager.Instance.ReleaseObject(goalkeepTeam2);
        MatchResourcesManager.Instance.ReleaseObject(mainPlayer);

        // Init must run after both TeamInfo entries are filled, because the teams are built from
        // them. StopAI then needs team1 and team2 to exist.
        Init();
		StopAI();
		ballTrajectoryAtTime.Clear();
	}

	/// <summary>
	/// Registered in StartAISimulation for Goal and OutOfPlay events. Either event halts both
	/// teams.
	/// </summary>
	void OnGameEvent(GameEvent iEvent, object iParam)
	{
		StopAI();
	}

	private void Init()
	{
		// Clears the entity registry so the new teams do not coexist with entities left over from
		// an earlier Init.
		AI.EntityManager.Clear();
		InitializeTeamGameObject(ref team1, entityTeam1);
		InitializeTeamGameObject(ref team2, entityTeam2);
		InitializeTeam();
	}

	/// <summary>
	/// Undoes StartAISimulation and PlaySimulation. It unsubscribes the leading-actor handler and
	/// the game-event subscription keyed by this instance's ID.
	/// </summary>
	public void StopAI()
	{
		team1.Stop();
		team2.Stop();
		Unsubscribe(leadingActorCallback);

		ballTrajectoryAtTime.Clear();
        
        FootballGameEvents footballGameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
        footballGameEvents.Unsubscribe(GetInstanceID());
	}

	/// <summary>
	/// Both teams first prepare for kick-off, and only then is the active-player check made. When
	/// neither team has an active player, Simulation is skipped. In this method team1 always
	/// attacks.
	/// </summary>
	public void StartAISimulation(int iSchemaType)
	{
		team1.ChangeState(AI.SoccerTeamStates.PrepareForKickOff.ID);
		team2.ChangeState(AI.SoccerTeamStates.PrepareForKickOff.ID);

        FootballGameEvents footballGameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
        footballGameEvents.Subscribe(GetInstanceID(), GameEventsUtils.GetFlagsByEvents(new [] {GameEvent.Goal, GameEvent.OutOfPlay}), OnGameEvent);

		simulationCanStart = team1.HavePlayerActive || team2.HavePlayerActive;
        
		if (simulationCanStart)
		{
			team1.ChangeState(AI.SoccerTeamStates.Attacking.ID);
			team2.ChangeState(AI.SoccerTeamStates.Defending.ID);
			Simulation(team1, team2, iSchemaType);
		}
	}

    /// <summary>
    /// Forces follow behaviour on the player of the given team nearest the ball. Nothing happens
    /// when GetNearestTo returns null.
    /// </summary>
    void SearchNearestPlayer(AI.SoccerTeam team, AnimationEventInfo info){
        AI.Player nearestPlayer = team.GetNearestTo(info.Actor.Ball.transform.position);
        if (nearestPlayer!=null)
        {
           nearestPlayer.SetForceFollowBehavior(); 
        }
    }

	/// <summary>
	/// One-shot handler: it unsubscribes itself before acting, so only the first event matching the
	/// mask triggers the lead actor's collision response.
	/// </summary>
	private void EventSubscribe()
	{
		SoccerPlayingField field = this;
		Subscribe(leadingActorCallback, 
		          576u,
			info =>
				{
					   AnimationEventInfo leadPlayerInfo = (AnimationEventInfo)info;
                       field.Unsubscribe(leadingActorCallback);
                       leadPlayerInfo.Actor.OnCollisionBallSimulation(leadPlayerInfo.Actor.ActionFromSimulation.action);
					}
		);
	}

	/// <summary>
	/// One-shot handler that moves the actor's intercept point to the ball's current position. It
	/// then makes that actor the leading actor and triggers a kick.
	/// </summary>
	private void SubscribeKickEvent()
	{
		Subscribe(followActorOnTargetCallback, 8256u, 
			info =>
		{
			AnimationEventInfo followingPlayerInfo = (AnimationEventInfo)info;
			Unsubscribe(followActorOnTargetCallback);
			followingPlayerInfo.Actor.ActionFromSimulation.interceptPoint = followingPlayerInfo.Actor.Ball.transform.position;
			followingPlayerInfo.Actor.SetLeadingActor(followingPlayerInfo.Actor.ActionFromSimulation, true);
			followingPlayerInfo.Actor.OnCollisionBallSimulation(ActionType.Kick);
		}
		);
	}

	/// <summary>
	/// SetSimulationResult reads fields that only Simulation fills, so StartAISimulation must have
	/// run first.
	/// </summary>
	public void PlaySimulation()
	{
		if (simulationCanStart)
		{
			SetSimulationResult(team1, team2);
            team1.Play();
            team2.Play();
			EventSubscribe();
		}
	}

	void OnDestroy()
	{
		predictBallTrajectory = null;
		ballForceSystem = null;

		team1.Dispose();
		team2.Dispose();
		animationEventSupervisor = null;
	}

	/// <summary>
	/// Creates a fresh GameObject for the team. A side with a human player gets
	/// SoccerTeamWithHumanPlayer, the other the plain SoccerTeam. The result is assigned through
	/// ref into the caller's field.
	/// </summary>
	private void InitializeTeamGameObject(ref AI.SoccerTeam ioTeam, TeamInfo iInfo)
	{
		var gameobj = new GameObject();
		gameobj.name = iInfo.name;

		if (iInfo.humanPlayer == null)
		{
			ioTeam = gameobj.AddComponent<AI.SoccerTeam>();
		} else
		{
			ioTeam = gameobj.AddComponent<AI.SoccerTeamWithHumanPlayer>();
		}
		
		ioTeam.EntityName = iInfo.name;
	}

	private void InitializeTeam()
	{
		// Each team receives the other as its opponent, so both must already exist before either
		// Init call.
		team1.Init(AI.SoccerTeamConf.Conf, entityTeam1, ballForceSystem, team2, animationEventSupervisor.OnEvent);
		team2.Init(AI.SoccerTeamConf.Conf, entityTeam2, ballForceSystem, team1, animationEventSupervisor.OnEvent);
	}

	public void PauseAnimation(bool iOnOff)
	{
		if (team1 != null)
		{
			team1.PauseAnimation(iOnOff);
		}
		if (team2 != null)
		{
			team2.PauseAnimation(iOnOff);
		}
	}

	public void ResetPose()
	{
		team1.ResetPosePlayer();
		team2.ResetPosePlayer();
	}

	public void SetSkinnigOff()
	{
		team1.SetSkinnigOff();
		team2.SetSkinnigOff();
	}

	/// <summary>
	/// Uses realtimeSinceStartup, so the wait is unaffected by time scale. For example, with iTime
	/// 2, the first Update at least 2 real seconds later stops both teams and calls iOnFinish.
	/// </summary>
	public void SimulateActionInitialSituation(Action iOnFinish, float iTime)
	{
		duration = iTime;
		enabled = true;
		onFinish = iOnFinish;
		team1.SimulateActionInitialSituation(iTime);
		team2.SimulateActionInitialSituation(iTime);
		timeSinceStart = Time.realtimeSinceStartup;
	}

	public void SimulateActionBeforeKick(ShootParam param)
	{
		team1.SimulateActionBeforeKick(param);
		team2.SimulateActionBeforeKick(param);
	}

	public void EnableAIColliders()
	{
		team1.EnablePlayerColliders();
		team2.EnablePlayerColliders();
	}

	public void DisableAIColliders()
	{
		team1.DisablePlayerColliders();
		team2.DisablePlayerColliders();
	}

	void Update()
	{
		float currentTime = Time.realtimeSinceStartup - timeSinceStart;
		if (currentTime >= duration)
		{
			team1.StopSimulateActionInitialSituation();
			team2.StopSimulateActionInitialSituation();
			// onFinish fires once here, because the component disables itself right after.
			onFinish();
			enabled = false;
		}
	}

	public void StopAIAnimationsTimeline()
	{
		team1.StopAIAnimationsTimeline();
		team2.StopAIAnimationsTimeline();
	}

	public void StartAIAnimationsTimeline()
	{
		team1.StartAIAnimationsTimeline();
		team2.StartAIAnimationsTimeline();
	}

	public void StopAIAnimations()
	{
		team1.StopAIAnimations();
		team2.StopAIAnimations();
	}

	public void StartAIAnimations()
	{
		team1.StartAIAnimations();
		team2.StartAIAnimations();
	}

	/// <summary>
	/// Candidate lists are tried in fixed priority: near the trajectory and beating the defender,
	/// then beating the defender, then near the trajectory, then near the goal. Each list is
	/// sorted, so its first value has the smallest key. Returns null when every list is empty.
	/// </summary>
	private SimulationResult GetBestAttacker(
		SortedDictionary<float, SimulationResult> iBestAttackerNearGoal,
		SortedDictionary<float, SimulationResult> iBestAttackerNearBallTrajectory,
		SortedDictionary<float, SimulationResult> iBestAttackerAvoidDefender,
		SortedDictionary<float, SimulationResult> iBestAttackerAvoidDefenderNearTrajectory)
	{
		SimulationResult bestAttacker = null;

		if (iBestAttackerAvoidDefenderNearTrajectory.Count > 0)
		{
			bestAttacker = iBestAttackerAvoidDefenderNearTrajectory.FirstValue();
		}
		else if (iBestAttackerAvoidDefender.Count > 0)
		{
			bestAttacker = iBestAttackerAvoidDefender.FirstValue();
		}
		else if (iBestAttackerNearBallTrajectory.Count > 0)
		{
			bestAttacker = iBestAttackerNearBallTrajectory.FirstValue();
		}
		else if (iBestAttackerNearGoal.Count > 0)
		{
			bestAttacker = iBestAttackerNearGoal.FirstValue();
		}

		return bestAttacker;
	}

	/// <summary>
	/// Files an attacker candidate into the target list if it reaches the ball before the defender
	/// or keeper. On an exact time tie, both travel times are recomputed as distance / speed +
	/// turning time. For example, a defender 6 units away at speed 6 with 0.2 turn takes 1.2, and
	/// an attacker 4 units away at speed 5 with 0.1 turn takes 0.9, so the attacker is kept.
	/// </summary>
	private void SelectBestPlayer(KeyValuePair<float, SimulationResult> elem, SortedDictionary<float, SimulationResult> bestAttackerAvoidDefender, SimulationResult defenderInterceptPoint)
	{
		if (defenderInterceptPoint.time > elem.Value.time)
		{
			bestAttackerAvoidDefender.Add(elem.Key, elem.Value);
		}
		else if (defenderInterceptPoint.time == elem.Value.time)
		{	
			Vector3 defenderDirection = (defenderInterceptPoint.interceptPoint - defenderInterceptPoint.playerRef.transform.position);
			float defenderInterceptDistance = defenderDirection.magnitude;
			float defenderTimeToIntercept = defenderInterceptDistance / defenderInterceptPoint.playerRef.Steering.Speed + defenderInterceptPoint.playerRef.GetTurningTime(defenderDirection.normalized);

			Vector3 attackerGoalDirection = (elem.Value.interceptPoint - elem.Value.playerRef.transform.position);
			float attackerInterceptDistance = attackerGoalDirection.magnitude;
			float attackerTimeToIntercept = attackerInterceptDistance / elem.Value.playerRef.Steering.Speed + elem.Value.playerRef.GetTurningTime(attackerGoalDirection.normalized);

			if (attackerTimeToIntercept < defenderTimeToIntercept)
			{
				bestAttackerAvoidDefender.Add(elem.Key, elem.Value);
			}
			else
			{	
				// A losing attacker is marked Miss and sent toward the defender's point. This
				// edits the same object held in the source list, which is why later code rejects
				// Miss results.
				EditInterceptPoint(elem.Value, defenderInterceptPoint.interceptPoint, Vector3.zero, ActionType.Miss);
			}
		}
		else
		{
			EditInterceptPoint(elem.Value, defenderInterceptPoint.interceptPoint, Vector3.zero, ActionType.Miss);
		}
	}	

	private void BestAttackerAvoidDefender(
		SortedDictionary<float, SimulationResult> iBestAttackerNearGoal, 
		SortedDictionary<float, SimulationResult> iBestAttackerAvoidDefender,
		SortedDictionary<float, SimulationResult> iBestAttackerNearBallTrajectory,
		SortedDictionary<float, SimulationResult> iBestAttackerAvoidDefenderNearTrajectory, 
		SimulationResult defenderInterceptPoint)
	{

		// Near-trajectory candidates feed the highest-priority list, and near-goal candidates feed
		// the plain avoid-defender list.
		foreach (KeyValuePair<float, SimulationResult> elem in iBestAttackerNearBallTrajectory)
		{
			SelectBestPlayer(elem, iBestAttackerAvoidDefenderNearTrajectory, defenderInterceptPoint);
		}

		foreach (KeyValuePair<float, SimulationResult> elem in iBestAttackerNearGoal)
		{	
			SelectBestPlayer(elem, iBestAttackerAvoidDefender, defenderInterceptPoint);
		}
	}

	/// <summary>
	/// Sends the player toward point but stops backFactor short. For example, a player at (0,0,10)
	/// with point (0,0,0) gets intercept (0,0,3.5) and faces (0,0,-1). A player already within 3.5
	/// stays where it is. A null playerRef leaves the result unchanged.
	/// </summary>
	private void EditInterceptPoint(SimulationResult ioResult, Vector3 point, Vector3 goalPos, ActionType iType)
	{
		if (ioResult.playerRef != null)
		{
			ioResult.action = iType;
			Vector3 direction = ioResult.playerRef.transform.position - point;
			if (direction.magnitude < backFactor)
			{
				ioResult.interceptPoint = ioResult.playerRef.transform.position;
			}
			else
			{
				ioResult.interceptPoint = point + direction.normalized * backFactor;
			}
			ioResult.actionDirection = (-direction.normalized);
		}
	}

	private void Simulation(AI.SoccerTeam attackTeam, AI.SoccerTeam defenseTeam, int iSchemaType)
	{
		bestAttackerNearGoal.Clear();
		bestAttackerAvoidDefender.Clear();
		bestAttackerNearBallTrajectory.Clear();
        bestAttackerAvoidDefenderNearTrajectory.Clear();
		attackBestResult.playerRef = null;
		defenseBestResult.playerRef = null;
		goalkeeperBestResult.playerRef = null;
		worstAttaker.playerRef = null;
		worstDefender.playerRef = null;
		bestDefender = null;
		bestOfBestAttaker = null;
		goalKeeperInterceptPoints = null;
		thereIsBestDefender = false;
		thereIsBestAttacker = false;
		isBallTrajectoryInGoal = false;
		ballTrajectoryAtTime.Clear();
		team1.schemaType = iSchemaType;
		team2.schemaType = iSchemaType;

		Vector3 shootPos;
		Vector3 shootVelocity;
		int predictionIndex = 1;
		int predictionResultAmount;
		BallPrediction.PredictionResultType predictionResultType;
		var predictions = predictBallTrajectory.GetPredictionPlayerShoot(out predictionResultAmount, out predictionResultType);

		Vector3[] predictionPositions = predictions.Select(p => p.position).ToArray();
		Vector3[] predictionVelocity = predictions.Select(p => p.velocity).ToArray();

		// Index 0 is the shot origin, so the loop starts sampling at index 1.
		shootPos = predictionPositions[0];
		shootVelocity = predictionVelocity[0];
		time = predictions[0].time;

		#region CÁLCULO DE SIMULACIÓN
		ballTrajectoryAtTime.Add(shootPos);
		lastTrajectoryPointInGameArea = shootPos;

		float deltaTimeAux = 0;
		isLastShootNearGoalMouth = false;

		bool keeperHavePlayerNear = true;

		// The loop only exits inside this block. Past the last prediction it keeps reusing that
		// sample and adds BallPrediction.deltaTime to the time on each step. It stops once the
		// ball leaves the area, the prediction frame ends, the ball has stopped with no field
		// player active and a keeper out of his area, or a result has ended the search.
		while (true)
		{
			if (predictionIndex >= predictionResultAmount)
			{
				predictionIndex = predictionResultAmount - 1;
				deltaTimeAux += BallPrediction.deltaTime;
				bool ballOutOfArea = predictionResultType == BallPrediction.PredictionResultType.OUT_OF_AREA;
				bool stoped = predictionResultType == BallPrediction.PredictionResultType.VELOCITY_ZERO;
				bool reachedEndPrediction = predictionResultType == BallPrediction.PredictionResultType.END_OF_FRAME;
				bool fieldPlayerIsClosedToBall = team1.HaveFieldPlayerActive || team2.HaveFieldPlayerActive;
				bool goalKeeperOutStopped = (team1.HaveKeeperActive && !team1.Goalkeeper.BallInGoalArea() || team2.HaveKeeperActive && !team2.Goalkeeper.BallInGoalArea());

				if (ballOutOfArea || reachedEndPrediction || (stoped && !fieldPlayerIsClosedToBall && goalKeeperOutStopped) || !keeperHavePlayerNear)
				{
					break;
				}
			}

			shootPos = predictionPositions[predictionIndex];
			shootVelocity = predictionVelocity[predictionIndex];
			time = predictions[predictionIndex].time + deltaTimeAux;

			isLastShootNearGoalMouth = isLastShootNearGoalMouth || defenseTeam.StadiumInfo.IsNearGoalMouth(shootPos, displaceFromGoalMouth, displaceFromGoalMouthHeight);
			// Tracks the current sample until the first near-goal-mouth sample. After that it
			// keeps the sample just before it.
			lastShootNearGoalMouthPoint = !isLastShootNearGoalMouth ? shootPos : lastShootNearGoalMouthPoint;
			
			// Catch candidates need the slightly stricter 0.99 containment test. The fallback
			// point uses factor 1.
			bool fieldPlayerCanCatch = stadiumEdge.GameAreaContains(shootPos, 0.99f);
			lastTrajectoryPointInGameArea = stadiumEdge.GameAreaContains(shootPos, 1f) ? shootPos : lastTrajectoryPointInGameArea;
			isBallTrajectoryInGoal = isBallTrajectoryInGoal || defenseTeam.StadiumBorder.GoalsContains(shootPos, defenseTeam.Goalkeeper.goalRayThreshold);

			ballTrajectoryAtTime.Add(shootPos);
			
			if (keeperHavePlayerNear)
			{
				attackTeam.CheckClosestToBall(ref time, ref shootPos, ref shootVelocity, ref attackBestResult);
				defenseTeam.CheckClosestToBall(ref time, ref shootPos, ref shootVelocity, ref defenseBestResult);

				defenseTeam.GoalkeeperPredict(ref time, ref shootPos, ref shootVelocity, ref goalkeeperBestResult);

				// The first keeper result that is neither Ignore nor RepelKeeper, inside the catch
				// area, is cloned and ends the search.
				if (keeperHavePlayerNear && goalkeeperBestResult.playerRef != null && fieldPlayerCanCatch && goalkeeperBestResult.action != ActionType.Ignore && goalkeeperBestResult.action != ActionType.RepelKeeper && goalKeeperInterceptPoints == null)
				{
					goalKeeperInterceptPoints = goalkeeperBestResult.Clone() as SimulationResult;
					keeperHavePlayerNear = false;
				}

				if (keeperHavePlayerNear
				    && attackBestResult.playerRef != null)
				{
					// Cloned because attackBestResult is overwritten on the next sample.
					SimulationResult res = attackBestResult.Clone() as SimulationResult;
					
					float distanceForGoal = (res.interceptPoint - defenseTeam.StadiumInfo.goalCenter.position).sqrMagnitude;

					// The height is flattened to the player's height, so the distance is
					// horizontal. The ball also has to be no higher than the player's jump stat.
					Vector3 pointToGoal = res.interceptPoint;
					pointToGoal.y = res.playerRef.transform.position.y;
					float pointToGoalSqrDistance = (pointToGoal - res.playerRef.transform.position).sqrMagnitude;
					
					if (fieldPlayerCanCatch)
					{
						bool speedLow = shootVelocity.magnitude < minVelocityForCatch;
						bool closeToBallInPointToGo = pointToGoalSqrDistance <= nearDistanceCatch && res.interceptPoint.y <= res.playerRef.Stat.Jump;

                        if (closeToBallInPointToGo)
						{
                            bestAttackerNearBallTrajectory.Add(time, res);
						}

						if (speedLow)
						{
							if (bestAttackerNearGoal.Count == 0)
							{
								bestAttackerNearGoal.Add(distanceForGoal, res);
							}
							else
							{
								keeperHavePlayerNear = false;
							}
						}

						if (!bestAttackerNearGoal.ContainsKey(distanceForGoal))
						{
							bestAttackerNearGoal.Add(distanceForGoal, res);
						}
					}
				}
				
				// The first defender able to reach the ball in the area ends the search. It is
				// checked after the attacker, so attacker candidates from the same sample are
				// kept.
				if (keeperHavePlayerNear && defenseBestResult.playerRef != null && fieldPlayerCanCatch)
				{
					bestDefender = defenseBestResult.Clone() as SimulationResult;
					
					keeperHavePlayerNear = false;
				}
			}
				
			predictionIndex++;
			
					
		}
		#endregion
        
		// Four cases: keeper only, defender only, both, or neither. If an attacker beats whichever
		// interceptor reaches the ball first, that interceptor is redirected short of the
		// attacker's point. When lists are non-empty, GetBestAttacker returns from them first, so
		// bestOfBestAttaker is not null there.
		goalkeeperRes = goalKeeperInterceptPoints;
		
		if (goalkeeperRes != null && bestDefender == null)
		{
			BestAttackerAvoidDefender(bestAttackerNearGoal, bestAttackerAvoidDefender, bestAttackerNearBallTrajectory, bestAttackerAvoidDefenderNearTrajectory, goalkeeperRes);
			bestOfBestAttaker = GetBestAttacker(bestAttackerNearGoal , bestAttackerNearBallTrajectory, bestAttackerAvoidDefender, bestAttackerAvoidDefenderNearTrajectory);
            
			if (bestAttackerAvoidDefender.Count > 0 || bestAttackerAvoidDefenderNearTrajectory.Count > 0)
			{
				EditInterceptPoint(goalkeeperRes, bestOfBestAttaker.interceptPoint, bestOfBestAttaker.interceptPoint, ActionType.RepelKeeper);
			}
		}
		else if (goalkeeperRes == null && bestDefender != null)
		{
		    BestAttackerAvoidDefender(bestAttackerNearGoal, bestAttackerAvoidDefender, bestAttackerNearBallTrajectory, bestAttackerAvoidDefenderNearTrajectory, bestDefender);
		    bestOfBestAttaker = GetBestAttacker(bestAttackerNearGoal, bestAttackerNearBallTrajectory, bestAttackerAvoidDefender, bestAttackerAvoidDefenderNearTrajectory);
            
			if (bestAttackerAvoidDefender.Count > 0 || bestAttackerAvoidDefenderNearTrajectory.Count > 0)
			{
				EditInterceptPoint(bestDefender, bestOfBestAttaker.interceptPoint, defenseTeam.StadiumInfo.goalCenter.position, ActionType.Miss);
			}
		}
		else if (goalkeeperRes != null && bestDefender != null)
		{
    		BestAttackerAvoidDefender(bestAttackerNearGoal, bestAttackerAvoidDefender, bestAttackerNearBallTrajectory, bestAttackerAvoidDefenderNearTrajectory, goalkeeperRes.time < bestDefender.time ? goalkeeperRes :  bestDefender);
			// When the keeper arrives before the defender, the defender is set to Ignore.
			bestDefender.action = goalkeeperRes.time < bestDefender.time ? ActionType.Ignore : bestDefender.action;
            bestOfBestAttaker = GetBestAttacker(bestAttackerNearGoal, bestAttackerNearBallTrajectory, bestAttackerAvoidDefender, bestAttackerAvoidDefenderNearTrajectory);
            
			if (bestAttackerAvoidDefender.Count > 0 || bestAttackerAvoidDefenderNearTrajectory.Count > 0)
			{
				EditInterceptPoint(goalkeeperRes, bestOfBestAttaker.interceptPoint, bestOfBestAttaker.interceptPoint, ActionType.RepelKeeper);
				EditInterceptPoint(bestDefender, bestOfBestAttaker.interceptPoint, defenseTeam.StadiumInfo.goalCenter.position, ActionType.Miss);
			}
		}
        else
        {
            bestOfBestAttaker = GetBestAttacker(bestAttackerNearGoal, bestAttackerNearBallTrajectory, bestAttackerAvoidDefender, bestAttackerAvoidDefenderNearTrajectory);
        }
        
		#region Calcular Worst Result
		// Picks the point the fallback players move to, in this order: a non-Miss, non-Dodge best
		// attacker; then the keeper; then a non-Miss, non-Dodge defender; otherwise the last
		// in-area point at the final loop time. The two players found here are excluded from the
		// nearest-player search.
		Vector3 interestPoint = ballTrajectoryAtTime.First();
		Vector3 pointToGo = lastTrajectoryPointInGameArea;
		float iTime = time;
		AI.Player bestDefenderPlayer = null;
		AI.Player bestAttackerPlayer = null;

		if (bestOfBestAttaker != null &&
			bestOfBestAttaker.action != ActionType.Miss &&
			bestOfBestAttaker.action != ActionType.Dodge)
		{
			pointToGo = bestOfBestAttaker.interceptPoint;
			iTime = bestOfBestAttaker.time;
			bestDefenderPlayer = bestOfBestAttaker.playerRef;
			bestAttackerPlayer = bestDefender != null ? bestDefender.playerRef : null;
		}
		else if (goalkeeperRes != null)
		{
			pointToGo = goalkeeperRes.interceptPoint;
			iTime = goalkeeperRes.time;
			bestDefenderPlayer = bestOfBestAttaker != null ? bestOfBestAttaker.playerRef : null;
			bestAttackerPlayer = bestDefender != null ? bestDefender.playerRef : null;
		}
		else if (bestDefender != null &&
			bestDefender.action != ActionType.Miss &&
			bestDefender.action != ActionType.Dodge)
		{
			pointToGo = bestDefender.interceptPoint;
			iTime = bestDefender.time;
			bestDefenderPlayer = bestDefender.playerRef;
			bestAttackerPlayer = bestOfBestAttaker != null ? bestOfBestAttaker.playerRef : null;
		}

		interestPoint = pointToGo;

		// The fallback player on each side is its nearest other player to the chosen point, marked
		// Miss and stopping backFactor short.
		SetWorstResult(ref worstAttaker, attackTeam, interestPoint, pointToGo, pointToGo, iTime, bestDefenderPlayer, bestAttackerPlayer);
		SetWorstResult(ref worstDefender, defenseTeam, interestPoint, pointToGo, defenseTeam.StadiumInfo.goalCenter.position, iTime, bestDefenderPlayer, bestAttackerPlayer);
		#endregion

		thereIsBestAttacker = bestOfBestAttaker != null;
		thereIsBestDefender = bestDefender != null;
        isLastShootNearGoalMouth = isLastShootNearGoalMouth && !thereIsBestAttacker;
		// Called after all results are chosen, on the defending team only.
		defenseTeam.SetBarrierAction();
	}


	/// <summary>
	/// EditInterceptPoint leaves the result unchanged if GetNearestTo gives no player, and
	/// SetSimulationResult then skips it.
	/// </summary>
	private void SetWorstResult(ref SimulationResult iSimRes, AI.SoccerTeam iTeam, Vector3 interestPoint, Vector3 pointToGo, Vector3 goalPos, float iTime, params AI.Player[] iActor)
	{
		iSimRes.playerRef = iTeam.GetNearestTo(interestPoint, iActor);
		iSimRes.time = iTime;
		EditInterceptPoint(iSimRes, pointToGo, goalPos, ActionType.Miss);
	}

	/// <summary>
	/// Clears and refills the shared output. Attackers are added best first, then the fallback.
	/// Defenders get the keeper result or a synthesized repel (only when no attacker was chosen),
	/// then the best defender, then the fallback.
	/// </summary>
	private void SetSimulationResult(AI.SoccerTeam attackTeam, AI.SoccerTeam defenseTeam)
	{
		resultSimulation.Attacker.Clear();
		resultSimulation.Defender.Clear();

		thereIsBestAttacker = bestOfBestAttaker != null;
		
		if (thereIsBestAttacker)
		{
			attackTeam.SetClosestToBall(bestOfBestAttaker);
			resultSimulation.Attacker.Add(bestOfBestAttaker);
		}
		
		if (worstAttaker.playerRef != null)
		{
			attackTeam.SetClosestToBall(worstAttaker);
			resultSimulation.Attacker.Add(worstAttaker);
		}
		
		if (!thereIsBestAttacker)
		{
			if (goalkeeperRes != null && !thereIsBestAttacker)
			{
				defenseTeam.SetGoalkeeperBehavior(goalkeeperRes);
				resultSimulation.Defender.Add(goalkeeperRes);
			}
			else if (isBallTrajectoryInGoal)
			{
				// A synthesized repel is used when no keeper intercept was found but the path
				// enters the goal. Beyond 8 units the chance of displacement is 0, otherwise 40%.
				// Mathf.Sign gives ±1, so, for example, CatchPointDisplace 0.5 and
				// BALL_POSITION_FOR_REPEL.z 2 shift the point by ±1 along forward.
				float distancePlayerBall = Vector3.Distance(defenseTeam.Goalkeeper.transform.position, ballTrajectoryAtTime[0]);
				
				float dir = Mathf.Sign(UnityEngine.Random.Range(-1f, 1f));
				float displace = dir * defenseTeam.Goalkeeper.Skills.CatchPointDisplace;
				float displacementProb = distancePlayerBall > 8f ? 0f : 0.4f;
				float displacementRand = UnityEngine.Random.value;
				float displacementAmount = displacementRand < displacementProb ? displace * defenseTeam.Goalkeeper.BALL_POSITION_FOR_REPEL.z : 0f;
				Vector3 pointToGo = defenseTeam.Goalkeeper.BALL_POSITION_FOR_REPEL + Vector3.forward * displacementAmount;

				SimulationResult sRes = new SimulationResult()
				{
					action = ActionType.RepelKeeper,
					interceptPoint = pointToGo,
					time = team2.Goalkeeper.BALL_TME_FOR_REPEL,
					playerRef = team2.Goalkeeper
				};

				defenseTeam.SetGoalkeeperBehavior(sRes);
				resultSimulation.Defender.Add(sRes);
			}
		}
		
		if (thereIsBestDefender)
		{
			defenseTeam.SetClosestToBall(bestDefender);
			resultSimulation.Defender.Add(bestDefender);
		}
		if (worstDefender.playerRef != null)
		{
			defenseTeam.SetClosestToBall(worstDefender);
			resultSimulation.Defender.Add(worstDefender);
		}
	}

	public bool IsLastShootNearGoalMouth { get { return isLastShootNearGoalMouth; } }
	public Vector3 LastShootNearGoalMouthPoint { get { return lastShootNearGoalMouthPoint; } }

	/// <summary>
	/// Returns the same instance each time, and the next SetSimulationResult clears and refills it.
	/// </summary>
	public SimulationResultOut GetSimulationResult()
	{
		return resultSimulation;
	}
}
