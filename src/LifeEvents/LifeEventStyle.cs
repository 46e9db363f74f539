/*
 * Display styles for life events; Default is 0.
 */
namespace LifeEvents {
	public enum LifeEventStyle { Default, Newspaper, Story, Indicator, IndicatorAndStory, CharacterWithChoose, TicketQuest, TrainTutorial, WinCompetition }
}
