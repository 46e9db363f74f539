/*
 * Unlocks an achievement when the main player's team wins a fully simulated match by five goals or
 * more. Link stores the shared static descriptor and controller and subscribes to match
 * completion. Each qualifying win then runs a brief AchievementManager Start, Unlock, Stop
 * sequence so the controller's Unlock reaches the descriptor.
 */
using FootballManagement;
using StaticConf;

namespace Achievements
{
	public class WinMatchWithDifferentGoalBy5 : AchievementController
	{
		static IAchievementDescriptor achievement;
		static IAchievementController controller;

		public WinMatchWithDifferentGoalBy5(){}

		public override void Bind()
		{
		}

		public override void Unbind()
		{
		}

		public static void Link()
		{
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_WIN_BY_FIVE_GOALS"); 
			controller = AchievementConnector.Instance.NewController<WinMatchWithDifferentGoalBy5>();

			ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
			ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
		}
		
		static void MainPlayerChanged()
		{
			ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
		}

		static void CompletedMatch(MatchSimulationType simulationType, Match match)
		{
			if (simulationType == MatchSimulationType.Complete) 
			{
				var consequences = ManagementDataManager.GetInstance ().MainPlayer.LastEndedMatchConsequences;
				if (consequences.result == TeamMatchResult.Won)
				{
					int difference = 0;
					// The margin is taken from the main team's side: winning 6-1 away gives 6 - 1
					// = 5, which passes the > 4 test, while a 5-1 win gives 4 and does not.
					if(consequences.teamId == consequences.homeTeamId)
					{
						difference = consequences.goalsHomeTeam - consequences.goalsAwayTeam;
					}
					else
					{
						difference = consequences.goalsAwayTeam - consequences.goalsHomeTeam;
					}
					if(difference > 4)
					{
						AchievementManager achMgr = new AchievementManager(achievement, controller);
						achMgr.Start();
						controller.Unlock();
						achMgr.Stop();
					}
				}
			}
		}
	}
}
