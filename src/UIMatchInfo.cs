/*
 * Fills a match header with the two team names, the versus text and, when wired in the editor,
 * each team's rank; a missing rank label is skipped. Awake disables the behaviour, but SetInfo is
 * a plain call and still works while it is disabled.
 */
using UnityEngine;

public class UIMatchInfo : MonoBehaviour
{
	[SerializeField]
	private UILabel homeTeam;

	[SerializeField]
	private UILabel opponentTeam;

	[SerializeField]
	private UILabel homeLeagueRank;

	[SerializeField]
	private UILabel oppponentLeagueRank;

	[SerializeField]
	private UILabel vsLabel;

	private void Awake()
	{
		enabled = false;
	}

	public void SetInfo( string iHomeTeamName, string iHomeTeamRank, string iOpponentTeamName, string iOpponentTeamRank, string iVsLabel )
	{
		this.homeTeam.text = iHomeTeamName;
		this.opponentTeam.text = iOpponentTeamName;
		this.vsLabel.text = iVsLabel;
		if( homeLeagueRank != null )
		{
			this.homeLeagueRank.text = iHomeTeamRank;
		}
		if( oppponentLeagueRank != null )
		{
			this.oppponentLeagueRank.text = iOpponentTeamRank;
		}
	}
}
