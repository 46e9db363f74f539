using System.Collections.Generic;
using FootballManagement;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class ManagementTests
{
	// A league of four: three rounds of two matches, each pair once, each team once a round.
	[Fact]
	public void RoundRobinSchedulesEveryPairOnceAndEachTeamOnceARound()
	{
		List<List<RoundRobin.MatchStructure>> rounds = RoundRobin.ScheduleSingleLeg(4);

		Assert.Equal(3, rounds.Count);
		HashSet<string> pairs = new HashSet<string>();
		foreach (List<RoundRobin.MatchStructure> round in rounds)
		{
			Assert.Equal(2, round.Count);
			HashSet<int> playing = new HashSet<int>();
			foreach (RoundRobin.MatchStructure match in round)
			{
				Assert.True(playing.Add(match.homeCompetitor));
				Assert.True(playing.Add(match.awayCompetitor));
				int low = Mathf.Min(match.homeCompetitor, match.awayCompetitor);
				int high = Mathf.Max(match.homeCompetitor, match.awayCompetitor);
				Assert.True(pairs.Add(low + "-" + high));
			}
		}
		Assert.Equal(6, pairs.Count);
	}

	// With an odd number one team rests each round: five rounds, every team rests exactly once.
	[Fact]
	public void RoundRobinWithOddTeamsRestsEachTeamOnce()
	{
		List<List<RoundRobin.MatchStructure>> rounds = RoundRobin.ScheduleSingleLeg(5);

		Assert.Equal(5, rounds.Count);
		Dictionary<int, int> rests = new Dictionary<int, int>();
		foreach (List<RoundRobin.MatchStructure> round in rounds)
		{
			Assert.Equal(2, round.Count);
			for (int team = 1; team <= 5; team++)
			{
				bool plays = round.Exists(m => m.homeCompetitor == team || m.awayCompetitor == team);
				if (!plays)
					rests[team] = rests.ContainsKey(team) ? rests[team] + 1 : 1;
			}
		}
		for (int team = 1; team <= 5; team++)
			Assert.Equal(1, rests[team]);
	}

	// Saves asked for in one frame are written once, in the next frame; switching to Immediate
	// writes a pending save at once.
	[Fact]
	public void DelayedSaverWritesOnceAFrameAndImmediateFlushesPending()
	{
		GameObject go = new GameObject("DelayedSaverTest");
		DelayedSaver saver = go.AddComponent<DelayedSaver>();
		int saves = 0;
		saver.Init(() => saves++);

		saver.Save();
		saver.Save();
		Assert.Equal(0, saves);
		Host.Frame();
		Assert.Equal(1, saves);
		Host.Frame();
		Assert.Equal(1, saves);

		saver.Save();
		Assert.Equal(DelayedSaver.SetModeResult.TriggeredSave, saver.SetMode(DelayedSaver.SaveMode.Immediate));
		Assert.Equal(2, saves);
		saver.Save();
		Assert.Equal(3, saves);

		Object.DestroyImmediate(go);
	}

	// A new game selects a fresh career at week 1 of year 1 with a main player in a club.
	[Fact]
	public void NewGameCreatesCareerWithMainPlayer()
	{
		ManagementGameInitializer.NewGame(0);

		ManagementDataManager data = ManagementDataManager.GetInstance();
		Assert.Equal(1, data.selectedGame.CurrentCalendarTime.week);
		Assert.NotNull(data.MainPlayer);
	}
}
