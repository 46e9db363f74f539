/*
 * A table row that shows a year, a club name, caps, goals, assists and man-of-the-match count.
 * Awake puts the six labels into the base class's labels array in that order. The club name is
 * shown in upper case unless upperCase is off, and the other values are shown as plain integers.
 */
using UnityEngine;

public class TeamStatsItem : TableItem {
	[SerializeField] private UILabel year, clubName, caps, goals, assists, manOfTheMatch;
	public bool upperCase = true;
	
	void Awake() {
		base.Awake();
		
		labels = new UILabel[6];
		
		labels[0] = year;
		labels[1] = clubName;
		labels[2] = caps;
		labels[3] = goals;
		labels[4] = assists;
		labels[5] = manOfTheMatch;
	}
	
    /// <summary>
    /// Clears the label references, then runs the base class's cleanup.
    /// </summary>
    void OnDestroy() {
		year = null;
		clubName = null;
		caps = null;
		goals = null;
		assists = null;
		manOfTheMatch = null;
		
		base.OnDestroy();
	}
	
	public void SetYear(int nYear) {
		year.text = nYear.ToString();
	}
	public void SetClubName(string nClubName) {
		if(upperCase) {
			clubName.text = nClubName.ToUpper();
		} else {
			clubName.text = nClubName;
		}
	}
	public void SetCaps(int nCaps) {
		caps.text = nCaps.ToString();
	}
	public void SetGoals(int nGoals) {
		goals.text = nGoals.ToString();
	}
	public void SetAssists(int nAssists) {
		assists.text = nAssists.ToString();
	}
	public void SetManOfTheMatch(int nManOfThematch) {
		manOfTheMatch.text = nManOfThematch.ToString();
	}
}
