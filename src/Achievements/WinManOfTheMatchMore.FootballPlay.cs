/*
 * Counts man-of-the-match awards in fully simulated matches toward an incremental achievement.
 * Create builds the controller, attaches the descriptor and makes an AchievementManager. Start
 * then wires the manager's callbacks and calls Bind, and Stop undoes both. Each award calls
 * Increment(1), which the manager scales by NumberOfSteps over the count given to Create.
 */
using FootballManagement;

namespace Achievements
{
	// Man of the match (incremental)
	public class WinManOfTheMatchMore : AchievementController
	{
		IAchievementDescriptor achievement;
		AchievementManager mgr;

		public WinManOfTheMatchMore(){}

		public override void Bind()
		{
			ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
			ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
		}
		
		public override void Unbind()
		{
			ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch -= CompletedMatch;
			ManagementDataManager.GetInstance ().OnMainPlayerChange -= MainPlayerChanged;
		}

		public static WinManOfTheMatchMore Create(string id, float count)
		{
			WinManOfTheMatchMore x = (WinManOfTheMatchMore) AchievementConnector.Instance.NewController<WinManOfTheMatchMore>(count);
			x.SetAchievement(AchievementConnector.Instance.GetAchievement(id));
			x.MakeManager();
			return x;
		}

		public void SetAchievement(IAchievementDescriptor ach)
		{
			this.achievement = ach;
		}

		public void MakeManager()
		{
			this.mgr = new AchievementManager(achievement, this);
		}

		public void Start()
		{
			mgr.Start();
		}

		public void Stop()
		{
			mgr.Stop();
		}
		
		void MainPlayerChanged()
		{
			ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
		}

		/// <summary>
		/// Ignores events outside a Start/Stop span and partial simulations. Example: a count of 10
		/// and 5 steps pass 1 / (10 / 5) = 0.5 per award, so every second award reports one step to
		/// the service.
		/// </summary>
		void CompletedMatch(MatchSimulationType simulationType, Match match)
		{
			if (mgr.IsStarted && simulationType == MatchSimulationType.Complete)
			{
				if(ManagementDataManager.GetInstance ().MainPlayer.LastEndedMatchConsequences.wasManOfTheMatch)
				{
					this.Increment (1);
				}
			}
		}
	}
}
