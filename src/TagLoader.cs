/*
 * Turns placeholder tags such as "<CLUB_TEAM>" into display text read from game singletons, then
 * records each tag-to-text pair in the caller's dictionary. The array overload calls the
 * single-tag Load once per entry. That Load chooses the text in a switch and passes it to Fill,
 * which stores the pair only when the tag appears in the available-tags array.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using FootballManagement;
using LifeEvents;
using Utils;

public static class TagLoader {
	
	/// <summary>
	/// Tags are handled in array order; a tag listed twice that is also available throws
	/// ArgumentException on its second Dictionary.Add.
	/// </summary>
	public static void Load(string[] tagsToLoad, ref Dictionary<string, string> mLabelTagEntry, ref string[] avaibleTags) {
		for (int i = 0; i < tagsToLoad.Length; i++) {
			string tag = tagsToLoad[i];
			Load (tag, ref mLabelTagEntry, ref avaibleTags);
		}
	}
	
	public static void Load(string tagToLoad, ref Dictionary<string, string> mLabelTagEntry, ref string[] avaibleTags) {
		String tag = tagToLoad;
		// Text starts as the tag itself, so unknown tags, and team cases whose lookup returns
		// null, map the tag to itself.
		String text = tagToLoad;
		switch (tagToLoad) {
			
		case "<NAME>":
			text = ManagementDataManager.GetInstance().MainPlayer.Data.Surname;
		break;

		case "<CLUB_TEAM>":
			if (LifeEventsUtils.GetPlayerClubTeam() != null) 
			{
				text = LifeEventsUtils.GetPlayerClubTeam().Data.Name;
			}
		break;

		case "<NATIONAL_TEAM>":
			if (LifeEventsUtils.GetPlayerNationalTeam() != null) 
			{
				text = LifeEventsUtils.GetPlayerNationalTeam().Data.Name;
			}
		break;

		case "<LAST_LEAGUE_WINNER>":
			if (LifeEventsUtils.GetLastLeagueWinner() != null) 
			{
				text = LifeEventsUtils.GetLastLeagueWinner().Data.Name;
			}
		break;

		case "<LAST_INTERNATIONAL_WINNER>":
			if (LifeEventsUtils.GetLastInternationalWinner() != null) 
			{
				text = LifeEventsUtils.GetLastInternationalWinner().Data.Name;
			}
		break;
			
		case "<END_COMPETITION_LEAGUE_NAME>":
			text = LifeEventsUtils.GetEndCompetitionLeagueName();
		break;

		case "<END_COMPETITION_NEXT_LEAGUE_NAME>":
			text = LifeEventsUtils.GetEndCompetitionNextLeagueName();
		break;
			
		case "<END_COMPETITION_CUP_NAME>":
			text = LifeEventsUtils.GetEndCompetitionCupName();
		break;

		case "<END_COMPETITION_LEAGUE_TEAM_RANKING>":
			text = LifeEventsUtils.GetEndCompetitionLeagueTeamRanking().ToString();
		break;

		case "<END_COMPETITION_TEAM_NAME>":
			text = LifeEventsUtils.GetEndCompetitionTeamName();
		break;
			
		case "<COUNTRY>":
			if (LifeEventsUtils.GetPlayerNationalTeam() != null) 
			{
				text = LifeEventsUtils.GetPlayerNationalTeam().Country.Data.Name;
			}
		break;

		case "<TRAINING_POINTS>":
			// Falls back to "0" without points-training info; the next line wraps the number in
			// NGUI colour markup, green then back to white.
			text = (ScheduledEnhancedTraining.Instance.GetPointsTrainingInfo() != null ? ScheduledEnhancedTraining.Instance.GetPointsTrainingInfo().NeededPoints.ToString() : "0");
            text = "[00FF00]" + text + "[FFFFFF]";
		break;

		case "<TRAINING_KICKS>":
			// Shows one more than the extra kicks, e.g. 2 extra kicks display as "3".
			text = (ScheduledEnhancedTraining.Instance.GetExtraKicks()+1).ToString();
			text = "[00FF00]" + text + "[FFFFFF]";
		break;

		case "<PRIZE_AMOUNT>":
            ChallengePrize ch = Utils.ChallengeTraining.GetPrize(ManagementDataManager.GetInstance().MainPlayer.Data.CurrentChallengePrize);
			text = "[00FF00]"+ ch.GetCommand().GetParam().Amount.ToString() +"[FFFFFF]";
		break;

		case "<TRAINING_PRIZE>":
			ChallengePrize po = Utils.Training.GetPrize();
			// The prize name serves as a localization key, not as the shown text.
			text = LanguageLabelManager.Instance().GetText(po.name);	
			break;
			
		default:	break;
		}
		
		Fill(tag, text, ref mLabelTagEntry, ref avaibleTags);
	}
	
	/// <summary>
	/// Unavailable tags are dropped silently, although their text was already computed.
	/// </summary>
	private static void Fill(String tagToLoad, String textToLoad, ref Dictionary<string, string> mLabelTagEntry, ref string[] avaibleTags) {
		if (Contains(tagToLoad, ref avaibleTags)) {
			mLabelTagEntry.Add(tagToLoad, textToLoad);
		}
	}
	
	private static bool Contains(String tagToLoad, ref string[] avaibleTags) {
		bool found = false;
		
		// Exact, case-sensitive linear search that stops at the first match; an empty array
		// matches nothing.
		for (int i = 0; !found && i < avaibleTags.Length; i++) {
			if (avaibleTags[i] == tagToLoad) found = true;
		}
		
		return found;
	}
}
