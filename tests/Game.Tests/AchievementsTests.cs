using System.Collections.Generic;
using FootballManagement;
using UnityEngine.StandIn;
using Utils;
using Xunit;

// Achievements as the boot connects them (AchievementsTool.Connect); the test plays the Play Games service of a
// signed-in device, which the stand-in never is.
public class AchievementsTests
{
	static readonly List<string> sent = new List<string>();	// unlocks that reached the service
	static void Sent(string id, string error) { sent.Add(id); }

	static void SignInAndLoad(params GPGAchievementMetadata[] service)
	{
		PlayGameServices.AchievementsForTest.Clear();
		PlayGameServices.AchievementsForTest.AddRange(service);
		AchievementsTool.Instance.Disconnect();
		Host.Frame();
		AchievementsTool.Instance.Connect();
		Host.Frame();																// the licence check refuses
		GPGManager.authenticationSucceededEvent("player");
		GPGManager.reloadDataForKeySucceededEvent("GPGModelAllAchievementMetadataKey");
		sent.Clear();
		GPGManager.unlockAchievementFailedEvent -= Sent;
		GPGManager.unlockAchievementFailedEvent += Sent;
	}

	static void SignOut()
	{
		GPGManager.unlockAchievementFailedEvent -= Sent;
		GPGManager.userSignedOutEvent();
		PlayGameServices.AchievementsForTest.Clear();
	}

	// Power trained to level 10 in play unlocks the power training achievement and sends the unlock to the service.
	[Fact]
	public void PowerTrainedToLevelTenUnlocksItsAchievement()
	{
		Player player = TrainingTests.MainPlayer();
		SignInAndLoad(new GPGAchievementMetadata { achievementId = "ACHIEVEMENT_ID_TRAINING_POWER", state = 1, numberOfSteps = 1 });
		IAchievementDescriptor achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_TRAINING_POWER");
		Assert.False(achievement.Completed);

		int[] levels = (int[])player.Data.SkillsTrainLevel.Clone();
		levels[(int)SkillType.POWER] = 9;
		player.Data.ApplySkillsTrainLevels(levels);
		TrainingTests.WinSkillTraining(SkillType.POWER);
		Host.Frame();

		Assert.True(achievement.Completed);
		Assert.Equal(new[] { "ACHIEVEMENT_ID_TRAINING_POWER" }, sent);
		SignOut();
	}

	// On linking, each feat achievement reads its own feat's train level: a control feat (focus) is no power shot.
	[Fact]
	public void LinkingUnlocksOnlyTheFeatAlreadyTrained()
	{
		Player player = TrainingTests.MainPlayer();
		int[] levels = (int[])player.Data.SkillsTrainLevel.Clone();
		levels[(int)SkillType.POWER_FEAT] = 0;
		levels[(int)SkillType.CONTROL_FEAT] = 1;
		player.Data.ApplySkillsTrainLevels(levels);
		SignInAndLoad(new GPGAchievementMetadata { achievementId = "ACHIEVEMENT_ID_OBTAIN_FOCUS", state = 1, numberOfSteps = 1 },
			new GPGAchievementMetadata { achievementId = "ACHIEVEMENT_ID_OBTAIN_POWER_SHOT", state = 1, numberOfSteps = 1 });

		Assert.True(AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_OBTAIN_FOCUS").Completed);
		Assert.False(AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_OBTAIN_POWER_SHOT").Completed);
		SignOut();
	}

	// Tiered achievements count in the controller's units: 20 units over 10 steps make a step of two units,
	// sent to the service once whole; the last step completes the achievement.
	[Fact]
	public void IncrementsAdvanceInWholeStepsUntilComplete()
	{
		TrainingTests.MainPlayer();
		SignInAndLoad(new GPGAchievementMetadata { achievementId = "TIERED", type = 1, state = 1, numberOfSteps = 10 });
		IAchievementDescriptor tiered = AchievementConnector.Instance.GetAchievement("TIERED");
		IAchievementController controller = AchievementConnector.Instance.NewController<AchievementController>(20f);
		new AchievementManager(tiered, controller).Start();

		controller.Increment(1f);
		Assert.Equal(0f, tiered.Progress);
		controller.Increment(1f);
		Assert.Equal(10f, tiered.Progress);
		controller.Increment(18f);
		Assert.True(tiered.Completed);
		SignOut();
	}

	// Signing in again loads the service's achievements anew: one entry for each, with its state as the service now
	// gives it (unlocked since the first sign-in).
	[Fact]
	public void SigningInAgainReloadsTheAchievements()
	{
		TrainingTests.MainPlayer();
		SignInAndLoad(new GPGAchievementMetadata { achievementId = "RELOADED", state = 1, numberOfSteps = 1 });
		Assert.False(AchievementConnector.Instance.GetAchievement("RELOADED").Completed);
		SignOut();

		SignInAndLoad(new GPGAchievementMetadata { achievementId = "RELOADED", state = 0, numberOfSteps = 1 });
		Assert.True(AchievementConnector.Instance.GetAchievement("RELOADED").Completed);
		Assert.Single(AchievementConnector.Instance.GetAllAchievements(), a => a.Identifier == "RELOADED");
		SignOut();
	}

	// Linking reads the career's record of the street leagues: second places unlock neither league's win, a first
	// place in the street league unlocks its win.
	[Fact]
	public void LinkingUnlocksAStreetLeagueWinOnlyForAFirstPlace()
	{
		PlayerData player = ManagementTests.StartCareer().MainPlayer.Data;
		foreach (int league in new[] { StaticConf.Management.LeagueIds.Favelas, StaticConf.Management.LeagueIds.Street })
			player.AddCompetitionStatistics(new PlayerCompetitionStatistics { competitionId = league, year = 1, teamId = StaticConf.Management.Team.FavelasStartingTeam, ranking = 2 });
		GPGAchievementMetadata[] service = { new GPGAchievementMetadata { achievementId = "CgkI2dWK4pYSEAIQVA", state = 1, numberOfSteps = 1 },
			new GPGAchievementMetadata { achievementId = "ACHIEVEMENT_ID_WIN_STREET", state = 1, numberOfSteps = 1 } };
		SignInAndLoad(service);
		Assert.False(AchievementConnector.Instance.GetAchievement("CgkI2dWK4pYSEAIQVA").Completed);
		Assert.False(AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_WIN_STREET").Completed);
		SignOut();

		player.AddCompetitionStatistics(new PlayerCompetitionStatistics { competitionId = StaticConf.Management.LeagueIds.Street, year = 2, teamId = StaticConf.Management.Team.FavelasStartingTeam, ranking = 1 });
		SignInAndLoad(service);
		Assert.False(AchievementConnector.Instance.GetAchievement("CgkI2dWK4pYSEAIQVA").Completed);
		Assert.True(AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_WIN_STREET").Completed);
		SignOut();
	}

	// The Favelas league, the street career's lower league, won by the main player's club: its win unlocks, the street
	// league's does not.
	[Fact]
	public void WinningTheFavelasLeagueUnlocksItsWinOnly()
	{
		ManagementDataManager data = ManagementTests.StartCareer();
		MainPlayerGeneration.MainPlayerFirstContract(data.GetTeamById(StaticConf.Management.Team.FavelasStartingTeam, TeamNotFoundReaction.LoadTeamsAsset));
		SignInAndLoad(new GPGAchievementMetadata { achievementId = "CgkI2dWK4pYSEAIQVA", state = 1, numberOfSteps = 1 },
			new GPGAchievementMetadata { achievementId = "ACHIEVEMENT_ID_WIN_STREET", state = 1, numberOfSteps = 1 });
		Scheduler.Instance.ScheduleCompetitionsAndMatches();
		CompetitionInstanceData league = data.GetCompetitionsInstances()["Favelas_inst_year_1".GetHashCode()];
		foreach (Match match in league.GetMatches(1, 1).FindAll(m => !m.MainPlayerInMatch()))
			MatchPlayer.GetInstance().CompleteMatch(match);
		while (league.Status != CompetitionStatus.Completed)
			ManagementTests.WinMainPlayersNextMatch();

		Assert.True(AchievementConnector.Instance.GetAchievement("CgkI2dWK4pYSEAIQVA").Completed);
		Assert.False(AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_WIN_STREET").Completed);
		SignOut();
	}
}
