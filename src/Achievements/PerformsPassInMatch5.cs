/*
 * Counts passes by the human player within one simulation and unlocks the five-pass achievement at
 * five. The ActionMonitor handler records the latest human-triggered event. OnNext calls
 * ActionFinished once no actor is waiting and the active player is human. OnCompleted resets the
 * count when the simulation ends. Counting only advances while the manager is started.
 */
using System;
using UnityEngine;
using MatchSimulator;

namespace Achievements {

	public class PerformsPassInMatch5 : AchievementController, IObserver<Simulator> {
		
		void IObserver<Simulator>.OnNext(Simulator simulator) {
			if (simulator.DirectorStatus == DirectorInternalStatus.NoWaitingActor) {
				SoccerResponseData response = simulator.SimulationData.ResponseData as SoccerResponseData;
				if (response.ActivePlayer != null && (response.ActivePlayer.Flags & (int)PlayerFlags.Human) > 0) { 
					ActionFinished ();
				}
			}
		}

		void IObserver<Simulator>.OnCompleted() {
			// Reset per simulation, so passes from one match never carry into the next.
			amountOfPass = 0;
		}

		void IObserver<Simulator>.OnError(Exception e) {
		}
			
		ActionMonitor actionMonitor;

		public override void Bind() {
			actionMonitor = GameplayComponents.Instance.GetObjectComponent<ActionMonitor>(StaticConf.GameComponentsID.ActionMonitor);

			actionMonitor.OnEvent += HandleOnMonitorEvent;

			currentGameEvent = GameEvent.Unknown;
		}

		public override void Unbind() {
			currentGameEvent = GameEvent.Unknown;
			actionMonitor.OnEvent -= HandleOnMonitorEvent;
		}

		public static PerformsPassInMatch5 Create()
		{
			var c = (PerformsPassInMatch5)AchievementConnector.Instance.NewController<PerformsPassInMatch5> (0f);
			// SetAchievement has to come before MakeManager, because the manager is built from the
			// stored descriptor.
			c.SetAchievement(AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_5_PASSES_IN_MATCH"));
			c.MakeManager();
			return c;
		}

		public void SetAchievement(IAchievementDescriptor ach)
		{
			achievement = ach;
		}

		public void MakeManager()
		{
			mgr = new AchievementManager(achievement, this);
		}

		public void Start()
		{
			mgr.Start();
		}

		public void Stop()
		{
			mgr.Stop();
		}

		void HandleOnMonitorEvent (ActionMonitor.EventStats eventStats)
		{
			if(eventStats.PlayerType == BaseFootballGameEventsParam.TYPE_HUMAN)
				currentGameEvent = eventStats.TriggerEvent;
		}

		void ActionFinished()
		{
			if (mgr.IsStarted) {
				// An Assist, Receive or ReceiveStop event each counts as one pass, and any other
				// event is ignored.
				if (currentGameEvent == GameEvent.Assist || currentGameEvent == GameEvent.ReceiveStop || currentGameEvent == GameEvent.Receive)
				{
					amountOfPass++;
					// Example: the fifth counted event brings amountOfPass to 5 and unlocks, and
					// every later one calls Unlock again.
					if (amountOfPass >= maxAmountOfPass)
						Unlock ();
				}
			}

			// Cleared after every finished human action, so one monitor event is counted at most
			// once.
			currentGameEvent = GameEvent.Unknown;
		}

		IAchievementDescriptor achievement;
		AchievementManager mgr;
		GameEvent currentGameEvent;
		int amountOfPass = 0;
		int maxAmountOfPass = 5;
	}
}
