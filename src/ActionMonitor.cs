/*
 * Collects statistics for each gameplay action. StartMonitoring subscribes to football game events
 * and takes an ActionData snapshot; while enabled, Update refreshes the ball position and ticks
 * each stats monitor. Each received event goes through the monitors in list order so they fill the
 * current EventStats. Events other than Kick then archive that record, link it to the previous
 * archived one, raise OnEvent and start a new record. The monitor set depends on whether a
 * training, a tutorial or a match is scheduled, and their order matters because later monitors
 * read fields that earlier ones write.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// ActionMonitor - monitors the required actions (goal, pass, etc.) and report when these actions are produced
public class ActionMonitor : MonoBehaviour
{
	// Recording of partial actions
	EventStats currentRecordingStats;
	/// <summary>
	/// Ball and ground snapshot for the current session; it is null until the first
	/// StartMonitoring, and Update reads it, so the component has to stay disabled until then.
	/// </summary>
	ActionData currentActionData;
	/// <summary>
	/// Bit mask of the game events subscribed to, built in StartMonitoring.
	/// </summary>
	int trappedEvents;
	/// <summary>
	/// Bit mask of events that the monitors still see but that are not archived or raised; it is
	/// set to Kick only.
	/// </summary>
	int skipArchiveEvents;

	/// <summary>
	/// Raised with each EventStats right after it is added to the archive.
	/// </summary>
	public event Action<EventStats> OnEvent = null;
	private List<BaseActionStatsMonitor> statsMonitors = new List<BaseActionStatsMonitor>();

	// Arhive
	private List<EventStats> recordedStats = new List<EventStats>();
	/// <summary>
	/// Stats added from outside through RegisterManualEventStats; they are kept apart from the
	/// archive and never reach the monitors.
	/// </summary>
	private List<EventStats> manualStats = new List<EventStats>();

	#region MONO_BEHAVIOUR
	/// <summary>
	/// Monitors are added in a fixed order: distance first, then event typing, then records.
	/// RecordsStatsMonitor reads the ShootDistance, PlayerType and TriggerEvent that the two before
	/// it write. In tutorials only the distance monitor runs, so no monitor sets PlayerType or
	/// TriggerEvent.
	/// </summary>
	void Start()
	{
		if(ScheduledEnhancedTraining.Instance.IsScheduled || ScheduledChallengeTraining.Instance.IsScheduled)
		{
			statsMonitors.Add(new BallDistanceStatsMonitor());
			statsMonitors.Add(new GameEventStatsMonitor());
		}
		else if (ScheduledTutorial.Instance.IsTutorialScheduled)
		{
			// Simulate LongShootScore blocks to create tutorial messages.
			statsMonitors.Add(new BallDistanceStatsMonitor());
		}
		else
		{
			statsMonitors.Add(new BallDistanceStatsMonitor());
			statsMonitors.Add(new GameEventStatsMonitor());
			statsMonitors.Add(new RecordsStatsMonitor());
		}
		
		// activated by StartMonitoring
    	enabled = false;
	}

	/// <summary>
	/// Runs only between StartMonitoring and StopMonitoring, and refreshes the ball position before
	/// the monitors read it.
	/// </summary>
	void Update()
	{
		currentActionData.Update();
		AllMonitorsOnUpdate();
	}
	
	void OnDestroy()
	{
		currentRecordingStats = null;
		currentActionData = null;
		
		statsMonitors.Clear();
		recordedStats.Clear();
		
		OnEvent = null;
	}
	#endregion
	
	/// <summary>
	/// Does nothing while already monitoring. The new ActionData takes the last archived record as
	/// its previous event. Because stopping does not clear the archive, assist detection carries
	/// across a stop and restart until Reset.
	/// </summary>
	public void StartMonitoring(int schemaType)
	{
		if (!enabled)
		{
			// setup gameplay events system
			trappedEvents = GameEventsUtils.GetFlagsExceptEvents();
		
			skipArchiveEvents = (int)GameEvent.Kick;
			
			GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents).
				Subscribe(GetInstanceID(), trappedEvents, OnGameEvent);

			currentActionData = new ActionData(schemaType, recordedStats.Count > 0 ? recordedStats[recordedStats.Count-1]: null);
			currentActionData.Update();

			// current stats
			currentRecordingStats = new EventStats();

			// Monitors get OnStart before enabled is set, so their start state, such as the ball
			// start position, is captured before the first Update.
			AllMonitorsOnStart();
			enabled = true;
		}
	}
	
	/// <summary>
	/// Disables first so no further Update reaches the monitors, then lets them finish and
	/// unsubscribes. The unfinished current EventStats is neither archived nor raised.
	/// </summary>
	public void StopMonitoring()
	{
		if (enabled)
		{
			enabled = false;
			AllMonitorsOnStop();
					
			// reset gameplay events system
			GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents).
				Unsubscribe(GetInstanceID());
		}
	}
	
	// Prepares monitor to the next match.
	public void Reset()
	{
		// Clears both archives, so the next StartMonitoring begins with no previous event.
		recordedStats.Clear();
		manualStats.Clear();
	}
	
	// Helper function, that register actions managed manually (for example AR selection)
	public void RegisterManualEventStats(EventStats eventStats)
	{
		manualStats.Add(eventStats);
	}
	
	/// <summary>
	/// Reads currentActionData, so it needs StartMonitoring to have run at least once.
	/// </summary>
	public int CurrentActionType
	{
		get
		{
			return currentActionData.ActionType;
		}
	}
	
	#region MONITOR_METHODS
	/// <summary>
	/// Monitors always see the event first. For a Kick the masked test is non-zero, so the same
	/// EventStats keeps collecting and also reaches the monitors at the next event. Any other event
	/// archives it, raises it and replaces it with a fresh record.
	/// </summary>
	void OnGameEvent(GameEvent gameEvent, object eventParam)
	{
		AllMonitorsOnEvent(gameEvent, eventParam);
		
		if ((skipArchiveEvents & (int)gameEvent) == 0)
		{
			ArchiveRecordedStats(currentRecordingStats);
			RaiseSuccessfulEvent(currentRecordingStats);

			currentRecordingStats = new EventStats();
		}
		// else the current stats won't be enqueued into archive
	}
	
	/// <summary>
	/// PreviousEvent is read before the add, so it is the TriggerEvent of the record archived just
	/// before; with an empty archive it is Unknown.
	/// </summary>
	private void ArchiveRecordedStats(EventStats eventStats)
	{
		// All gameplay events can be simbolized as an arrow 
		// from one event (a base event) to another (a triggered event).
		// Because of that current base event should be taken from the end of chronological order.
		eventStats.PreviousEvent = recordedStats.Count > 0 ? recordedStats[recordedStats.Count-1].TriggerEvent : GameEvent.Unknown;
		eventStats.ActionType = currentActionData.ActionType;

		recordedStats.Add(eventStats);

		// Point updated reference to the last stats in chronological order.
		currentActionData.PreviousEventStats = recordedStats[recordedStats.Count-1];
	}
	
	void RaiseSuccessfulEvent(EventStats eventStats)
	{
		if (OnEvent != null)
			OnEvent(eventStats);
	}
	
	private void AllMonitorsOnStart()
	{
		for (int i = 0; i < statsMonitors.Count; ++i)
		{
			// Passed by ref, so a monitor could replace the recording object itself.
			statsMonitors[i].OnStart(currentActionData, ref currentRecordingStats);
		}
	}
	
	private void AllMonitorsOnUpdate()
	{
		for (int i = 0; i < statsMonitors.Count; ++i)
		{
			statsMonitors[i].OnUpdate(currentActionData, ref currentRecordingStats);
		}
	}
	
	private void AllMonitorsOnEvent(GameEvent gameEvent, object eventParam)
	{
		for (int i = 0; i < statsMonitors.Count; ++i)
		{
			// The live archive list is passed, not a copy, and it does not yet hold the current
			// event's record.
			statsMonitors[i].OnEvent(currentActionData, ref currentRecordingStats, gameEvent, eventParam, recordedStats);
		}
	}
	
	private void AllMonitorsOnStop()
	{
		for (int i = 0; i < statsMonitors.Count; ++i)
		{
			statsMonitors[i].OnStop(currentActionData, ref currentRecordingStats);
		}
	}
	
	#endregion
	
	#region USER_ACCESS
	
	/// <summary>
	/// A new array of the same EventStats objects, so changes to them show in the archive.
	/// </summary>
	public EventStats[] GetRecordedStats()
	{
		return recordedStats.ToArray();
	}
	
	public int RecordedStatsCount
	{
		get { return recordedStats.Count; }
	}
	
	public EventStats[] GetManualStats()
	{
		return manualStats.ToArray();
	}
	
	public int ManualStatsCount
	{
		get { return manualStats.Count; }
	}
	
	#endregion

	#region SUPPORT_CLASSES
	// Saves records on the shoot
	public class EventStats
	{
		public int PlayerId;
		public int PlayerType;
		public int ActionType;
		
		public GameEvent PreviousEvent;
		public GameEvent TriggerEvent;
		/// <summary>
		/// Distance from the monitoring start position to the ball at the event, with the end point
		/// dropped to ground height. For an Assist it is replaced by the previous record's
		/// distance.
		/// </summary>
		public float ShootDistance;

		public bool careerRecord;
		public bool seasonRecord;
		public bool matchRecord;
		
		/// <summary>
		/// True if any of the three record flags is set.
		/// </summary>
		public bool record
		{
			get
			{
				return careerRecord || seasonRecord || matchRecord;
			}
		}
		
		public EventStats()
		{
		}
	}
	
	// Informs about the current game data.
	public class ActionData
	{
		public readonly int ActionType;
		
		/// <summary>
		/// Last archived record, or null if nothing is archived yet.
		/// </summary>
		public EventStats PreviousEventStats;
		
		private Transform ballTransform;
		public Vector3 BallPosition;
		
		public Vector3 StadiumGround;
		
		public ActionData(int actionType, EventStats previousStats)
		{
			this.ActionType = actionType;
			PreviousEventStats = previousStats;
			
			// Only the ball's transform is kept after the object is released, and Update re-reads
			// its position from it.
			GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
			
			ballTransform = ball.transform;
			
			MatchResourcesManager.Instance.ReleaseObject(ball);
			
			GameObject stadium = MatchResourcesManager.Instance.GetObjectByID("Stadium");
			
			// The ground height is read once here.
			StadiumGround = stadium.GetComponent<Stadium>().ground.position;
			
			MatchResourcesManager.Instance.ReleaseObject(stadium);	// instance will be removed when component not used for batch

			Update();
		}
	
		public void Update()
		{
			BallPosition = ballTransform.position;
		}
	
		~ActionData()
		{
			ballTransform = null;
		}
	}
	
	// Controls game event production
	public abstract class BaseActionStatsMonitor
	{
		protected BaseActionStatsMonitor()
		{
		}
		
		// Executed first after the monitoring starts
		public abstract void OnStart(ActionData actionData, ref EventStats eventStats);
		// Executed at the each frame update
		public abstract void OnUpdate(ActionData actionData, ref EventStats eventStats);
		// Executed at the reception of the each game event
		public abstract void OnEvent(ActionData actionData, ref EventStats eventStats, GameEvent gameEvent, object eventParam,
			List<EventStats> recordedStats);
		// Executed at the end - after the monitoring stop
		public abstract void OnStop(ActionData actionData, ref EventStats eventStats);
	}
	
	// Monitors the shoot distance
	public sealed class BallDistanceStatsMonitor : BaseActionStatsMonitor
	{
		/// <summary>
		/// Captured at OnStart, so every event in a session measures from this one point, not from
		/// the previous event. Example: start (0,1,0), ball (3,5,4), ground y 0 → end (3,0,4),
		/// distance √(9+1+16) ≈ 5.1.
		/// </summary>
		private Vector3 startPosition;
		
		public BallDistanceStatsMonitor()
		{
		}

		public override void OnStart(ActionData actionData, ref EventStats eventStats)
		{
			startPosition = actionData.BallPosition;
		}

		public override void OnUpdate(ActionData actionData, ref EventStats eventStats)
		{
		}

		public override void OnEvent(ActionData actionData, ref EventStats eventStats, GameEvent gameEvent, object eventParam,
			List<EventStats> recordedStats)
		{
			var endPosition = actionData.BallPosition;
			endPosition.y = actionData.StadiumGround.y;
			
			eventStats.ShootDistance = (startPosition - endPosition).magnitude;
		}

		public override void OnStop(ActionData actionData, ref EventStats eventStats)
		{
		}
	}
	
	// GameEvent formatting: Detects assist and saves player reference as the event activator.
	// Warning: detects only the right side assist.
	public sealed class GameEventStatsMonitor : BaseActionStatsMonitor
	{
		/// <summary>
		/// Player type of the last kick that came with a parameter; events without a parameter are
		/// credited to it.
		/// </summary>
		private int lastKickPlayerType;
		private int lastEvntPlayerType;
		
		public GameEventStatsMonitor()
		{
		}

		// Not implemented.
		public override void OnStart(ActionData actionData, ref EventStats eventStats)
		{
		}

		// Not implemented.
		public override void OnUpdate(ActionData actionData, ref EventStats eventStats)
		{
		}

		// Collect data about activating event.
		// Detect assist from Receive event and update trigger event with Assist value.
		public override void OnEvent(ActionData actionData, ref EventStats eventStats, GameEvent gameEvent, object eventParam,
			List<EventStats> recordedStats)
		{
			GameEvent customEvent = gameEvent;
			
			BaseFootballGameEventsParam param = eventParam != null ? (BaseFootballGameEventsParam)eventParam : null;
			
			if (param != null)
			{
				// A Kick with a parameter only stores the kicker and returns, leaving eventStats
				// for the next event to fill.
				if (gameEvent == GameEvent.Kick)
				{
					lastKickPlayerType = param.playerType;
					return;
				}
				else 
				{
					lastEvntPlayerType = param.playerType;
				}
			}
			else 
			{
				lastEvntPlayerType = lastKickPlayerType;
			}
			
			// A receive after a human kick is credited as human, and the stored kick type is
			// reset, so a later receive is not credited from the same kick.
			if (gameEvent == GameEvent.Receive || gameEvent == GameEvent.ReceiveStop)
			{
				if(lastKickPlayerType == BaseFootballGameEventsParam.TYPE_HUMAN)
				{
					lastEvntPlayerType 	= BaseFootballGameEventsParam.TYPE_HUMAN;
					
					lastKickPlayerType	= BaseFootballGameEventsParam.TYPE_DEFAULT;
				}
			}
			
			if (actionData.PreviousEventStats != null)
			{
				int playerType = lastEvntPlayerType;

				// A Goal becomes an Assist when DetectAssist finds that the archive ends in a
				// Receive, ignoring Hits. It then takes the previous record's distance and the
				// receiver's player type.
				if (gameEvent == GameEvent.Goal && DetectAssist(recordedStats, ref playerType))
				{
					customEvent = GameEvent.Assist;
					
					eventStats.ShootDistance = actionData.PreviousEventStats.ShootDistance;
					
					lastEvntPlayerType = playerType;
				}
			}
			
			eventStats.PlayerType = lastEvntPlayerType;
			eventStats.TriggerEvent = customEvent;
		}

		// Not implemented.
		public override void OnStop(ActionData actionData, ref EventStats eventStats)
		{
		}
		
		// Algorithm of detection assist trigger events.
		// It uses consecutive actions to detect the final event.
		// Hit events are skipped.
		private bool DetectAssist(List<EventStats> recordedStats,ref int playerType)
		{
			bool assist = false;
			
			for (int i = 0; i < recordedStats.Count; ++i)
			{
				if (recordedStats[i].TriggerEvent == GameEvent.Hit)
				{
					continue;
				}

				if (recordedStats[i].TriggerEvent == GameEvent.Receive)
				{
					assist = true;
					
					playerType = recordedStats[i].PlayerType;
				}
				else
				{
					assist = false;
				}
			}
			
			return assist;
		}
	}

	public sealed class RecordsStatsMonitor : BaseActionStatsMonitor
	{
		private Vector3 startPosition;
		private MatchDataConverter.FootballPlayerData playerCache;
		/// <summary>
		/// False for street competitions; then careerRecord is never set.
		/// </summary>
		private bool careerRecordsEnabled;

		public RecordsStatsMonitor()
		{
		}

		/// <summary>
		/// Reads the match and local human player once per session; OnStop drops the player, so
		/// OnEvent relies on OnStart having run.
		/// </summary>
		public override void OnStart(ActionData actionData, ref EventStats eventStats)
		{
			MatchDataConverter.FootballMatchData match = GameplayComponents.Instance.GetComponentAs<MatchDataConverter.FootballMatchData>(StaticConf.GameComponentsID.MatchData);
			
			careerRecordsEnabled = !match.streetCompetition;
			
			playerCache = match.GetLocalHumanPlayer();
		}

		public override void OnUpdate(ActionData actionData, ref EventStats eventStats)
		{
		}

		public override void OnEvent(ActionData actionData, ref EventStats eventStats, GameEvent gameEvent, object eventParam,
			List<EventStats> recordedStats)
		{
			// Only human events are checked, and a season or career record also needs a match
			// record. Example: match best 20, season best 25, distance 22 → matchRecord true,
			// seasonRecord false. Receives are compared against the match's best pass distance.
			if (eventStats.PlayerType == BaseFootballGameEventsParam.TYPE_HUMAN)
			{
				if (eventStats.TriggerEvent == GameEvent.Goal)
				{
					eventStats.matchRecord = playerCache.Performance.maxGoalDistance < eventStats.ShootDistance; 
					
					eventStats.seasonRecord = playerCache.SeasonRecords.longestGoalDistance < eventStats.ShootDistance && eventStats.matchRecord;
					
					eventStats.careerRecord = playerCache.CareerRecords.longestGoalDistance < eventStats.ShootDistance && eventStats.matchRecord && careerRecordsEnabled;
				}
				else if (eventStats.TriggerEvent == GameEvent.Receive || eventStats.TriggerEvent == GameEvent.ReceiveStop)
				{
					eventStats.matchRecord = playerCache.Performance.maxPassDistance < eventStats.ShootDistance;
					
					eventStats.seasonRecord = playerCache.SeasonRecords.longestReceiveDistance < eventStats.ShootDistance && eventStats.matchRecord;
					
					eventStats.careerRecord = playerCache.CareerRecords.longestReceiveDistance < eventStats.ShootDistance && eventStats.matchRecord && careerRecordsEnabled;
				}
				else if (eventStats.TriggerEvent == GameEvent.Assist)
				{
					eventStats.matchRecord = playerCache.Performance.maxAssistDistance < eventStats.ShootDistance; 
					
					eventStats.seasonRecord = playerCache.SeasonRecords.longestAssistDistance < eventStats.ShootDistance && eventStats.matchRecord;
					
					eventStats.careerRecord = playerCache.CareerRecords.longestAssistDistance < eventStats.ShootDistance && eventStats.matchRecord && careerRecordsEnabled;
				}
			}
		}

		public override void OnStop(ActionData actionData, ref EventStats eventStats)
		{
			playerCache = null;
		}
	}
	#endregion
}
