/*
 * Adds the main player's goals in Continental and Global competitions to an incremental
 * achievement. Unlike the static-linked achievements, each instance is built by Create with an id
 * and a count handed to NewController. Each instance attaches its own match handler in Bind and
 * removes it in Unbind. After each match with Complete simulation type, it feeds goals through
 * Increment.
 */
using UnityEngine;
using FootballManagement;

namespace Achievements {
	public class ScoreNumInternationalGoals : AchievementController {
		public ScoreNumInternationalGoals() : base() { }

		public override void Bind() {
			ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
			ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
		}

		public override void Unbind() {
			// Detaches only from whichever player is main at the time of the call, plus the
			// main-player change event.
			ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch -= HandleOnCompletedMatch;
			ManagementDataManager.GetInstance().OnMainPlayerChange -= MainPlayerChanged;
		}

		public static ScoreNumInternationalGoals Create(string id, float count)
		{
			var c = (ScoreNumInternationalGoals)AchievementConnector.Instance.NewController<ScoreNumInternationalGoals> (count);

			// SetAchievement has to come before MakeManager, because the manager is built from the
			// stored descriptor.
			c.SetAchievement(AchievementConnector.Instance.GetAchievement(id));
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

		private void MainPlayerChanged() 
		{
			ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
		}

		private void HandleOnCompletedMatch(MatchSimulationType simulationType, Match match)
		{
			ManagementDataManager manager = ManagementDataManager.GetInstance();
			if (simulationType == MatchSimulationType.Complete)
			{
				CompetitionData competition = manager.GetCompetitionInstanceById(manager.MainPlayer.LastEndedMatchConsequences.competitionInstanceId).Competition;
				switch(competition.Locality)
				{
					case CompetitionLocality.Continental:
					case CompetitionLocality.Global:
					{
						// Example: a Continental match with 2 goals calls Increment(2), and a
						// goalless one makes no call.
						if (manager.MainPlayer.LastEndedMatchConsequences.performance.numGoals > 0)
							Increment(manager.MainPlayer.LastEndedMatchConsequences.performance.numGoals);
					}
					break;
				}
			}
		}

		private IAchievementDescriptor achievement;
		private AchievementManager mgr;
	}
}
