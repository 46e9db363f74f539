/*
 * Holds serialized groups, each with a title, a subtitle and a list of team names. It writes the
 * chosen group's names into a fixed set of labels. The labels are cleared first, so any labels
 * beyond that group's team count stay empty.
 */
using UnityEngine ;
using System.Collections.Generic ;

using FootballManagement ;

public class CompanyTeams : MonoBehaviour
{
	
	[SerializeField]
	private team_info[] teamInfo ;
	
	[SerializeField]
	private UILabel[] teamLabel ;

	
	public void CleanTeamLabel()
	{
		for ( int i = 0 ; i < teamLabel.Length ; ++i )
		{
			teamLabel[i].text = string.Empty ;
		}
	}
	
	public void ShowTeam( int index )
	{
		CleanTeamLabel() ;
		Fill( index ) ;
	}
	
	
	private void Fill( int index )
	{
		// index must be within teamInfo, and the group cannot list more teams than there are
		// labels.
		team_info info = teamInfo[ index ] ;
		for ( int i = 0 ; i < info.GetTeamLength() ; ++i )
		{
			string teamName = info.GetTeamName(i) ;
			teamLabel[i].text = teamName ;
		}
	}
	
	public string GetTeamTitle( int index )
	{
		// The title is upper-cased with the current culture's rules.
		return (teamInfo[ index ].GetTitle()).ToUpper() ;
	}
    
    public string GetTeamSubTitle( int index )
	{
		return teamInfo[ index ].GetSubtitle() ;
	}
    
    public int GetSize()
    {
        return teamInfo.Length ;
    }
	
	[System.Serializable]
	public struct team_info
	{
		[SerializeField]
		private string title ;
        
        [SerializeField]
        private string subtitle;

		[SerializeField]
		private List<string> teamName ;
		
		
		public int GetTeamLength()
		{
			return teamName.Count ;
		}
		
		public string GetTeamName( int index )
		{
			return teamName[ index ] ;
		}
		
		public string GetTitle()
		{
			return  title ;
		}
        
        public string GetSubtitle()
		{
			return  subtitle ;
		}
	}
}
