/*
 * Variant of the day recap that shows the previous match week: the title and rows come from
 * MatchPlayer's PreviousActiveMatchInPlay and PageDayRecapUtils.GetPrevMatchWeekMatches.
 * FillTitle, CreateAndFillMatchList and setDatasPerUIMatch here hide the base methods of the same
 * names rather than overriding them. The overriding InternalActivate below therefore calls these
 * versions, while code compiled in the base class still calls its own. This class also writes a
 * phase-and-week line and skips the base ManageButtonsUI call.
 */
using UnityEngine;
using System.Collections.Generic;
using FootballManagement;


namespace UIMenu
{
    public class PageEndDayRecapContent : PageDayRecapContent 
    {                   
        /// <summary>
        /// Receives the competition phase name followed by the week, for example phase "Round 1" in
        /// week 3 gives "ROUND 1 WEEK 3".
        /// </summary>
        [SerializeField]
    	private UILabelLocalized	phaseCompetitionTitle;
		
		//-----------------------------------------------
        protected override void InternalUnLoadTexture() { AtlasLoader.UnloadContent("PageEndDayRecapContent"); }
        protected override void InternalLoadTexture() { AtlasLoader.LoadContent("PageEndDayRecapContent", OnTextureLoadRequestCompleted); }
		
		
        //-----------------------------------------------
        public override void Dealloc()
        {
            base.Dealloc();
        }
		
		protected override void InternalActivate()
        {
            gameObject.SetActive(true);
            // Both calls bind to this class's hiding versions, so the page shows the previous
            // match week.
            FillTitle();
            CreateAndFillMatchList();
        }
        //-----------------------------------------------
        protected override void RegisterMenuContentId()
        {
            if( contentIdName == string.Empty )
            {
                contentIdName = "PageEndDayRecapContent";
            }

            contentId = contentIdName.GetHashCode();
        }
		//-----------------------------------------------
		private void OnSecondButton(GameObject sender)
		{
            // If the home nav bar is registered, its initial page is reset to 0 before the
            // continue menu is shown.
            NavBarContentHome navbar = UIController.Menu.GetMenuContent<NavBarContentHome>("NavBarContentHome".GetHashCode());
            if( navbar != null )
            {
                navbar.SetInitialPageToShow( 0 );
            }

			UIController.Menu.ShowContentsAndHideAll( StaticConf.Game.MenuConfiguratorId.ConfContinueMenuStadium );  
        }
		//-----------------------------------------------

		
        //-----------------------------------------------
        protected void FillTitle()
        {
            Match match = MatchPlayer.GetInstance().PreviousActiveMatchInPlay;
            string leagueTitle = string.Empty;
            // With no previous match, the league label becomes the empty string and
            // phaseCompetitionTitle keeps whatever text it had.
            if (match != null)
            {
                if (match.competition.Competition.MacroType == CompetitionMacroType.League)
                {
                    leagueTitle = leagueTitle
                        + ManagementDataManager.GetInstance().GetCountryById(match.competition.Competition.CountryId).Data.Name
                        + " - ";
                }
                leagueTitle = leagueTitle + match.competition.Competition.Name;

                string jornadaName = (LanguageLabelManager.Instance().GetText("week") + " " + match.matchData.calendarTime.week.ToString()).ToUpper();
                // jornadaName is already upper-case; the whole phase-plus-week string is
                // upper-cased again to cover the phase name.
                phaseCompetitionTitle.text = (match.CompetitionPhase.name + " " + jornadaName).ToUpper();
            }
            leagueLabel.text = leagueTitle;
            if (leagueLabel.upperCase)
                leagueLabel.text = leagueLabel.text.ToUpper();


        }
        //-----------------------------------------------
        protected void CreateAndFillMatchList()
        {
            //Recuperación de los partidos de la semana --------------
            List<Match> weekMatches = PageDayRecapUtils.GetPrevMatchWeekMatches();
            //---------------------------------------------------------

            CleanMatchList();

            for (int i = 0; i < weekMatches.Count; i++)
            {
                UIMatchElem item = matches.AddElem().GetComponent<UIMatchElem>();

                setDatasPerUIMatch(weekMatches[i], item);
            }

            matches.Reposition();
        }
        //---------------------------------------------------------
        protected void setDatasPerUIMatch(Match nMatch, UIMatchElem nUItem)
        {
            Team homeTeam = ManagementDataManager.GetInstance().GetTeamById(nMatch.matchData.homeTeamId, TeamNotFoundReaction.LoadTeamsAsset);
            Team awayTeam = ManagementDataManager.GetInstance().GetTeamById(nMatch.matchData.awayTeamId, TeamNotFoundReaction.LoadTeamsAsset);

            bool isHomeMainTeam = homeTeam.MainPlayerPlaysHere();
            bool isAwayMainTeam = awayTeam.MainPlayerPlaysHere();

            // Rankings are resolved against the previous match, the same source the title uses.
            Match mainTeamMatch = MatchPlayer.GetInstance().PreviousActiveMatchInPlay;
            int homeTeamRanking = PageDayRecapUtils.GetTeamRanking(mainTeamMatch, nMatch.matchData.homeTeamId);
            int awayTeamRanking = PageDayRecapUtils.GetTeamRanking(mainTeamMatch, nMatch.matchData.awayTeamId);

            // Same -1 sentinel as the base class: only closed matches pass real goals.
            int homeGoals = -1;
            int awayGoals = -1;
            if (!nMatch.matchData.open)
            {
                homeGoals = nMatch.matchData.goalsHomeTeam;
                awayGoals = nMatch.matchData.goalsAwayTeam;
            }

            // Unlike the base version, this one leaves the posUI labels untouched.
            nUItem.SetInfo(homeTeam.Data.Name, homeTeamRanking, isHomeMainTeam,
                          awayTeam.Data.Name, awayTeamRanking, isAwayMainTeam,
                          homeGoals, awayGoals);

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
    }
}
