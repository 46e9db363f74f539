/*
 * Shows a recap of one match week: a title built from the competition of MatchPlayer's
 * ActiveMatchInPlay, and a grid with one row per match of that week. Activation shows the object,
 * fills the title, then clears and rebuilds the grid, and setDatasPerUIMatch fills each row from
 * team, ranking and score data. The content id is the hash code of contentIdName, which falls back
 * to the class name when left empty. The play handler opens the match recap menu when the player
 * has credits, or the credits screens when not.
 */
using UnityEngine;
using System.Collections.Generic;
using FootballManagement;


namespace UIMenu
{
    public class PageDayRecapContent : IMenuContent 
    {   
        public UILabelLocalized leagueLabel;
        public UILabel weekLabel;
		
		/// <summary>
		/// Cleared in Dealloc; the grid itself is built from a local list in
		/// CreateAndFillMatchList, not from this field.
		/// </summary>
		protected List<Match> currentWeekMatches; 
		
		[SerializeField]
		protected UIMatchGrid matches;
		
		/// <summary>
		/// Two position labels, used at index 0 and 1. setDatasPerUIMatch overwrites both for every
		/// row, so after the grid is built they hold the text chosen for the last match processed.
		/// </summary>
		public UILabel[] posUI;
		
		//-----------------------------------------------
        protected override void InternalUnLoadTexture() { AtlasLoader.UnloadContent("PageDayRecapContent"); }
        protected override void InternalLoadTexture()   { AtlasLoader.LoadContent("PageDayRecapContent", OnTextureLoadRequestCompleted); }
		
		
        //-----------------------------------------------
        public override void Dealloc()
        {
            // Drops the list reference before the base teardown runs.
            currentWeekMatches = null;

            base.Dealloc();
        }
        //-----------------------------------------------
        protected override void InternalStart()
        {
        }
		//-----------------------------------------------
        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
            ManageButtonsUI();
            // Title and grid both read ActiveMatchInPlay, so they always describe the same
            // competition and week.
            FillTitle();
            CreateAndFillMatchList();
			
        }
		//-----------------------------------------------
		protected override void InternalInitialDeactivate()
		{
		}
		//-----------------------------------------------
		protected override void InternalDeactivate()
		{
			gameObject.SetActive( false );
		}
        //-----------------------------------------------
        protected override void RegisterMenuContentId()
        {
            // A name set in the inspector is kept; only an empty name falls back to the class
            // name. Other menus reach this content through the same hash, as OnPlayPressed does
            // with "CreditsMenuContent".GetHashCode().
            if( contentIdName == string.Empty )
            {
                contentIdName = "PageDayRecapContent";
            }

            contentId = contentIdName.GetHashCode();
        }
        //-----------------------------------------------
		private void OnPlayPressed(GameObject sender)
		{
            PlayClick();
            // With credits, the configured match recap menu is shown through the undo-pushing
            // call. Without credits, the stat bar, credits and back-button contents are shown the
            // same way, hiding everything else.
            if (GameLogic.GameInfo.HasCredits())
            {				
                UIController.Menu.ShowContentsPushUndoAndHideAll(
					    StaticConf.Game.MenuConfiguratorId.ConfMatchRecap	
					  );				
            }
            else
            {
				UIController.Menu.ShowContentsPushUndoAndHideAll(new int[]{
						"StatBarContent".GetHashCode(),
						"CreditsMenuContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode()
						});	
            }            
		}
		//-----------------------------------------------
		private void ManageButtonsUI()
		{   
		}
        //-----------------------------------------------
		private void ReturnToMenu()
		{
            PlayClick();            
			UIController.Menu.ShowContentsAndHideAll( StaticConf.Game.MenuConfiguratorId.ConfContinueMenuStadium );            
		}

        //-----------------------------------------------
        protected void FillTitle()
        {
			MatchInPlayManagementData data = MatchPlayer.GetInstance().ActiveMatchInPlay;
			FootballManagement.Match match = data.match;
						
			string leagueTitle = string.Empty;
			
			// League competitions get a country prefix, for example "Country - League". Every
			// other macro type shows only the competition name.
			if (match.competition.Competition.MacroType == CompetitionMacroType.League)
			{
				leagueTitle = leagueTitle 
            	    + ManagementDataManager.GetInstance().GetCountryById(match.competition.Competition.CountryId).Data.Name
            	    + " - ";
			}
			leagueTitle = leagueTitle + match.competition.Competition.Name;
			
            leagueLabel.text = leagueTitle;
            // Upper-casing is applied after the text is set, so it covers the country prefix as
            // well.
            if(leagueLabel.upperCase)
                leagueLabel.text = leagueLabel.text.ToUpper();

            // For example "Week" and week 12 produce "WEEK 12". The label is always upper-cased,
            // regardless of any flag.
            weekLabel.text = ( LanguageLabelManager.Instance().GetText("week") + " " + match.matchData.calendarTime.week.ToString() ).ToUpper();

        }
        //-----------------------------------------------
		protected void CreateAndFillMatchList()
		{
			//Recuperación de los partidos de la semana --------------
			MatchInPlayManagementData data = MatchPlayer.GetInstance().ActiveMatchInPlay;
			FootballManagement.Match match = data.match;
			WeekOfYear week = match.matchData.calendarTime;
			
			// Every match that PageDayRecapUtils finds for the calendar week of the active match.
			List<Match> weekMatches = PageDayRecapUtils.GetWeekMatches(week);
			//---------------------------------------------------------
			
			
			CleanMatchList();
			
			for (int i=0; i <  weekMatches.Count; i++)
			{
				UIMatchElem item = matches.AddElem().GetComponent<UIMatchElem>();
				
				setDatasPerUIMatch(weekMatches[i], item);
			}
			
			// Repositioning once after all rows are added lays the grid out in a single pass.
			matches.Reposition();
		}
		//---------------------------------------------------------
		private void setDatasPerUIMatch(Match nMatch, UIMatchElem nUItem)
		{
			Team homeTeam = ManagementDataManager.GetInstance().GetTeamById(nMatch.matchData.homeTeamId, TeamNotFoundReaction.LoadTeamsAsset);
			Team awayTeam = ManagementDataManager.GetInstance().GetTeamById(nMatch.matchData.awayTeamId, TeamNotFoundReaction.LoadTeamsAsset);
			
			// Tells the row whether the main player's team is the home side, the away side, or
			// neither.
			bool isHomeMainTeam = homeTeam.MainPlayerPlaysHere();
			bool isAwayMainTeam = awayTeam.MainPlayerPlaysHere();
			
			FootballManagement.Match mainTeamMatch = PageDayRecapUtils.GetMatchInPlay().match;
			// Rankings are looked up against the main team's match in play. A value of -1 means no
			// ranking, and the check below relies on that.
			int homeTeamRanking = PageDayRecapUtils.GetTeamRanking(mainTeamMatch, nMatch.matchData.homeTeamId);
			int awayTeamRanking = PageDayRecapUtils.GetTeamRanking(mainTeamMatch, nMatch.matchData.awayTeamId);
			
	        // -1 marks a score not yet known: only a match whose open flag is false passes its
	        // real goals to the row.
	        int homeGoals = -1;
	        int awayGoals = -1;
	        if (!nMatch.matchData.open)
	        {
	            homeGoals = nMatch.matchData.goalsHomeTeam;
	            awayGoals = nMatch.matchData.goalsAwayTeam;
	        }
			
			// If either team has no ranking, both position labels are blanked; otherwise both show
			// the localized "Position" text.
			if (homeTeamRanking == -1 || awayTeamRanking == -1)
			{
				posUI[0].text = string.Empty;
				posUI[1].text = string.Empty;
			}
			else
			{
				posUI[0].text = LanguageLabelManager.Instance().GetText("Position");
				posUI[1].text = LanguageLabelManager.Instance().GetText("Position");
			}
			
			nUItem.SetInfo(homeTeam.Data.Name, homeTeamRanking, isHomeMainTeam,
						  awayTeam.Data.Name, awayTeamRanking, isAwayMainTeam,
						  homeGoals, awayGoals);
			
			// A second-leg row also shows the first-leg score taken from its twin match. Any other
			// leg passes -1, -1 so the row has no first-leg result.
			if (nMatch.matchData.leg == CompetitionLeg.Second)
			{
				nUItem.SetFirstLegResults(nMatch.FirstLegTwinMatch.matchData.goalsHomeTeam, nMatch.FirstLegTwinMatch.matchData.goalsAwayTeam);
			}
			else
			{
				nUItem.SetFirstLegResults(-1, -1);
			}
		}


        //---------------------------------------------------------
        protected void CleanMatchList()
        {
            // Repositioning after the clear collapses the layout before the new rows arrive.
            matches.CleanElems();
            matches.Reposition();
        }
		//---------------------------------------------------------
    }
}
