/*
 * Turns match simulation updates into on-screen commentary lines and keeps the game controller
 * busy while each line is read. Each OnNext from the Simulator does one of two things. While the
 * director waits for an actor, it stores the request and match data. Otherwise it picks a sentence
 * from phaseDict for the phase and outcome, sets names, teams, goalkeepers and time on the shared
 * CommentaryUtils parser, and writes text, team colour and event into currCommDatas.
 * NotifyNewDatas pushes currCommDatas to stream observers and starts a random-length wait
 * coroutine on a hidden GameObject, and the plugin reports PluginBusy until that coroutine calls
 * setBusy(false). Init must run before the first update, because it fills phaseDict, the parser,
 * and the team and goalkeeper tables that every message uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using MatchSimulator;
using MatchSimulator.StaticConf;
using MatchSimulator.StaticConf.ID;
using Outcome = MatchSimulator.StaticConf.ID.Outcome;

using FootballManagement;

using System;
using Analyzer;

namespace Commentary{
	public class CommentaryEngine : IObserver<Simulator>, IObservable<IGameControllerPlugin>, IGameControllerPlugin, IObservable <CommentaryEngineToStream>{
		/// <summary>
		/// Per-team name and three colours; callers pass primary, secondary and extra shirt colours
		/// in that order, and only colorR, the primary, is read when colouring a line.
		/// </summary>
		private class CommentaryTeamData{
			public CommentaryTeamData(string nName, Color nColR, Color nColG, Color nColB){
				this.name = nName;
				this.colorR = nColR; this.colorG = nColG; this.colorB = nColB;
			}
			public string name	{get; private set;}
			public Color colorR	{get; private set;}
			public Color colorG	{get; private set;}
			public Color colorB	{get; private set;}
		}
	
		private const string						CommEng = "CommentaryEngine";
		const string								clockName = "WaitClock_CommentaryEng";
		const float									minWait = 0f;
		const float									maxWait = 0.45f;
		/// <summary>
		/// Seconds added to both wait bounds per unit of halfMsgPendingFactor, so a line that
		/// follows OnPlayerChanged stays on screen about two seconds longer.
		/// </summary>
		const float									deltaWaitOnHumanNotice = 2f;
		const string								commentaryEngineID = "CommentaryEngine";
		
		Dictionary<int,PhaseToOutcome>				phaseDict = null;
		string										currMessage;
		CommentaryEngineToStream					currCommDatas;
		Color										refereeCol = Color.gray;
		Parser										myParser;
		GameControllerPluginStatus					pluginStatus;
		/// <summary>
		/// Set by every updateCommData overload; NotifyNewDatas runs only when it is true, and each
		/// caller clears it afterwards.
		/// </summary>
		bool										commDataUpdated;
		List<IObserver<IGameControllerPlugin>>		observers;
		List<IObserver<CommentaryEngineToStream>>	observersStr;

		// Congealed Match Data
		PlayersInMatch  							players = null;
		Dictionary<int, PlayerData>					goalkeepers;
		Dictionary<int, CommentaryTeamData>			teams;

		// Holds Onto every Match Data
		SoccerRequestData							prevReq;
		SimulatorMatchData							prevData;

		//Other variables
		private int									halfMsgPendingFactor;
		/// <summary>
		/// Host for the wait coroutine, since this class is not a MonoBehaviour and cannot start
		/// coroutines itself.
		/// </summary>
		MyGameObject								myClock;
		private	float								currentMinWait = minWait;
		/// <summary>
		/// Starting upper wait bound, used until SetTiming replaces both bounds with minWait and
		/// maxWait plus the given timing.
		/// </summary>
		private	float								currentMaxWait = 0.1f;
		private bool								skipGame = false;
		private float								currMatchTiming = 0.11f;
		/// <summary>
		/// assist and receive accumulate ActionMonitor events between two WaitingActor snapshots
		/// and are cleared only when a new snapshot is taken in OnNext.
		/// </summary>
		private bool								assist;
		private bool								receive;
		ActionMonitor								actionMonitor;


		private class MyGameObject{
			public GameObject gameObj {get; private set;}
			public MonoBehaviour behaviour {get; private set;}

			public MyGameObject(){
				this.gameObj = new GameObject();
				this.gameObj.AddComponent<MonoBehaviour>();
				this.behaviour = this.gameObj.GetComponent<MonoBehaviour>();
			}
			public void setName(string nName){
				this.gameObj.name = nName;
			}
			public void setActive(bool active){
				// Unity's overloaded equality reports a destroyed GameObject as null, so the host
				// is recreated under the clock name before it is switched.
				if(this.gameObj == null){
					this.gameObj = new GameObject();
					this.gameObj.name = CommentaryEngine.clockName;
					this.behaviour = this.gameObj.AddComponent<MonoBehaviour>();
				}
				this.gameObj.SetActive(active);
				this.behaviour.enabled = active;
			}
			public bool isActive(){
				return this.gameObj.activeSelf;
			}
		}
	
		public CommentaryEngine(){
			this.phaseDict = null;
			this.commDataUpdated = false;
			this.currMessage = String.Empty;
			this.currCommDatas = new CommentaryEngineToStream(this.currMessage, this.refereeCol);
			this.observers = new List<IObserver<IGameControllerPlugin>>();
			this.observersStr = new List<IObserver<CommentaryEngineToStream>>();
			this.myClock = new MyGameObject();
			this.myClock.setName(clockName);
			this.myClock.setActive(false);
			// setBusy also notifies observers, but the list is still empty here, so this only sets
			// PluginFinished and deactivates the clock.
			setBusy(false);
			this.teams = new Dictionary<int, CommentaryTeamData>();
			this.goalkeepers = new Dictionary<int, PlayerData>();
			// The ActionMonitor must already be registered in GameplayComponents when the engine
			// is constructed, because the handler is attached right away.
			actionMonitor = GameplayComponents.Instance.GetObjectComponent<ActionMonitor>(StaticConf.GameComponentsID.ActionMonitor);
			actionMonitor.OnEvent += HandleOnMonitorEvent;
		}

		#region ObservingSimulator
		void IObserver<Simulator>.OnNext(Simulator simulator){
			//So we don't lose (copy) the data
			SimulatorMatchData matchData = (SimulatorMatchData) simulator.MatchData;
			
			switch(simulator.MatchData.Status){
					//	Game in motion
				case StaticConf.MatchStatus.regular_time	:
				case StaticConf.MatchStatus.extra_time	:
				case StaticConf.MatchStatus.penalties		:{
					// While the director waits for the actor, only the request and match data are
					// stored for a later OnPlayerChanged, and the assist and receive flags restart
					// for the coming action; no message is built.
					if(simulator.DirectorStatus == DirectorInternalStatus.WaitingActor )	{
						prevReq = (SoccerRequestData)simulator.SimulationData.RequestData;
						prevData = (SimulatorMatchData)simulator.MatchData;
						assist = false;
						receive = false;
					}
					else	{
						// Generate the Sentence
						SoccerRequestData   req = (SoccerRequestData)simulator.SimulationData.RequestData;
						SoccerResponseData  res = (SoccerResponseData)simulator.SimulationData.ResponseData;
					
						UpdateParserRep(matchData, req);
						// An injury to the main player makes it the active player and uses the raw
						// outcome. An injury to any other player builds no sentence, and since
						// currMessage is cleared after each notification, the check below then
						// reports nothing.
						if(res.OutcomeId == Outcome.injury && (res.ActivePlayer.Flags & MatchPlayerFlags.Main) > 0)	{
							this.players.SetMainPlayerActive();
							currMessage = buildMessage(req.PhaseUid, res.OutcomeId);
						}
						else if(res.OutcomeId != Outcome.injury)	{
							// CheckOutcomeID swaps in Outcome.assist when an assist event arrived
							// since the last snapshot; halfPending is true when OnPlayerChanged
							// already showed the first half of this action.
							currMessage = buildMessage (req.PhaseUid, CheckOutcomeID(res.OutcomeId), halfMsgPendingFactor != 0, receive);
						}

						// A message counts as present when its hash differs from the empty
						// string's; phases missing from phaseDict yield String.Empty.
						if(currMessage.GetHashCode() != String.Empty.GetHashCode())	{
							setBusy(true);
							updateCommData (req.MyTeam.ID, res.OutcomeId, (res.ActivePlayer.Flags & MatchPlayerFlags.Main) > 0, matchData.MatchTime);
						}
						if(commDataUpdated)	{
						    NotifyNewDatas();
						}
						this.commDataUpdated = false;
						// Reset only after NotifyNewDatas, so the two-second extension from
						// OnPlayerChanged also applies to this closing line, and to none after it.
						this.halfMsgPendingFactor = 0;
					}
				break;
				}
				case StaticConf.MatchStatus.regular_pause			:
				case StaticConf.MatchStatus.warm_up_regular_extra_time	:
				case StaticConf.MatchStatus.extended_pause	:
				case StaticConf.MatchStatus.warm_up_extended_extra_time	:
				case StaticConf.MatchStatus.final_time			:	{
					int matchStatusID = simulator.MatchData.Status;
					if(CommentaryUtils.GetInstance().MatchStatus.ContainsKey(matchStatusID))	{
						// Match status IDs map to a phase key through CommentaryUtils.MatchStatus;
						// statuses absent from that map build no new message.
						int phaseId = (CommentaryUtils.GetInstance().MatchStatus[matchStatusID]).GetHashCode();
						currMessage = buildMessage(phaseId);
					}
					
					if(currMessage.GetHashCode() != String.Empty.GetHashCode())	{
						setBusy(true);
						// Pause and final-time lines use refereeCol instead of a team colour and
						// carry no event or minute.
						updateCommData ();
					}
					if(commDataUpdated)	{
						NotifyNewDatas();
					}
					this.commDataUpdated = false;
				break;
				}
				default							:	{
					setBusy(false);
					break;
				}
			}

			// Plugin observers receive the final status after every update, even when setBusy
			// already notified them during it.
			Notify();
			
		}
		
		void IObserver<Simulator>.OnCompleted(){
		}
		
		void IObserver<Simulator>.OnError(Exception e){
		}
		#endregion //ObservingSimulator
		
		#region IGameControllerPlugin
		int IGameControllerPlugin.GetPluginId(){
			return commentaryEngineID.GetHashCode();
		}
		
		GameControllerPluginStatus IGameControllerPlugin.GetPluginStatus(){
			return this.pluginStatus;
		}
		
		public int ID	{get{
				return commentaryEngineID.GetHashCode();
			}
		}

		/// <summary>
		/// OR-accumulation means a later, unrelated event cannot clear an assist or receive flag
		/// seen earlier in the same action.
		/// </summary>
		void HandleOnMonitorEvent (ActionMonitor.EventStats eventStats)
		{
			assist |= (eventStats.TriggerEvent == GameEvent.Assist);
			receive |= (eventStats.TriggerEvent == GameEvent.Receive || eventStats.TriggerEvent == GameEvent.ReceiveStop);
		}
		#endregion//IGameControllerPlugin
		
		#region PublicFunctions
		
		//Iniciar parámetros del comentario
		public void Init() {
			this.phaseDict = CommentaryUtils.GetInstance().sentences;
			this.myParser = CommentaryUtils.GetInstance().Pars;
			// Calling either Init a second time throws, because InitPlayersAndTeamsVar adds the
			// same team IDs to teams and goalkeepers with Dictionary.Add.
			InitPlayersAndTeamsVar();
		}
		
		public void Init(Dictionary<int, PhaseToOutcome> nPhaseDict) {
			this.phaseDict = nPhaseDict;
			this.myParser = CommentaryUtils.GetInstance().Pars;
			InitPlayersAndTeamsVar();
		}
		
		private void InitPlayersAndTeamsVar(){
			ManagementDataManager myMgmtMgr = ManagementDataManager.GetInstance();

			//	Initialize the Player Data
			this.players = GameplayComponents.Instance.GetComponentAs<PlayersInMatch>(StaticConf.GameComponentsID.PlayersInMatch);
			// A team without a playing goalkeeper gets no entry, and SetTeamsGK_Ph then throws
			// KeyNotFoundException for requests involving that team.
			if(players.GetGoalkeeperPlaying(players.TeamAwayId) != null)	{
				goalkeepers.Add(players.TeamAwayId, players.GetGoalkeeperPlaying(players.TeamAwayId).Player.Data);
			}
			if(players.GetGoalkeeperPlaying(players.TeamHomeId) != null)	{
				goalkeepers.Add(players.TeamHomeId, players.GetGoalkeeperPlaying(players.TeamHomeId).Player.Data);
			}
			
			//	Initialize the Team Data
			TeamData teamHome = myMgmtMgr.GetAlreadyLoadedTeamById(this.players.TeamHomeId).Data;
			TeamData teamAway = myMgmtMgr.GetAlreadyLoadedTeamById(this.players.TeamAwayId).Data;
			Match  currMatch  = MatchPlayer.GetInstance().GetMatchInPlay(MatchPlayer.GetInstance().ActiveMatchInPlayId).match;

			//	Initialize the Colors
			Color primaryCol = Color.white, secondaryCol=Color.white, extraCol=Color.white;
			// The human's side takes the current team colours and the other side the opponent
			// colours, whether the human plays home or away. The three locals are reused, but
			// Color is a struct, so each record keeps its own values.
			if(currMatch.HomeTeam.HumanPlayerPlaysHere())
			{
				PlayerManager.Instance.Shirt.GetCurrentTeamColors(ref primaryCol, ref secondaryCol, ref extraCol);
				this.teams.Add(players.TeamHomeId , new CommentaryTeamData(teamHome.Name, primaryCol, secondaryCol, extraCol));
				
				PlayerManager.Instance.Shirt.GetCurrentOpponentColors (ref primaryCol, ref secondaryCol, ref extraCol);
				this.teams.Add(players.TeamAwayId , new CommentaryTeamData(teamAway.Name, primaryCol, secondaryCol, extraCol));
			}
			else
			{
				PlayerManager.Instance.Shirt.GetCurrentOpponentColors (ref primaryCol, ref secondaryCol, ref extraCol);
				this.teams.Add(players.TeamHomeId , new CommentaryTeamData(teamHome.Name, primaryCol, secondaryCol, extraCol));
				
				PlayerManager.Instance.Shirt.GetCurrentTeamColors(ref primaryCol, ref secondaryCol, ref extraCol);
				this.teams.Add(players.TeamAwayId , new CommentaryTeamData(teamAway.Name, primaryCol, secondaryCol, extraCol));
			}

			teamHome = null;
			teamAway = null;
			myMgmtMgr = null;
		}

		~CommentaryEngine (){
			this.Deinit ();
			this.myClock = null;
			this.currMessage = null;
			this.currCommDatas = null;
			this.observers.Clear (); this.observers = null;
			this.observersStr.Clear (); this.observersStr = null;
			this.teams = null;
			this.goalkeepers = null;
			actionMonitor.OnEvent -= HandleOnMonitorEvent;
			actionMonitor = null;
		}

		private void Deinit(){
			//Clear the Goalkeeper Data
			this.goalkeepers.Clear ();
			this.teams.Clear ();
			this.players = null;
			//	Forget about the dictionary of common phrases
			this.phaseDict	= null;
		}

		/// <summary>
		/// Shows the setup half of a line for the stored WaitingActor snapshot when control passes
		/// to a non-CPU player. It needs at least one earlier snapshot, otherwise prevData and
		/// prevReq are null.
		/// </summary>
		public void OnPlayerChanged(){
			UpdateParserRep (prevData, prevReq);
			if (players.currPlayerActive.Player.Data.Type != PlayerType.CPU) {
				currMessage = buildMessage (this.prevReq);
				if (currMessage.GetHashCode () != String.Empty.GetHashCode ()) {
					this.halfMsgPendingFactor = 1;
					this.setBusy (true);
					// Coloured with the active player's team rather than the request's team, and
					// sets no event enum.
					updateCommData (this.players.PlayerActiveTeam);
					if (commDataUpdated) {
						NotifyNewDatas ();
					}
				}
			}
			this.commDataUpdated = false;
			this.Notify ();
		}

		public void SubscribeSubstitutioner(MainPlayerSubstitutioner substitutioner){
			substitutioner.NotifySubstitution = PlayerStatusNotify;
		}
		
		/// <summary>
		/// Reports main-player substitutions. Playing means coming on, and any other status except
		/// Expelled means going off, with dedicated tags when benched for Injury or LowEnergy.
		/// </summary>
		private void PlayerStatusNotify(PlayerStatusInMatch playerStatus){
			if(playerStatus == PlayerStatusInMatch.Expelled){
				return;
			}
			this.setBusy (true);
			PhaseToOutcome myPhaseOut = null;
			this.currMessage = String.Empty;
			
			int phaseHash;
			CommentaryUtils.MatchEvent.Enumer eventEnum;
			if(playerStatus == PlayerStatusInMatch.Playing)	{
				phaseHash 	= StaticConf.CommentaryJSON.SubstitutionIn_Tag;
				eventEnum 	= CommentaryUtils.MatchEvent.Enumer.SubIn;
			} else { 
				phaseHash 	= StaticConf.CommentaryJSON.SubstitutionOut_Tag;
				if(playerStatus == PlayerStatusInMatch.BenchedForSubstitution)	{
					FootballManagement.MatchInPlayTeamData myTeam = FootballManagement.MatchPlayer.GetInstance().ActiveMatchInPlay.TeamWithConvocatedPlayerOfType(PlayerType.Main);
					FootballManagement.PlayerInMatch mainPlayerInMatch = myTeam.GetPlayerInMatchData(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.HashCode);
					switch (mainPlayerInMatch.SubstitutionReason){
						case SubstitutionReason.Injury:
							phaseHash = StaticConf.CommentaryJSON.SubstitutionOutInjured_Tag;
							break;
						case SubstitutionReason.LowEnergy:
							phaseHash = StaticConf.CommentaryJSON.SubstitutionOutLowEnergy_Tag;
							break;
						default:
							break;
					}
				}
				eventEnum 	= CommentaryUtils.MatchEvent.Enumer.SubOut;
			}
			
			if(phaseDict.ContainsKey(phaseHash))	{
				myPhaseOut = phaseDict[phaseHash];
				// The event enum is set only when a sentence exists for the chosen tag.
				currCommDatas.SetEventEnum(eventEnum);
			}
			
			//Set the parser
			CommentaryUtils.GetInstance().ParserRep_SetPlayer(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.Surname);
			//Get the message
			currMessage = myPhaseOut != null ? buildMessage (myPhaseOut.Hash) : String.Empty;
			
			
			if(currMessage.GetHashCode() != String.Empty.GetHashCode())	{
				updateCommData ();
			}
			// With no message the controller is released here; with one, NotifyNewDatas releases
			// it after the read wait or at once.
			if(commDataUpdated)	{
				NotifyNewDatas();
			}
			else	{
				setBusy (false);
			}
			CommentaryUtils.GetInstance().ParserRep_SetPlayer(players.currPlayerActive != null ? players.PlayerActiveSurname : String.Empty);
			this.commDataUpdated = false;
		}
		#endregion//Public Functions
		
		#region PrivateFunctions
			private int CheckOutcomeID(int i_outcomeID)
			{
				// The assist flag overrides whatever outcome id was passed in.
				return assist ? MatchSimulator.StaticConf.ID.Outcome.assist : i_outcomeID;
			}

			/// <summary>
			/// Busy keeps the coroutine host active and finished deactivates it, and plugin
			/// observers hear each change.
			/// </summary>
			private void setBusy(bool isBusy=true){
				this.pluginStatus = isBusy ? GameControllerPluginStatus.PluginBusy : GameControllerPluginStatus.PluginFinished;
				this.myClock.setActive(isBusy);
				
				this.Notify();
			}
			
			private void Notify(){
				foreach(IObserver<IGameControllerPlugin> obs in observers){
					obs.OnNext(this);
				}
			}
			
			private void NotifyNewDatas(){
				// Example: after SetTiming(0.5) the bounds are 0.5 and 0.95 seconds; with
				// halfMsgPendingFactor 1 they become 2.5 and 2.95.
				NotifyNewDatas(currentMinWait + (deltaWaitOnHumanNotice*halfMsgPendingFactor), currentMaxWait + (deltaWaitOnHumanNotice*halfMsgPendingFactor));
			}
			
			private void NotifyNewDatas(float minWaitForRead, float maxWaitForRead){
				foreach(IObserver<CommentaryEngineToStream> obs in observersStr){
					obs.OnNext(currCommDatas);
				}
			
					// When the upper bound is not positive or SkipGame was called, the controller
					// is released at once with no wait.
					if (maxWaitForRead > 0 && !skipGame) {
						float waitTime = 0f;
						waitTime = UnityEngine.Random.Range (minWaitForRead, maxWaitForRead);
						// FX lifetime is scaled down by the match timing: a lifetime of 2 with
						// timing 0.11 adds 2 / 1.11, about 1.8 s. It must be read before the Reset
						// below.
						waitTime += this.currCommDatas.FXParam!=null?this.currCommDatas.FXParam.lifetime * (1f/(1f+currMatchTiming)):0f;//Irrelevant en FXWaveMessages
						currCommDatas.Reset ();//Primero resetea
						myClock.setActive (true);
						// The coroutine, not this method, later calls setBusy(false) once the wait
						// has elapsed.
						myClock.behaviour.StartCoroutine (WaitContinue (waitTime));
					} else {
						setBusy (false);
					}
					// Clearing here lets callers treat a non-empty currMessage as freshly built.
					this.currMessage = String.Empty;
			}
		
			/// <summary>
			/// A duplicate subscription returns null instead of a second unsubscriber; the stream
			/// overload below follows the same rule.
			/// </summary>
			public System.IDisposable Subscribe(IObserver<IGameControllerPlugin> observer){
				if(!observers.Contains(observer)){
					observers.Add(observer);
					return new ObservableUnsubscriber<IGameControllerPlugin>(observers, observer);
				}
				return null;
			}
		
			public System.IDisposable Subscribe(IObserver<CommentaryEngineToStream> observer){
				if(!observersStr.Contains(observer)){
					observersStr.Add(observer);
					return new ObservableUnsubscriber<CommentaryEngineToStream>(observersStr, observer);
				}
				return null;
			}
		
			private string buildMessage(SoccerRequestData request, SoccerResponseData response){
				return buildMessage (request.PhaseUid, response.OutcomeId);	
			}
			private string buildMessage(SoccerRequestData request){
				// Using this overload marks a half message as pending even when the phase yields
				// no text.
				halfMsgPendingFactor = 1;
				return buildMessage (request.PhaseUid);	
			}
			private string buildMessage(int phaseId, int outcomeHash, bool halfPending=false, bool received=false)	{
				string returnMessage = String.Empty;
				//Check if the Phase/Outcome is in dictionary. Otherwise Not Implemented.
			
				PhaseToOutcome myPhase = (phaseDict.ContainsKey (phaseId)) ? phaseDict [phaseId] : null;
				// Known phases get random text for the outcome and flags, run through the parser
				// taken from CommentaryUtils, the same singleton UpdateParserRep feeds.
				if (myPhase != null) {
					returnMessage = myPhase.GetTextByRandom (outcomeHash, halfPending, received);
					returnMessage = myParser.Replace (returnMessage);
                }
				//Returns void if not found(Or not implemented in the phase/outcome/ dictionary)
				return returnMessage;
			}
			/// <summary>
			/// Phase-only variant for match-status and substitution lines, where no outcome selects
			/// the text.
			/// </summary>
			private string buildMessage(int phaseId)	{
				string returnMessage = String.Empty;
				PhaseToOutcome myPhase = (phaseDict.ContainsKey (phaseId)) ? phaseDict [phaseId] : null;
				if (myPhase != null) {
					returnMessage = myPhase.GetTextByRandom ();
					returnMessage = myParser.Replace (returnMessage);
				}
				return returnMessage;
			}
		
			//To change the color of the text FX and such.
			private void updateCommData(int teamID)	{
				currCommDatas.LabelText	= currMessage;
				// An ID missing from teams throws KeyNotFoundException.
				currCommDatas.TeamCol	= teams[teamID].colorR;
				commDataUpdated = true;
			}
			private void updateCommData(int teamID, int outcomeID, bool isHumanPlayer, float matchTime = -1f)	{
				updateCommData (teamID);
				currCommDatas.SetEventEnum(outcomeToEventEnum(outcomeID, isHumanPlayer));
				// matchTime defaults to -1, which leaves Minute unchanged; Minute is also left
				// alone when the outcome maps to no event.
				if (currCommDatas.EventEnum != CommentaryUtils.MatchEvent.Enumer.NoEvent && matchTime >= 0f)	{
					currCommDatas.Minute = matchTime;
				}
			}
			private void updateCommData()	{
				currCommDatas.LabelText	= currMessage;
				currCommDatas.TeamCol	= refereeCol;
				commDataUpdated = true;
			}
		
		/// Updates the Parser Name. Through a dictionary. 
		/// <param name= "nMatch">
		/// A <see cref="SimulatorMatchData"/>: The match data of the match being played.
		/// </param>
		/// <param name = "nReq">
		/// A <see cref="SoccerRequestData"/>: The current request data.
		/// </param>
		public void UpdateParserRep(SimulatorMatchData nMatch, SoccerRequestData nReq) {
			CommentaryUtils curUtils	= CommentaryUtils.GetInstance();
			
			//Actualiza tiempo.
			curUtils.ParserRep_SetTime (nMatch.MatchTime.ToString());
			//WARNING: Could Happen at Half Time if main player (IE Human) has been substituted and restituted.
			if(players.currPlayerActive != null && players.GetOpponent() != null){
				curUtils.ParserRep_SetPlayer (players.PlayerActiveSurname);
				curUtils.ParserRep_SetOpponent (players.GetOpponent().Player.Data.Surname);
			}
			SetTeamsGK_Ph(nMatch, nReq);
		}

		public void SetTeamsGK_Ph(SimulatorMatchData nMatch, SoccerRequestData nReq){
			CommentaryUtils curUtils	= CommentaryUtils.GetInstance();
			
			// Names and goalkeeper surnames are looked up by the request's own and adversary team
			// IDs, so both teams must have been registered by Init.
			curUtils.ParserRep_SetPlayerTeam(this.teams[nReq.MyTeam.ID].name);
			curUtils.ParserRep_SetOpponentTeam(this.teams[nReq.AdversaryTeam.ID].name);

			curUtils.ParserRep_SetPlayerGoalkeeper(this.goalkeepers[nReq.MyTeam.ID].Surname);
			curUtils.ParserRep_SetOpponentGoalkeeper(this.goalkeepers[nReq.AdversaryTeam.ID].Surname);
		}
		
		private CommentaryUtils.MatchEvent.Enumer outcomeToEventEnum(int outcomeID, bool isHumanPlayer){
			if(CommentaryUtils.GetInstance().OutcomeToEnum.ContainsKey(outcomeID))	{
				// Injury becomes HumanInjured only for the main player, and only when injury
				// itself appears in OutcomeToEnum; unmapped outcomes give NoEvent.
				if(outcomeID == MatchSimulator.StaticConf.ID.Outcome.injury && isHumanPlayer)	{
					return CommentaryUtils.MatchEvent.Enumer.HumanInjured;
				}
				return CommentaryUtils.GetInstance().OutcomeToEnum[outcomeID];
			}
			return CommentaryUtils.MatchEvent.Enumer.NoEvent;
		}
		
		/// <summary>
		/// Adds Time.deltaTime once per end of frame until waitingTime is reached, then releases
		/// the controller and hides the clock. A waitingTime of 0 or less finishes on the first
		/// pass without yielding.
		/// </summary>
		private IEnumerator WaitContinue(float waitingTime, float timeElapsed = 0f){
			WaitForEndOfFrame wait = new WaitForEndOfFrame(); 
			do{
				if(timeElapsed < 0){
					timeElapsed = 0;
				}
				if(timeElapsed >= 0f && timeElapsed < waitingTime){
					timeElapsed += Time.deltaTime;
				}
				
				if(timeElapsed >= waitingTime){
					timeElapsed = -0.01f;
					setBusy (false);
					this.myClock.setActive(false);
					yield break;
				}
				yield return wait;
			}while( timeElapsed >= 0f );
		}
		/// <summary>
		/// Allows the <c>Skipper</c> to skip the wait time needed to read a comment.
		/// </summary>
		/// <value>
		/// A <see cref="System.Boolean"/>: Skip the comment.
		/// </value>
		public void SkipGame(){
			// Nothing in this class resets skipGame, so every later notification skips the read
			// wait.
			skipGame = true;
		}
		/// <summary>
		/// Sets the timing, that is how fast or how slow the comments will be shown.
		/// </summary>
		/// <param name="matchTiming">
		/// A <see cref="System.Single"/>
		/// </param>
		public void SetTiming(float matchTiming)	{
			// Both bounds shift by the same amount, so SetTiming(0.2) gives 0.2 to 0.65 seconds;
			// the value also shortens the FX time in NotifyNewDatas.
			currentMinWait = minWait + matchTiming;
			currentMaxWait = maxWait + matchTiming;
			currMatchTiming = matchTiming;
		}
		#endregion //PrivateFunctions
	}
}
