/*
 * A table row that shows a year, a team name, a competition name and a rank. Awake puts the four
 * labels into the base class's labels array in that order. The team name is shown in upper case
 * unless upperCase is off.
 */
using UnityEngine;

public class TeamCompetitionItem : TableItem {
	[SerializeField] private UILabel year, teamName, competitionName, rank;
	public bool upperCase = true;
	
	void Awake() {
		base.Awake();
		
		labels = new UILabel[4];
		
		labels[0] = year;
		labels[1] = teamName;
		labels[2] = competitionName;
		labels[3] = rank;
	}
	
    /// <summary>
    /// Clears the label references before the base class's own cleanup.
    /// </summary>
    void OnDestroy() {
		year = null;
		teamName = null;
		competitionName = null;
		rank = null;
		
		base.OnDestroy();
	}
	
	public void SetYear(int nYear) {
		year.text = nYear.ToString();
	}
	public void SetTeamName(string nTeamName) {
		if(upperCase) {
			teamName.text = nTeamName.ToUpper();
		} else {
			teamName.text = nTeamName;
		}
	}
	public void SetCompetitionName(string nCompetitionName) {
		competitionName.text = nCompetitionName;
	}
	public void SetRank(int nRank) {
		rank.text = nRank.ToString();
	}
}
