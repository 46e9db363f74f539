using System.Collections.Generic;
using System.Reflection;
using FootballManagement;
using GameLogic;
using UnityEngine;
using Utils;
using Xunit;

// Trainings as the menus start them: ScheduledEnhancedTraining/ScheduledChallengeTraining read the main player,
// the training teams (Resources/Conf/Management/teams/teamsTrainingTeams) and Resources/Training/ScriptableObjects.
public class TrainingTests
{
	// The career's main player as a new game makes it, once per run; the training teams loaded as StartNewTraining does.
	internal static Player MainPlayer()
	{
		ManagementDataManager m = ManagementDataManager.GetInstance();
		if (m.MainPlayer == null)
		{
			GameData.GameDataInfo game = new GameData.GameDataInfo();
			game.currentCalendarTime = new WeekOfYear() { year = 1, week = 1 };
			game.competitionsVersionsInYears = new List<int>() { 1 };
			m.selectedGame = new GameData(game);
			MainPlayerGeneration.GenerateMainPlayer();
		}
		DataScopeTracker.Instance.LoadTrainingTeams();
		return m.MainPlayer;
	}

	// The recap page shows a won skill training through UIEndTrainingSkill: the gain goes to the player once.
	[Fact]
	public void WonSkillTrainingGivesItsGainToTheMainPlayer()
	{
		Player player = MainPlayer();
		int power = player.Data.FootballSkills.power;
		int level = player.Data.SkillsTrainLevel[(int)SkillType.POWER];
		WinSkillTraining(SkillType.POWER);

		int gain = ScheduledEnhancedTraining.Instance.CurrentEnhancedData.gainAmount;
		Assert.True(gain > 0);
		Assert.Equal(power + gain, player.Data.FootballSkills.power);
		Assert.Equal(level + 1, player.Data.SkillsTrainLevel[(int)SkillType.POWER]);
		Assert.Equal(ScheduledTraining.Status.Completed, ScheduledEnhancedTraining.Instance.CurrentData.status);
	}

	// A skill training won in play, ended on the recap page's success view (the page of the player's prefab, filled as
	// its activation fills it).
	internal static void WinSkillTraining(SkillType skill)
	{
		ScheduledEnhancedTraining.Instance.Schedule(skill, ScheduledTraining.RewardType.Skill);
		ScheduledEnhancedTraining.Instance.CurrentStatus = ScheduledTraining.Status.Successfull;	// as TrainingPluginScoreChecker on Success
		UIMenu.PageEndTrainRecapContent page = (UIMenu.PageEndTrainRecapContent)Object.Instantiate(((GameObject)Prefabs.Provide(StaticConf.Game.MenuSubsistem.subsistemTrainingGame, typeof(GameObject))).GetComponentsInChildren<UIMenu.PageEndTrainRecapContent>(true)[0]);
		typeof(UIMenu.PageEndTrainRecapContent).GetMethod("FillRecapPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, null);
		Object.DestroyImmediate(page.gameObject);
	}

	// Endurance and control trainings count points: their schema carries a PointsInfo; power's does not.
	[Fact]
	public void OnlyPointsTrainingsGivePointsInfo()
	{
		MainPlayer();
		ScheduledEnhancedTraining.Instance.Schedule(SkillType.ENDURANCE, ScheduledTraining.RewardType.Skill);
		Assert.NotNull(ScheduledEnhancedTraining.Instance.GetPointsTrainingInfo());
		ScheduledEnhancedTraining.Instance.Schedule(SkillType.POWER, ScheduledTraining.RewardType.Skill);
		Assert.Null(ScheduledEnhancedTraining.Instance.GetPointsTrainingInfo());
		ScheduledEnhancedTraining.Instance.Exit();
	}

	// A challenge starts the challenge timer; its reward is given only once the won challenge is Completed.
	[Fact]
	public void ChallengeRewardComesOnlyWhenCompleted()
	{
		MainPlayer();
		GameObject clock = new GameObject("Timers");
		clock.AddComponent<GameClock>();
		clock.AddComponent<GameTimedComponentInitializer>();
		List<bool> heard = new List<bool>();
		ScheduledChallengeTraining.Instance.Schedule(ChallengeType.TENPINCHALLENGE, 0);
		ScheduledChallengeTraining.Instance.RewardCallBack = heard.Add;
		Assert.True(GameTimerHUB.Instance.IsTimerRunning(GameTimerComponentsInfo.ComponentsID.CHALLENGE));

		ScheduledChallengeTraining.Instance.CurrentStatus = ScheduledTraining.Status.Successfull;
		Assert.False(ScheduledChallengeTraining.Instance.ComputeReward());
		ScheduledChallengeTraining.Instance.CurrentStatus = ScheduledTraining.Status.Completed;
		Assert.True(ScheduledChallengeTraining.Instance.ComputeReward());
		Assert.Equal(new[] { false, true }, heard);

		GameTimerHUB.Instance.StopTimer(GameTimerComponentsInfo.ComponentsID.CHALLENGE);
		ScheduledChallengeTraining.Instance.Exit();
		Object.DestroyImmediate(clock);
	}
}
