using FootballManagement;
using LifeEvents;
using UnityEngine;
using Xunit;
using Outcome = MatchSimulator.StaticConf.ID.Outcome;

// The tutorial and intro story as the tutorial mode joins them: PluginMatchEventsSetup adds the scheduled
// tutorial's events (LifeEventsMatchEventsConfigurator) as the PluginTutorial extractor, GamePluginMatchEvents
// writes each program step's tag and outcome to the life-events cache, FSMStateTutorialStart and the plugin
// extract there, and a page's OK applies its choice (as LifeEventsManager.CompleteEvent does for the popup).
public class StoryTests
{
	static readonly int PluginTutorial = StaticConf.LifeEvents.ExtractorId.PluginTutorial;

	// A career (its main player, as a new game makes it) in the tutorial_start state, intro storyline at 1.
	static void CareerInTutorialStart()
	{
		TrainingTests.MainPlayer();
		FSM.Instance.Init();
		if (!FSM.Instance.System.IsInitialized() || FSM.Instance.CurrentState.stateID != "tutorial_start")
			FSM.Instance.System.Init("tutorial_start", new FSMConsistencyCheck());
		LifeEventsCache.Clear();
		PlayerPrefs.SetInt("storyline_tutorial_intro", 1);
	}

	static void ProgramStep(string tag, int outcome)
	{
		LifeEventsCache.SetKey("tutorial_match_program_tag", tag);
		LifeEventsCache.SetKey("tutorial_match_program_required_outcome", new int[] { Outcome.goal });
		LifeEventsCache.SetKey("tutorial_match_last_action_outcome", outcome);
	}

	// The page the tutorial extractor gives now, accepted with its OK; null when none is due.
	static string AcceptNext()
	{
		LifeEvent[] events;
		if (LifeEventsManager.Instance.ExtractEventFrom(PluginTutorial, out events) != LifeEventsError.Available)
			return null;
		LifeEventInfo info = events[0].GetInfo();
		events[0].ApplyChoice(info.Choices[0]);
		return events[0].EventID;
	}

	// The opening page once at tutorial_start, then for each program step the page of its outcome: a
	// missed shot explains again, the goal's page shows once.
	[Fact]
	public void TutorialMatchOpensOnceThenExplainsEachStepByItsOutcome()
	{
		CareerInTutorialStart();
		LifeEventsManager.Instance.AddExtractor(PluginTutorial, 0, new LifeEventsExtractor(new LifeEventsMatchEventsConfigurator(0),
			1f, ExtractorType.SingleExtractor, RegroupType.RegroupPriority), true);
		try
		{
			Assert.Equal("TutorialIntroEvent_Begin", AcceptNext());
			Assert.Null(AcceptNext());

			ProgramStep("step0", Outcome.goalpost);
			Assert.Equal("TutorialIntroEventStep0_0", AcceptNext());
			Assert.Equal("TutorialIntroEventStep0_0", AcceptNext());
			ProgramStep("step0", Outcome.goal);
			Assert.Equal("TutorialIntroEventStep0_1", AcceptNext());
			Assert.Null(AcceptNext());
		}
		finally
		{
			LifeEventsManager.Instance.RemoveExtractor(PluginTutorial);
		}
	}

	// The last intro step's OK moves the storyline from 2 to 3, but never lowers a further progress.
	[Fact]
	public void IntroStepAdvancesTheStorylineOnlyForward()
	{
		CareerInTutorialStart();
		var step = new StoryIntroEvents.StoryIntroStep3_0();

		PlayerPrefs.SetInt("storyline_tutorial_intro", 2);
		LifeEventInfo info = step.GetInfo();
		step.ApplyChoice(info.Choices[0]);
		Assert.Equal(3, PlayerPrefs.GetInt("storyline_tutorial_intro"));

		PlayerPrefs.SetInt("storyline_tutorial_intro", 5);
		step.ApplyChoice(info.Choices[0]);
		Assert.Equal(5, PlayerPrefs.GetInt("storyline_tutorial_intro"));
		PlayerPrefs.DeleteKey("storyline_tutorial_intro");
	}
}
