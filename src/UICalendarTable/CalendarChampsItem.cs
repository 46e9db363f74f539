/*
 * Displays one calendar row: week, team names, competition sprite and both scores. Both scores are
 * coloured by the result as seen from the player's team. Awake registers the text labels in the
 * base TableItem's labels array.
 */
using UnityEngine ;

namespace UICalendarTable
{
	public class CalendarChampsItem : TableItem
	{
		[SerializeField]
		private UILabel week ;
		
		[SerializeField]
		private UILabel homeTeamName ;
		
		[SerializeField]
		private UILabel awayTeamName ;
		
		[SerializeField]
		private UISprite competition ;
		
		[SerializeField]
		private UILabel homeTeamScore ;
		
		[SerializeField]
		private UILabel awayTeamScore;
		
		public bool upperCase = true;
		
		public Color matchWon	= Color.green;
		public Color matchLost	= Color.red;
		public Color matchDraw	= Color.yellow;

		void Awake()
		{
			// The base Awake runs first; the labels array is then filled in a fixed order (week,
			// home, away, home score, away score), and the competition sprite is not included.
			base.Awake() ;

			labels = new UILabel[ 5 ] ;
			labels[0] = week ;
			labels[1] = homeTeamName ;
			labels[2] = awayTeamName ;
			labels[3] = homeTeamScore ;
			labels[4] = awayTeamScore ;
		}

		void OnDestroy()
		{
			this.week = null ;
			this.homeTeamName = null ;
			this.awayTeamName = null ;
			this.competition = null ;
			this.awayTeamScore = null ;
			this.homeTeamScore = null ;
			
			// Own references are cleared before the base cleanup runs.
			base.OnDestroy() ;
		}

		public void setWeek( int nWeek)
		{
			this.week.text = nWeek.ToString() ;
		}

		public void setCompetition( string nSpriteName )
		{
			this.competition.spriteName = nSpriteName ;
		}

		public void setHomeTeamName( string nHomeTeamName )
		{
			// With upperCase on, names are upper-cased using the current culture.
			if ( upperCase )
			{
				homeTeamName.text = nHomeTeamName.ToUpper();
			}
			else
			{
				homeTeamName.text = nHomeTeamName;
			}
		}
		
		public void setAwayTeamName( string nAwayTeamName )
		{
			if ( upperCase )
			{
				awayTeamName.text = nAwayTeamName.ToUpper() ;
			}
			else
			{
				awayTeamName.text = nAwayTeamName;
			}
		}

		public void setScore(int nHomeTeamScore, int nAwayTeamScore )
		{
			this.homeTeamScore.text = nHomeTeamScore.ToString() ;
			this.awayTeamScore.text = nAwayTeamScore.ToString() ;
		}
		
		/// <summary>
		/// Example: winner 7 and loser 3 show won for player 7 and lost for player 3. Equal IDs,
		/// such as 5 and 5, show a draw for any player.
		/// </summary>
		public void setResultColor(int winnerID, int loserID, int playerTeamID)
		{
			Color color;
			
			if ( winnerID == loserID )
			{
				color = matchDraw;
			}
			else if ( winnerID != playerTeamID )
			{
				color = matchLost;
			}
			else
			{
				color = matchWon;
			}
			
			homeTeamScore.color = color;
			awayTeamScore.color = color;
		}
	}
}
