using System;
using System.Collections.Generic;
using System.Linq;
using FootballManagement;
using UnityEngine.StandIn;
using Xunit;

public class ManagementTests
{
	static bool trackerStarted;

	// A new career as the boot and the new game page make it: NewGame, the data tracker started (as
	// AppInitializer does), the main player's personal data completed.
	internal static ManagementDataManager StartCareer()
	{
		ManagementGameInitializer.NewGame(0);
		if (!trackerStarted)
		{
			DataScopeTracker.Instance.Init();
			trackerStarted = true;
		}
		ManagementDataManager data = ManagementDataManager.GetInstance();
		MainPlayerCreationData creation = new MainPlayerCreationData { name = "Mario", surname = "Rossi", shirtNum = 9, countryId = "ITA".GetHashCode(),
			skinColor = "Skin_01", eyesType = "Zero_ID", jawType = "Zero_ID", noseType = "Zero_ID", hairStyle = "style_02", height = 180, muscles = "Zero_ID" };
		data.MainPlayer.Data.CompleteMainPlayerCreation(creation);
		data.MainPlayer.InitReferences();
		return data;
	}

	internal static Team ItalianClub(ManagementDataManager data, string id)
	{
		return data.GetTeamById(new TeamId(id.GetHashCode(), "ITA".GetHashCode()), TeamNotFoundReaction.LoadTeamsAsset);
	}

	// The main player's first league match is prepared: the other club fields a goalkeeper and ten
	// field players of the squad loaded from the players data (ids "<club>_<n>"), none of them a
	// fill-in that the data tracker makes for a club that lacks a squad.
	[Fact]
	public void LeagueClubFieldsItsLoadedSquadWhenAMatchIsPrepared()
	{
		ManagementDataManager data = StartCareer();
		MainPlayerGeneration.MainPlayerFirstContract(ItalianClub(data, "ITA_1"));
		Scheduler.Instance.ScheduleCompetitionsAndMatches();
		ManagementScheduler.HandleDataOnPrePlayMatch();

		MatchInPlayManagementData match = MatchPlayer.GetInstance().ActiveMatchInPlay;
		MatchInPlayTeamData other = match.HomeTeamData.Team.MainPlayerPlaysHere() ? match.AwayTeamData : match.HomeTeamData;
		List<PlayerInMatch> onField = other.PlayersOnField;
		Assert.Equal(11, onField.Count);
		Assert.Single(onField, p => p.Role == PlayerMacroRole.Goalkeeper);
		Assert.All(other.Players, p => Assert.StartsWith(other.Team.Data.ID + "_", p.Player.Data.ID));
		Assert.Equal(15, other.Team.Players.Count);
	}

	// Home-away results of the four clubs' double round robin (ITA_1 .. ITA_4 as 1 .. 4).
	const string SeasonResults = "1-2 1:0,2-1 0:1,1-3 1:0,3-1 0:1,1-4 1:0,4-1 0:1,2-4 5:0,4-2 0:5,3-4 1:0,4-3 1:0,3-2 1:0,2-3 0:0";

	static void Complete(Match match)
	{
		string pair = match.HomeTeam.Data.ID.Substring(4) + "-" + match.AwayTeam.Data.ID.Substring(4) + " ";
		string result = SeasonResults.Split(',').First(r => r.StartsWith(pair)).Substring(4);
		match.matchData.goalsHomeTeam = result[0] - '0';
		match.matchData.goalsAwayTeam = result[2] - '0';
		MatchPlayer.GetInstance().CompleteMatch(match);
	}

	// The main player's next match is prepared as before a match, his club wins it 1-0, and the next matches are scheduled.
	internal static void WinMainPlayersNextMatch()
	{
		ManagementScheduler.HandleDataOnPrePlayMatch();
		Match match = MatchPlayer.GetInstance().ActiveMatchInPlay.match;
		match.matchData.goalsHomeTeam = match.HomeTeam.MainPlayerPlaysHere() ? 1 : 0;
		match.matchData.goalsAwayTeam = 1 - match.matchData.goalsHomeTeam;
		MatchPlayer.GetInstance().CompleteMatch(match);
		Scheduler.Instance.ScheduleMatches();
	}

	// The league is created and scheduled for the main player's club, every match gets its result,
	// and the ranking follows the Avulsa rules: 2 and 3 both have 7 points, 3 wins the direct
	// matches (4 points to 1) and goes ahead, though 2 has the better goal difference; 4 is relegated.
	[Fact]
	public void LeagueSeasonRanksByPointsThenDirectMatches()
	{
		ManagementDataManager data = StartCareer();
		MainPlayerGeneration.MainPlayerFirstContract(ItalianClub(data, "ITA_1"));
		Scheduler.Instance.ScheduleCompetitionsAndMatches();

		CompetitionInstanceData league = data.GetCompetitionsInstances()["ITAA_inst_year_1".GetHashCode()];
		List<Match> matches = league.GetMatches(1, 1);
		Assert.Equal(12, matches.Count);
		foreach (Match match in matches.Where(m => !m.MainPlayerInMatch()))
			Complete(match);
		// The main player's six matches are played in turn, each prepared as before a match.
		for (int i = 0; i < 6; i++)
		{
			ManagementScheduler.HandleDataOnPrePlayMatch();
			Complete(MatchPlayer.GetInstance().ActiveMatchInPlay.match);
			Scheduler.Instance.ScheduleMatches();
		}

		Assert.Equal(CompetitionStatus.Completed, league.Status);
		Assert.Equal(new List<string> { "ITA_1", "ITA_3", "ITA_2", "ITA_4" },
			league.Ranking.ConvertAll(t => data.GetTeamById(t, TeamNotFoundReaction.LoadTeamsAsset).Data.ID));
		// The last one goes down to the second division for year 2; the first stays.
		Assert.Equal("ITAB".GetHashCode(), ItalianClub(data, "ITA_4").Data.GetLeagueIdInYear(2).leagueId);
		Assert.Equal("ITAA".GetHashCode(), ItalianClub(data, "ITA_1").Data.GetLeagueIdInYear(2).leagueId);
	}

	// The OFC qualification's second phase is drawn by its own round, which waits for the first
	// phase's groups (as the other qualifications' later rounds do), not by the first round again.
	[Fact]
	public void OfcQualificationSecondPhaseWaitsForTheFirst()
	{
		StartCareer();
		CompetitionInstanceData.CompetitionInstanceDataInfo info = new CompetitionInstanceData.CompetitionInstanceDataInfo { id = "OFC_inst_year_1", year = 1,
			phases = new List<CompetitionInstancePhaseData> { new CompetitionInstancePhaseData { status = CompetitionStatus.Running },
				new CompetitionInstancePhaseData { status = CompetitionStatus.Uninitialized }, new CompetitionInstancePhaseData { status = CompetitionStatus.Uninitialized } } };
		Competition ofc = new TORMETROWorldCupOFCQualification().GenerateInstance(new CompetitionInstanceData(info, false));

		Assert.False(ofc.Schedule(2, new SchedulingData()));
	}

	// The second-division league with playoff and playout, made by its template for a country, has
	// its league completed: the playout pairs the two clubs just above the two relegated directly.
	[Fact]
	public void PlayoutPairsTheTwoClubsAboveTheRelegatedOnes()
	{
		ManagementDataManager data = StartCareer();
		LeagueBPlayoffPlayout template = new LeagueBPlayoffPlayout("SUI", 8);
		CompetitionData league = template.GenerateCompetitionData();
		data.competitionsSaver.ItemList.Add(league);
		data.InitCompetitions();
		List<RankingData> ranking = Enumerable.Range(1, 8).Select(i => new RankingData { teamId = ItalianClub(data, "ITA_" + i).Data.CompleteId }).ToList();
		CompetitionInstanceData.CompetitionInstanceDataInfo info = new CompetitionInstanceData.CompetitionInstanceDataInfo { id = "SUIB_inst_year_1",
			competitionId = league.HashCode, year = 1, phases = new List<CompetitionInstancePhaseData> { new CompetitionInstancePhaseData {
				status = CompetitionStatus.Completed, groups = new List<CompetitionInstanceGroup> { new CompetitionInstanceGroup { ranking = ranking } } } } };
		Competition playoffs = template.GenerateInstance(new CompetitionInstanceData(info, false));
		SchedulingData scheduling = new SchedulingData();

		Assert.True(playoffs.Schedule(4, scheduling));
		Assert.Equal("ITA_6", Assert.Single(scheduling.GetList(ListIdentifier.List1Group1)).Data.ID);
		Assert.Equal("ITA_5", Assert.Single(scheduling.GetList(ListIdentifier.List2Group1)).Data.ID);
	}

	// A club with no league this year has its skills capped as in the first division, at 20.
	[Fact]
	public void ClubWithoutLeagueHasItsSkillsCappedAtTwenty()
	{
		StartCareer();
		TeamData.TeamDataInfo info = new TeamData.TeamDataInfo { id = "ITA_free", type = TeamType.Club, leagueIds = new List<int>() };
		info.skills.attack = 25;
		info.skills.midfield = 8;
		info.skills.defense = 7;
		Team club = new Team(new TeamData(info, "ITA".GetHashCode()));

		Assert.Equal(35, club.TotalSkill);
	}

	// A delta of 20% keeps the first division's clubs whose prestige is at most a fifth above the
	// lowest (22, 24 and 26 of 22 .. 28).
	[Fact]
	public void ClubsInLeagueWithinAPrestigeDeltaPercentage()
	{
		ManagementDataManager data = StartCareer();

		Assert.Equal(new List<string> { "ITA_4", "ITA_3", "ITA_2" }, data.GetClubsInLeague("ITAA".GetHashCode(), 1, 0.2f).ConvertAll(t => t.Data.ID));
	}

	static string Snapshot(ManagementDataManager data)
	{
		Player player = data.MainPlayer;
		CompetitionInstanceData league = data.GetCompetitionsInstances()["ITAA_inst_year_1".GetHashCode()];
		return data.selectedGame.CurrentCalendarTime + " " + player.Data.Surname + " " + player.Club.Data.ID + " " + ItalianClub(data, "ITA_2").Players.Count + " " + player.Data.Stats.money
			+ " " + player.Data.Stats.energy + " " + league.Status + " " + string.Join(",", league.GetPhase(1).groups[0].matches.Select(
				m => m.calendarTime + ":" + m.goalsHomeTeam + "-" + m.goalsAwayTeam + (m.open ? "open" : "")));
	}

	// After a match of the season the career is saved through SaveManager; the player, a process of
	// its own, loads it at its start as the autoloader does (no script throws) and saves it as it
	// quits; here the loaded objects are dropped and LoadGame reads it all back equal, the other
	// clubs' squads (which the save does not hold) again from the players data.
	[Fact]
	public void CareerSavesAndLoadsBackEqual()
	{
		ManagementDataManager data = StartCareer();
		MainPlayerGeneration.MainPlayerFirstContract(ItalianClub(data, "ITA_1"));
		Scheduler.Instance.ScheduleCompetitionsAndMatches();
		ManagementScheduler.HandleDataOnPrePlayMatch();
		Complete(MatchPlayer.GetInstance().ActiveMatchInPlay.match);
		Scheduler.Instance.ScheduleMatches();
		string saved = Snapshot(data);
		Player savedPlayer = data.MainPlayer;

		SaveManager.SaveAllImmediate();
		PlayingTests.Play(Host.DataPath, "");
		DataScopeTracker.Instance.Reset();
		MatchPlayer.GetInstance().Reset();
		ManagementGameInitializer.ClearAllSaversItems();

		Assert.True(ManagementGameInitializer.LoadGame());
		Assert.NotSame(savedPlayer, data.MainPlayer);
		Assert.Equal(saved, Snapshot(data));
	}
}
