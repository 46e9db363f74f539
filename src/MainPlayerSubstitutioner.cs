/*
 * Watches the match simulator and decides when the local main player leaves or joins the match. It
 * subs the player out for injury, a falling coach relation or no energy, expels the player on a
 * red card, and subs the player in from the bench once enough time and energy remain. Updates are
 * handled only while active, outside penalties, when the director waits for an actor. While
 * handling an event it reports busy to plugin observers and then finished. The two GameCommand
 * setters must run before any substitution. SubscribeOnPlayerEvents enables energy and medikit
 * handling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MatchSimulator;
using MatchSimulator.StaticConf;
using MatchDataConverter;
using FootballManagement;

public class MainPlayerSubstitutioner : IObserver<Simulator>, IObservable<IGameControllerPlugin>, IGameControllerPlugin 
{
	private const string MPSubstitutionerPlugin = "MainPlayerSubstitutioner";
	
	private FootballMatchData mMatchData;
	private const float REMAINING_TIME_MULT = 1.5f;
	private const float PERCENT_TIME_THRESHOLD = 0.1f;
	private const float MIN_TIME_TO_SUB_IN = 30f;
	private const float ENDURANCE_MULT = 0.01f;
	private const float ENDURANCE_ADDER = 1f;
	private const float REGULAR_TIMES_DURATION = 90f;
	/// <summary>
	/// Subs the player out once the contract's relation falls this far below its value at
	/// construction.
	/// </summary>
	private const float COACH_RELATION_THRESHOLD = -5f;
	/// <summary>
	/// Wait passed to the ice spray timer before an injury turns into a substitution.
	/// </summary>
	private const float ICE_SPRAY_WAITING_TIME = 5f;
	
	private FootballPlayerMatchPerformance mMainPlayerPerformance;
	private float remainingMinutes;
	public PlayerInMatch mainPlayerInMatch{get; private set;}
	private PlayerData mMainPlayerData;
	private MatchInPlayTeamData mTeam;
	private PlayerContract mMainPlayerContract;
	
	private GameControllerPluginStatus mPluginStatus;
	private List<IObserver<IGameControllerPlugin>> pluginObservers;
	private List<IObserver<PlayerStatusInMatch>> coachObservers;
	private float mStartingRelationWithMainPlayer;
	
	private GameCommand MainPlayerPlay;
	private GameCommand MainPlayerGoToBench;
	
	private bool mActive;
	private ActionTimeout mIceSprayTimer;
	private bool mWaitingCureInjury;
	
	//****** Constructor
	
	public MainPlayerSubstitutioner(FootballMatchData nMatch)
	{
		pluginObservers = new List<IObserver<IGameControllerPlugin>>();
		coachObservers = new List<IObserver<PlayerStatusInMatch>>();
		Player player= ManagementDataManager.GetInstance().MainPlayer;
		mMainPlayerData = player.Data;
		// Team is the side that convoked the main-type player. Its first main-type player is the
		// one tracked.
		mTeam = MatchPlayer.GetInstance().ActiveMatchInPlay.TeamWithConvocatedPlayerOfType(PlayerType.Main);
		mainPlayerInMatch = mTeam.GetPlayersByType(PlayerType.Main)[0];
		mPluginStatus = GameControllerPluginStatus.PluginFinished;
		mMainPlayerContract = player.GetContractByContractorID(mTeam.Team.Data.CompleteId);
		mMainPlayerPerformance = nMatch.GetLocalHumanPlayer().Performance;
		// Baseline for the relation threshold and for UpdateMainPlayerRelation.
		mStartingRelationWithMainPlayer = mMainPlayerContract.Data.relation;
		mIceSprayTimer = GameplayComponents.Instance.GetObjectComponent<ActionTimeout>(StaticConf.GameComponentsID.ActionTimeout);
		
		// Active from construction; SubOutMainPlayer and ExpelMainPlayer switch it off.
		Activate();
	}
	
	//********* Implementación de la interfaz de observador
	
	#region Simulator Observer Methods
	
	void IObserver<Simulator>.OnCompleted()
	{
	}
	
	void IObserver<Simulator>.OnError(Exception error)
	{
	}
	
	void IObserver<Simulator>.OnNext(Simulator nSim)
	{
		float currentMinute;
		
		if( mActive && nSim.DirectorStatus == DirectorInternalStatus.WaitingActor && nSim.MatchData.Status!=StaticConf.MatchStatus.penalties){
			
			currentMinute = ((SimulatorMatchData)nSim.MatchData).MatchTime;
			// Measured against 90 minutes, so in extra time remainingMinutes goes negative.
			remainingMinutes = REGULAR_TIMES_DURATION-currentMinute;
			if(mainPlayerInMatch.Status==PlayerStatusInMatch.Playing){
				
				SoccerResponseData responseData = (SoccerResponseData)nSim.SimulationData.ResponseData;
				
				setBusy(true);
				
				// Runs on every handled update while playing, before the event checks.
				UpdateMainPlayerRelation();
				
				// Injury and red card count only when the simulated actor carries the Human flag.
				if(responseData.ActivePlayer != null && (responseData.ActivePlayer.Flags & (int)PlayerFlags.Human)>0 )
				{
					if(responseData.OutcomeId == MatchSimulator.StaticConf.ID.Outcome.injury)
					{
						PlayerStats stats = mMainPlayerData.Stats;
						// Integer range with an exclusive upper bound: adds 0 to 3.
						stats.injuryLevel += UnityEngine.Random.Range(0, 4);
						mMainPlayerData.ApplyData(stats);
						UIController.Menu.GetMenuContent<UIMenu.MedikitMenuContent>("MedikitMenuContent".GetHashCode()).ShowUI();
						UIController.Menu.GetMenuContent<UIMenu.CommentaryScoreContent>("CommentaryScoreMenuContent".GetHashCode()).DisablePauseUI();
						GameFXManager.Instance.Play("reward2");
						mWaitingCureInjury = true;
						mIceSprayTimer.WaitStart(ICE_SPRAY_WAITING_TIME, SubOutMainPlayerForInjury);
						// Returns while still busy. Status goes back to finished when the timer
						// fires SubOutMainPlayerForInjury, or when a medikit is consumed in
						// HandleOnConsumableUpdate.
						return;
					}
					else if (responseData.OutcomeId == MatchSimulator.StaticConf.ID.Outcome.red_card)
					{
						ExpelMainPlayer();
					}
				}
				else if( (mMainPlayerContract.Data.relation - mStartingRelationWithMainPlayer)<=COACH_RELATION_THRESHOLD)
				{
					SubOutMainPlayer(SubstitutionReason.BadCoachRelation);
				}
				
				setBusy(false);
				return;
				
			}else if(mainPlayerInMatch.Status==PlayerStatusInMatch.BenchedFromStart){
				
				// Higher endurance lowers the bar. For example, 30 minutes left with endurance 50
				// gives 30*1.5/(1+0.5) = 30, so energy must exceed 30. Sub-in also needs at least
				// 9 minutes left and more than 30 played.
				float minEnergyToPlayThreshold = remainingMinutes*REMAINING_TIME_MULT/(ENDURANCE_ADDER+mMainPlayerData.FootballSkills.endurance*ENDURANCE_MULT);
				if(remainingMinutes>=9f && mMainPlayerData.Stats.energy>minEnergyToPlayThreshold && currentMinute>MIN_TIME_TO_SUB_IN)
				{
					setBusy(true);
						
					SubInMainPlayer();
						
					setBusy(false);
					return;
				}
			}
		}
		
		// Reached when nothing was handled; it repeats the current status to observers.
		PluginNotify();
	}
	
	~MainPlayerSubstitutioner()
    {
		mIceSprayTimer = null;
        MainPlayerPlay = null;
        MainPlayerGoToBench = null;
        mMainPlayerPerformance = null;
        mMainPlayerContract = null;
        mainPlayerInMatch = null;
        mTeam = null;
        mMainPlayerData = null;

        coachObservers.Clear();
        coachObservers = null;
        pluginObservers.Clear();
        pluginObservers = null;
    }

	/// <summary>
	/// Must be paired with UnsubscribeOnPlayerEvents; without it, energy and medikit handling never
	/// run.
	/// </summary>
	public void SubscribeOnPlayerEvents()
	{
		mMainPlayerData.OnConsumableUpdate += HandleOnConsumableUpdate;
		mMainPlayerData.OnEnergyUpdate += HandleOnEnergyUpdate;
	}
	
	public void UnsubscribeOnPlayerEvents()
	{
		mMainPlayerData.OnConsumableUpdate -= HandleOnConsumableUpdate;
		mMainPlayerData.OnEnergyUpdate -= HandleOnEnergyUpdate;
	}
	
	public void Activate()
	{
		mActive = true;
	}
	
	public void Deactivate()
	{
		mActive = false;
	}
	#endregion
	
	#region IGameControllerPlugin interface implementation
	public int GetPluginId()
	{
		return MPSubstitutionerPlugin.GetHashCode();
	}
	
	public GameControllerPluginStatus GetPluginStatus()
	{
		return mPluginStatus;
	}
	
	/// <summary>
	/// Returns null for an observer that is already subscribed.
	/// </summary>
	public IDisposable Subscribe(IObserver<IGameControllerPlugin> observer)
	{
		if (!pluginObservers.Contains(observer)){
			pluginObservers.Add(observer);
			return new ObservableUnsubscriber<IGameControllerPlugin>(pluginObservers, observer);
		}
		return null;
	}
	
	private void PluginNotify()
	{
		foreach (IObserver<IGameControllerPlugin> observer in pluginObservers) {
            observer.OnNext(this);
        }
	}
	
	/// <summary>
	/// Holds a single callback; setting it replaces the previous one.
	/// </summary>
	public Action<PlayerStatusInMatch> NotifySubstitution { set{ notify=value; } }
	private Action<PlayerStatusInMatch> notify;
	private void MPSubstitutionerNotify()
	{
		if(notify!=null)
		{
			// Reports the status after the change, such as Playing after sub-in.
			notify(mainPlayerInMatch.Status);
		}
	}
	#endregion
	
	public void SetMainPlayerPlay(GameCommand nMPPlay)
	{
		MainPlayerPlay = nMPPlay;
	}
	
	public void SetMainPlayerGoToBench(GameCommand nMPGoToBench)
	{
		MainPlayerGoToBench = nMPGoToBench;
	}
	
	/// <summary>
	/// Target relation is the baseline plus the modifier for the whole current performance, scored
	/// as a league match. Passing the difference from the current relation lands on the target
	/// instead of stacking per update: target 7 with current 9 passes -2.
	/// </summary>
	private void UpdateMainPlayerRelation()
	{
		PlayerMatchPerformance perf = SimToDbConverter.ConvertPlayerPerformance(mMainPlayerPerformance);
		float newRelationShip = mStartingRelationWithMainPlayer + MatchConsequences.GenerateCoachRelationshipMod(
					CompetitionType.League, 
					perf );
		
		mMainPlayerContract.ModifyCoachRelation(newRelationShip-mMainPlayerContract.Data.relation);
	}
	
	/// <summary>
	/// Unlike SubOutMainPlayer, it doesn't run MainPlayerGoToBench. It deactivates and resets the
	/// same menus.
	/// </summary>
	private void ExpelMainPlayer()
	{
		mWaitingCureInjury = false;
		mainPlayerInMatch.Expel();
		Deactivate();
		MPSubstitutionerNotify();
		UIController.Menu.GetMenuContent<UIMenu.CommentaryScoreContent>("CommentaryScoreMenuContent".GetHashCode()).EnablePauseUI();
		UIController.Menu.GetMenuContent<UIMenu.MedikitMenuContent>("MedikitMenuContent".GetHashCode()).HideUI();
		UIController.Menu.GetMenuContent<UIMenu.DrinksMenuContent>("DrinksMenuContent".GetHashCode()).HideUI();
		UIController.Menu.GetMenuContent<UIMenu.InGamePacingMenuContent>("InGamePacingMenuContent".GetHashCode()).HideUI();
	}

	/// <summary>
	/// Closes the busy state left open by the injury branch of OnNext.
	/// </summary>
	private void SubOutMainPlayerForInjury()
	{
		SubOutMainPlayer(SubstitutionReason.Injury);
		setBusy(false);
	}
	
	public void SubOutMainPlayer(SubstitutionReason reason)
	{
		mWaitingCureInjury = false;
		mTeam.SendPlayerToBenchAndRandomReplaceRole(mMainPlayerData.HashCode, reason);
		// Needs SetMainPlayerGoToBench to have run first.
		MainPlayerGoToBench.Execute();
		// Once out, later updates no longer check for sub-in.
		Deactivate();
		MPSubstitutionerNotify();
		UIController.Menu.GetMenuContent<UIMenu.CommentaryScoreContent>("CommentaryScoreMenuContent".GetHashCode()).EnablePauseUI();
		UIController.Menu.GetMenuContent<UIMenu.MedikitMenuContent>("MedikitMenuContent".GetHashCode()).HideUI();
		UIController.Menu.GetMenuContent<UIMenu.DrinksMenuContent>("DrinksMenuContent".GetHashCode()).HideUI();
		UIController.Menu.GetMenuContent<UIMenu.InGamePacingMenuContent>("InGamePacingMenuContent".GetHashCode()).HideUI();
	}
	
	private void SubInMainPlayer()
	{
		mTeam.SendPlayerToFieldAndRandomReplaceRole(mMainPlayerData.HashCode);
		// Needs SetMainPlayerPlay to have run first. The plugin stays active, so later updates
		// take the Playing branch.
		MainPlayerPlay.Execute();
		
		MPSubstitutionerNotify();
		UIController.Menu.GetMenuContent<UIMenu.DrinksMenuContent>("DrinksMenuContent".GetHashCode()).ShowUI();
		UIController.Menu.GetMenuContent<UIMenu.InGamePacingMenuContent>("InGamePacingMenuContent".GetHashCode()).ShowUI();
	}
	
	void setBusy(bool isBusy=true)
	{
		// Every change is pushed to observers at once.
		mPluginStatus = isBusy?GameControllerPluginStatus.PluginBusy:GameControllerPluginStatus.PluginFinished;
		
		PluginNotify();
	}
	
	public PlayerStatusInMatch MainPlayerStatusInMatch{
		get{
			return mainPlayerInMatch.Status;
		}
	}
	
	void HandleOnEnergyUpdate ()
	{
		// Subs out only while playing, once energy falls to about zero.
		if(mMainPlayerData.Stats.energy<=MATH_CONSTANT.FLOAT_EPSILON && mainPlayerInMatch.Status==PlayerStatusInMatch.Playing)
		{
			setBusy(true);
			SubOutMainPlayer(SubstitutionReason.LowEnergy);
			setBusy(false);
		}
	}

	void HandleOnConsumableUpdate (PlayerData.ConsumableUpdateType updateType, int consumableId)
	{
		ConsumableData consumable = ManagementDataManager.GetInstance().GetConsumableById(consumableId);
		
		ConsumableType type = consumable.Type;
		
		switch(type)
		{
		case ConsumableType.Medikit:
			if( updateType==PlayerData.ConsumableUpdateType.Consumed || 
				updateType==PlayerData.ConsumableUpdateType.ConsumedAndDestroyed)
			{
				if(mWaitingCureInjury)
				{
					// The timer is stopped only while an injury is pending, so no injury
					// substitution follows.
					mIceSprayTimer.WaitStop();	
				}
				mWaitingCureInjury = false;
				UIController.Menu.GetMenuContent<UIMenu.MedikitMenuContent>("MedikitMenuContent".GetHashCode()).HideUI();
				UIController.Menu.GetMenuContent<UIMenu.CommentaryScoreContent>("CommentaryScoreMenuContent".GetHashCode()).EnablePauseUI();
				// Ends the busy state the injury branch left open.
				setBusy(false);
			}
			break;
		default:
			//NOTHING TO DO HERE
			break;
		}
	}
	
}
