using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FootballManagement;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The jobs as a user plays them from the start: the player, a process of its own, boots to the main menu on a data
// folder and takes the session's typed commands on its standard input (README, "Playing: typed commands").
public class PlayingTests
{
	// The player's output after it has played the session on the data folder; it exits with 0 (no script threw), unless
	// the caller takes any exit.
	internal static string Play(string dataFolder, string session, bool anyExit = false)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "player.dll 300") { WorkingDirectory = AppContext.BaseDirectory,
			RedirectStandardInput = true, RedirectStandardOutput = true };
		start.Environment["UNITY_STANDIN_DATA"] = dataFolder;
		using (Process player = Process.Start(start))
		{
			player.StandardInput.Write(session);
			player.StandardInput.Close();
			string log = player.StandardOutput.ReadToEnd();
			player.WaitForExit();
			Assert.True(anyExit || player.ExitCode == 0, log);
			return log;
		}
	}

	// The session played on a career with a club, saved as the game saves it, whose intro tutorial is done (the
	// pref that the tutorial's end sets); setUp, if given, changes the career before it is saved.
	internal static string PlayCareerAfterTheIntro(string session, Action<ManagementDataManager> setUp = null, bool anyExit = false)
	{
		ManagementDataManager data = ManagementTests.StartCareer();
		MainPlayerGeneration.MainPlayerFirstContract(ManagementTests.ItalianClub(data, "ITA_1"));
		Scheduler.Instance.ScheduleCompetitionsAndMatches();
		if (setUp != null)
			setUp(data);
		SaveManager.SaveAllImmediate();
		PlayerPrefs.SetInt("storyline_tutorial_intro", 3);
		PlayerPrefs.Save();
		try
		{
			return Play(Host.DataPath, session, anyExit);
		}
		finally
		{
			PlayerPrefs.DeleteKey("storyline_tutorial_intro");
		}
	}

	// A new game on a fresh data folder: name, nation, height, the welcome story; the career menu's status bar shows him.
	[Fact]
	public void NewGameEndsOnTheCareerMenuWithItsPlayer()
	{
		string log = Play(Path.Combine(Host.DataPath, "newgame-" + Guid.NewGuid().ToString("N")), @"
press MainMenuContent OnButtonNewGamePressed
set PageNewGameContent/setName Marco
set PageNewGameContent/setLastName Rossi
press PageNewGameContent OnNextButtonPressed
press PageNewGameContent/nationSelectedField OnElemSelected PageNewGameContent/nationSelectedField/elemPrefab/grid/SUI
press PageNewGameContent OnNationsGridValueChange
press PageNewGameContent OnNextButtonPressed
press PageNewGameContent OnNextButtonPressed
press PageNewGameContent OnNextButtonPressed
press PopupEventStory NextPressed
press PopupEventStory OkPressed
show
");
		Assert.Contains("states: intro -> loading_main_menu -> pre_main_menu -> main_menu -> new_game_menu -> new_game_menu_init -> game_menu", log);
		Assert.Contains("label StatBarContent/statBarManager/playerName: MARCO", log);
		Assert.Contains("label StatBarContent/statBarManager/playerSurname: ROSSI", log);
	}

	// The main menu's credits roll through their team list to its last entry and stay there; back returns to the main menu.
	[Fact]
	public void CreditsRollToTheirLastEntryAndBack()
	{
		string log = Play(Path.Combine(Host.DataPath, "credits-" + Guid.NewGuid().ToString("N")), @"
press MainMenuContent OnCompanyCreditsButtonPressed
frames 900
show
press StatBarBackButtonMenuContent OnButtonUndoPressed
show
");
		Assert.Contains("label CompanyCreditsMenuContent/title: THANKS\n  label CompanyCreditsMenuContent/subTitle: Players\n  label CompanyCreditsMenuContent/companyTeamInfo/teamLabel0: Every Player\n", log);
		Assert.DoesNotContain("teamLabel1", log);
		Assert.Contains("page: MainMenuContent", log);
	}

	// A personal trainer's training from the training page, its shot aimed between the poles and struck: the end
	// recap tells the success and its reward (the trainer's bonus), and its exit returns to the career menu.
	[Fact]
	public void TrainingPlaysToItsRecapAndBackToTheCareerMenu()
	{
		string log = PlayCareerAfterTheIntro(@"
press MainMenuContent OnButtonContinuePressed
press NavBarContentHome/navBar PagePreviewPressed NavBarContentHome/navBar/mScrollview/Page 4
press PageTrainingContent OnBonusStageStart PersonalTrainer
frames 900
press PopupEventTrainTutorial OkPressed
frames 100
swipe Ball 0 -150
frames 100
swipe Ball 0 0 1
frames 600
show
press PageEndTrainRecapContent OnExitButton PageEndTrainRecapContent
frames 900
show
");
		Assert.Contains("game_menu -> loading_game_mode -> train_start -> train_running -> action -> train_running -> train_end -> loading_game_menu -> game_menu_init -> game_menu", log);
		Assert.Contains("label PageEndTrainRecapContent/titleLabel: ENDTRAINSUCCESS", log);
		Assert.Contains("label PageEndTrainRecapContent/messageLabel: BonusTrainer", log);
	}

	// The coach's row on the relations page starts a relation training, a random skill's level 0: its shot won, the
	// recap tells the success and the page's coach's bar is up by Training.coachIncrease (of 100). The session's shot wins
	// the power, technique, vision and endurance trainings; a control training (its trainer's popup, no tutorial's)
	// takes other taps, so the pick is played again.
	[Fact]
	public void WonRelationTrainingRaisesTheCoachsRelation()
	{
		string log = null;
		for (int i = 0; i < 10 && (log == null || log.Contains("nameLabel: CONTROL")); i++)
			log = PlayCareerAfterTheIntro(@"
press MainMenuContent OnButtonContinuePressed
press NavBarContentHome/navBar PagePreviewPressed NavBarContentHome/navBar/mScrollview/Page 1
press PageStatusMenuContent/PageRelationContentButton OnButtonPressed
show
press PageRelationContent/teamRelationGrid/grid/elemPrefab#1 OnBtPressed
frames 900
show
press PopupEventTrainTutorial OkPressed
frames 100
swipe Ball 0 -30 20
frames 100
swipe Ball 0 0 1 0 1.5
frames 1500
show
press PageEndTrainRecapContent OnExitButton PageEndTrainRecapContent
frames 900
press NavBarContentHome/navBar PagePreviewPressed NavBarContentHome/navBar/mScrollview/Page 1
press PageStatusMenuContent/PageRelationContentButton OnButtonPressed
frames 60
show
", anyExit: true);
		Assert.DoesNotContain("Exception", log);
		Assert.Contains("label PageEndTrainRecapContent/titleLabel: ENDTRAINSUCCESS", log);
		MatchCollection coach = Regex.Matches(log, @"teamRelationGrid/grid/elemPrefab#1/sliderValue/slider: ([\d.]+)\n");
		Assert.Equal(2, coach.Count);
		Assert.Equal(Value(coach[0]) + Utils.Training.coachIncrease / 100f, Value(coach[1]), 3);
	}

	// The relations page from the career menu, its team row's three gauges' popup opened and the first gauge stopped in
	// its win range.
	const string TeamGaugesFirstStopped = @"
press MainMenuContent OnButtonContinuePressed
press NavBarContentHome/navBar PagePreviewPressed NavBarContentHome/navBar/mScrollview/Page 1
press PageStatusMenuContent/PageRelationContentButton OnButtonPressed
answer 0
press PageRelationContent/teamRelationGrid/grid/elemPrefab#2 OnBtPressed
frames 15
press IncreaseRelationPopUp ButtonGamePressed
";

	// The relations page's team and sponsor rows open the three gauges' popup: each tap stops the sweeping gauge (one
	// a second); all three in their win range raise the team's relation by the popup's rewardValue (20 of 100), the
	// sponsor's second gauge stopped late lowers the sponsor's by as much; the popup hides and each bar moves once.
	[Fact]
	public void RelationGaugesWonRaiseAndLostLowerTheBar()
	{
		string log = PlayCareerAfterTheIntro(TeamGaugesFirstStopped + @"frames 15
press IncreaseRelationPopUp ButtonGamePressed
frames 15
press IncreaseRelationPopUp ButtonGamePressed
frames 5
show
frames 120
press PageRelationContent/sponsorRelationGrid/grid/elemPrefab OnBtPressed
frames 15
press IncreaseRelationPopUp ButtonGamePressed
frames 27
press IncreaseRelationPopUp ButtonGamePressed
frames 5
show
frames 120
show
");
		Assert.Matches(@"resultLabel: WinKey(.|\n)*resultLabel: LoseKey", log);
		Assert.Matches(@"elemPrefab#2/sliderValue/slider: 0\.7\n.*\n.*sponsorRelationGrid/grid/elemPrefab/sliderValue/slider: 0\.45\n", log);
	}

	// A gauge left to sweep past its end is scored at its end value, out of the win band: the popup tells the loss, a
	// tap after it throws nothing, and the team's bar goes down by the popup's rewardValue.
	[Fact]
	public void RelationGaugeLeftToSweepIsScoredAtItsEnd()
	{
		string log = PlayCareerAfterTheIntro(TeamGaugesFirstStopped + @"frames 40
press IncreaseRelationPopUp ButtonGamePressed
frames 5
show
frames 120
show
");
		Assert.Contains("slider[1]: [0.25;0.75] - 1\n", log);
		Assert.Contains("resultLabel: LoseKey", log);
		Assert.Contains("elemPrefab#2/sliderValue/slider: 0.3\n", log);
	}

	static float Value(System.Text.RegularExpressions.Match number)
	{
		return float.Parse(number.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
	}

	// The next league match from the stadium page: the match selector, both halves, the end page, the reward and the
	// day's results, back to the career menu.
	const string LeagueMatch = @"
press PageContinueMenuStadiumContent OnPlaySinglePlayer
press PageMatchSelectorContent/matchEventManager/parentGO/NormalEvent(Clone) OnPressed
press PageMatchSelectorContent OnPlayPressed
press PopupSkill YesPressed PopupSkill
frames 300
press PageMatchStartContent OnPlay PageMatchStartContent
frames 20000
press BreakContent OnButtonContinuePressed
frames 20000
show
press PageMatchEndContent OnEndPressed
frames 300
show
press RewardContent OnButtonContinuePressed
frames 600
show
press PageEndDayRecapGameContent OnSecondButton PageEndDayRecapGameContent
frames 900
";

	// The next league match from the match selector, through both halves, the end page, the reward and the day's
	// results, back to the career menu (which a life event's popup may hold in game_menu_init, as the newspaper after
	// a lost match does); the day's results hold the final score.
	[Fact]
	public void LeagueMatchPlaysToTheDayResultsAndBackToTheCareerMenu()
	{
		string log = PlayCareerAfterTheIntro("press MainMenuContent OnButtonContinuePressed\n" + LeagueMatch);
		Assert.Contains("game_menu -> loading_game_mode -> match_start -> commentary", log);
		Assert.Contains("match_end -> match_reward -> loading_game_menu -> game_menu_init", log);
		Assert.Contains("label RewardContent/labelMatchResult: MATCH", log);
		GroupCollection score = Regex.Match(log, @"scoreLabelHome: (\d+)\n.*scoreLabelAway: (\d+)").Groups;
		Assert.Contains("goalsHomeTeam: " + score[1].Value + "\n", log);
		Assert.Contains("goalsAwayTeam: " + score[2].Value + "\n", log);
	}

	// A career on the last week of its league, which the main player's club leads by five wins (the other clubs'
	// matches drawn): his match from the match selector, its end page, the won league's trophy scene (skipped), the
	// reward and the day's results, which hold the score of the week's other match, played when his match ended.
	[Fact]
	public void LastLeagueWeekPlaysTheOtherMatchAndTheWonLeagueItsTrophyScene()
	{
		string log = PlayCareerAfterTheIntro("press MainMenuContent OnButtonContinuePressed\n"
			+ LeagueMatch.Replace("press RewardContent", "press PageWonCupContent OnSkipPress\nframes 300\npress RewardContent"), data =>
		{
			List<FootballManagement.Match> matches = data.GetCompetitionsInstances()["ITAA_inst_year_1".GetHashCode()].GetMatches(1, 1);
			WeekOfYear lastWeek = matches.Max(m => m.matchData.calendarTime);
			foreach (FootballManagement.Match match in matches.FindAll(m => !m.MainPlayerInMatch() && m.matchData.calendarTime != lastWeek))
				MatchPlayer.GetInstance().CompleteMatch(match);
			for (int i = 0; i < 5; i++)
				ManagementTests.WinMainPlayersNextMatch();
		});
		Assert.Contains("match_end -> check_competition_won -> match_reward", log);
		Assert.Equal(2, Regex.Matches(log, @"goalsHomeTeam: \d+\n").Count);
	}

	// A season is played in one sitting: after a league match and its day's results, the stadium page's next league
	// match plays in the same run (its commentary's lines are the pool's again: the match's groups are flushed on the way
	// back to the menu and loaded anew), and each week's day results hold the scores of its two matches. The life event
	// that may come on the career page between them (at random; it holds the page in game_menu_init until it is
	// answered) is refused, in two taps where its text is still being typed; a tap on a popup that did not come finds
	// nothing, so the run's exit code is not read, but no script may throw.
	[Fact]
	public void TwoLeagueMatchesPlayInARow()
	{
		string answer = string.Concat(new[] { "PopupEventSimple", "PopupEventNewspaper", "PopupEventChooseWithCharaMenu" }.Select(p => "press " + p + " NoPressed\npress " + p + " NoPressed\n"));
		string log = PlayCareerAfterTheIntro("press MainMenuContent OnButtonContinuePressed\n" + LeagueMatch + answer
			+ "press NavBarContentHome/navBar PagePreviewPressed NavBarContentHome/navBar/mScrollview/Page 0\n" + LeagueMatch, anyExit: true);
		Assert.DoesNotContain("Exception: ", log);
		Assert.Equal(2, Regex.Matches(log, "match_end -> match_reward -> loading_game_menu -> game_menu_init").Count);
		Assert.Equal(4, Regex.Matches(log, @"PageEndDayRecapGameContent/matches/grid/\d+th/goalsHomeTeam: \d+\n").Count);
	}

	// The tutorial that a new game starts, from the shoes shop through its three shots, three passes to a teammate and
	// the last shot, each aimed with a swipe and its story passed with taps, to its end story, whose club contract
	// saves the career: back to the career menu, and a second start continues that career.
	[Fact]
	public void TutorialPlaysToItsEndAndTheNextStartContinuesTheCareer()
	{
		Func<string, string> shot = length => "swipe Ball 0 " + length + " 20\nframes 100\nswipe Ball 0 0 1\nframes 1500\n";
		string story = "press PopupEventStory NextPressed\npress PopupEventStory NextPressed\npress PopupEventStory OkPressed\nframes 300\n";
		string dataFolder = Path.Combine(Host.DataPath, "tutorial-" + Guid.NewGuid().ToString("N"));
		string log = Play(dataFolder, @"
press MainMenuContent OnButtonNewGamePressed
set PageNewGameContent/setName Marco
set PageNewGameContent/setLastName Rossi
set PageNewGameContent/setShirtNum 9
press PageNewGameContent OnNextButtonPressed
press PageNewGameContent/nationSelectedField OnElemSelected PageNewGameContent/nationSelectedField/elemPrefab/grid/SUI
press PageNewGameContent OnNationsGridValueChange
press PageNewGameContent OnNextButtonPressed
set PageNewGameContent/heightSlider 0.8
press PageNewGameContent OnHeightValueChange
press PageNewGameContent OnNextButtonPressed
press PageNewGameContent OnNextButtonPressed
frames 300
press PopupEventStory NextPressed
press PopupEventStory OkPressed
frames 300
press PopupEventStory NextPressed
press PopupEventStory OkPressed
press PopupEventStory OkPressed
press ShopMenuContent OnButtonBuyWithMoneyPressed
frames 300
press PopupEventStory OkPressed
press PopupEventStory OkPressed
frames 600
press PopupEventStory OkPressed
press PopupEventStory OkPressed
" + shot("-30") + shot("-10.2") + shot("-10.2") + story + shot("-30") + story + shot("-30") + story + shot("-30") + story
			+ "press PopupEventStory OkPressed\nframes 300\n" + shot("-10.2") + story + story + "frames 900\npress PopupEventStory OkPressed\n");
		Assert.Contains("ShowPopup: TutorialIntroEventStep1_1", log);
		Assert.Contains("ShowPopup: TutorialIntroEventStep4_1", log);
		Assert.Contains("CompleteEvent: TutorialIntroEvent_End", log);
		Assert.Contains("tutorial_end -> loading_game_menu -> game_menu_init -> game_menu", log);
		log = Play(dataFolder, "press MainMenuContent OnButtonContinuePressed\nframes 300\nshow\n");
		Assert.Contains("states: intro -> loading_main_menu -> pre_main_menu -> main_menu -> game_menu_init -> game_menu", log);
		Assert.Contains("label StatBarContent/statBarManager/playerSurname: ROSSI", log);
	}

	// The effects' volume and mute set on the options page at one start are shown by the page at the next start, which
	// saves them again as it closes with no change.
	[Fact]
	public void OptionsSetOnOneStartAreKeptAtTheNext()
	{
		string dataFolder = Path.Combine(Host.DataPath, "options-" + Guid.NewGuid().ToString("N"));
		Play(dataFolder, @"
press MainMenuContent OnButtonOptionsPressed
set OptionsMenuContent/GameFXVolume 0.4
press OptionsMenuContent OnGameFXVolumeChanged
set OptionsMenuContent/GameFXCheckbox true
press OptionsMenuContent OnGameFXMuteChanged
press StatBarBackButtonMenuContent OnButtonUndoPressed
");
		Play(dataFolder, "press MainMenuContent OnButtonOptionsPressed\npress StatBarBackButtonMenuContent OnButtonUndoPressed\n");
		string prefs = File.ReadAllText(Path.Combine(dataFolder, "PlayerPrefs.json"));
		Assert.Contains("\"GameFxMuted\":[\"i\",\"0\"]", prefs);
		Assert.Contains("\"GameFxVolume\":[\"f\",\"0.4\"]", prefs);
	}
}
