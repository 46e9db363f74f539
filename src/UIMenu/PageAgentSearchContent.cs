/*
 * Drives the agent's team search as a chain of popup grids: continent, then nation, then league
 * division, then team. Opening a grid hides the grids after it. Closing one reveals the next, and
 * a change of value fills the next grid from the management data. Picking a team passes its id to
 * the negotiation page and switches to it. While active, the back button leads to the general
 * agent page.
 */
namespace UIMenu
{
    using System;
    using System.Collections.Generic;
    using FootballManagement;
    using ManagementDataManager = FootballManagement.ManagementDataManager;
    using UnityEngine;

    public class PageAgentSearchContent : IMenuContent {
        [SerializeField]
        private UIPopupGrid continentsGrid;

        [SerializeField]
        private UIPopupGrid nationGrid;

        [SerializeField]
        private UIPopupGrid leaguesGrid;

        [SerializeField]
        private UIPopupGrid teamGrid;
        
        [SerializeField]
        private GameObject nationLabel;

        private ManagementDataManager MDM;        
        private SwitchContentCommand switchContentCommand;
        /// <summary>
        /// The back command in place before activation, restored by InternalDeactivate.
        /// </summary>
        private GameCommand prevGameCommand;

        /// <summary>
        /// Scroll helper that centers the team list on its first entry after a rebuild.
        /// </summary>
        [SerializeField]
        UIViewChild viewOnChild;

        public PageAgentSearchContent() {
            // empty
        }
        #region override methods
        protected override void InternalUnLoadTexture() {
            AtlasLoader.UnloadContent("PageAgentSearchContent");
        }

        protected override void InternalLoadTexture() {
            AtlasLoader.LoadContent("PageAgentSearchContent", this.OnTextureLoadRequestCompleted);
        }

        protected override void InternalInitialDeactivate() {
            this.MDM            = ManagementDataManager.GetInstance();
            // Redirects the back button from this page to the general agent page.
            this.switchContentCommand = new SwitchContentCommand(this.contentId, "PageAgentGeneralContent".GetHashCode());            
        }

        /// <summary>
        /// Called before every display: closes all four grids, hides their selection markers and
        /// disables every team cell. It then hides the nation, league and team grids, so that only
        /// the continent choice is left.
        /// </summary>
        public void Reset() {
            continentsGrid.ClosePopup();
            nationGrid.ClosePopup();
            leaguesGrid.ClosePopup();
            teamGrid.ClosePopup();            
            
            this.continentsGrid.SetSelectedShower(false);
            this.nationGrid.SetSelectedShower(false);
            this.leaguesGrid.SetSelectedShower(false);
            this.teamGrid.SetSelectedShower(false);            
            this.teamGrid.Grid.DisableAllElem();            

            OnContinedGridOpen();
        }
        protected override void InternalActivate() {
            gameObject.SetActive(true);

            StatBarBackButtonMenuContent lStatBarMContent = UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode());
            // The old exit command is saved before it is replaced, and InternalDeactivate puts it
            // back.
            this.prevGameCommand                = lStatBarMContent.ExitCommand;
            lStatBarMContent.ExitCommand        = this.switchContentCommand;
        }

        protected override void InternalDeactivate() {
            gameObject.SetActive(false);

            StatBarBackButtonMenuContent lStatBarMContent = UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode());
            lStatBarMContent.ExitCommand = prevGameCommand;
        }

        // Registeres the content's id with the Menu Manager.
        protected override void RegisterMenuContentId() {
            if(this.contentIdName == string.Empty) {
                this.contentIdName = typeof(PageAgentSearchContent).Name;
            }

            this.contentId = this.contentIdName.GetHashCode();
        }
        public override void Dealloc() {
            base.Dealloc();
        }
        #endregion
        /// <summary>
        /// Reopening the continent grid invalidates all later choices, so the grids after it are
        /// hidden.
        /// </summary>
        public void OnContinedGridOpen() {
            SetPopupGridActive(this.nationGrid, false);
            SetPopupGridActive(this.leaguesGrid, false);            
            SetPopupGridActive(this.teamGrid, false);
        }

        public void OnContinedGridClose() {
            SetPopupGridActive(this.nationGrid, true);
        }
       
        public void OnContinedGridValueChange() {
            // Turns the selected continent element's name into a confederation and fills the
            // nation grid with that confederation's country ids.
            FootballConfederation lConfederation = ContractConverter.ConfederationConverter(continentsGrid.Selected.name);
            nationGrid.SetElems(this.SetupFlagElem, this.MDM.GetCountriesIDByConfederation(lConfederation).ToArray());
        }

        /// <summary>
        /// Each nation cell arrives named with a country id, which int.Parse reads. The cell is
        /// then renamed to the country's name and given that country's hash code. Clicks are routed
        /// to OnElemSelected on nationLabel.
        /// </summary>
        private void SetupFlagElem(GameObject nationElem) {
            UIFlagElems flagElem = nationElem.GetComponent<UIFlagElems>();
            if(flagElem != null) {
                Country nation = this.MDM.GetCountryById(int.Parse(flagElem.name));
                flagElem.name         = nation.Data.Name;
                flagElem.HashCode     = nation.Data.HashCode;
                flagElem.SetInfo(nation.Data.ID, nation.Data.Name, nation.Data.ID);
            }

            UIButtonMessage buttonMessage = nationElem.GetComponent<UIButtonMessage>();
            if(buttonMessage != null) {
                buttonMessage.target        = nationLabel;
                buttonMessage.functionName  = "OnElemSelected";
            }
        }

        public void OnNationGridOpen() {
            SetPopupGridActive(this.leaguesGrid, false);            
            SetPopupGridActive(this.teamGrid, false);
        }

        /// <summary>
        /// Closing the nation grid reveals the league grid but keeps the team grid hidden until a
        /// league is chosen.
        /// </summary>
        public void OnNationGridClose() {
            SetPopupGridActive(this.leaguesGrid, true);            
            SetPopupGridActive(this.teamGrid, false);
        }

        public void OnNationGridValueChange() {
            UIFlagElems lCountryElem            = nationGrid.Selected.GetComponent<UIFlagElems>();

            // The country is looked up by the HashCode set in SetupFlagElem.
            Country     lCountry                = this.MDM.GetCountryById(lCountryElem.HashCode);
            bool        lHasStreetLeagues       = lCountry.HasStreetLeagues();
            var         lLeagueDivisionNumbers  = this.MDM.GetLeagueDivisionNumbersInCountry(lCountryElem.HashCode); 

            var         lTempElems  = new List<string>();

            for (int iLDM = 0; iLDM < lLeagueDivisionNumbers.Count; iLDM++) {
                lTempElems.Add(lLeagueDivisionNumbers[iLDM].ToString());
            }

            if (lHasStreetLeagues) {
                // Countries with street leagues get two extra entries, "4" and "5", after their
                // league division numbers.
                lTempElems.Add("4");
                lTempElems.Add("5");
            }

            leaguesGrid.SetElems(lTempElems.ToArray());
            // A new nation empties the team grid, so teams from the previous nation cannot remain
            // selectable.
            teamGrid.SetElems(new string[] { });
        }

        public void OnLeagueGridOpen() {
        }

        public void OnLeagueGridClose() {
        }

        /// <summary>
        /// Rebuilds the team list for the selected nation and division and sets each team's
        /// selectable state. It also runs when the agent is upgraded on the main agent page.
        /// </summary>
        public void OnLeagueGridValueChange() {
            SetPopupGridActive(this.teamGrid, true);
            // Deactivates every existing team cell first, so only the cells touched below are
            // current.
            teamGrid.Grid.DisactivateAllBut(new string[]{ });

            // With no nation or league selected, the team grid is shown but left empty.
            if (nationGrid.Selected != null && leaguesGrid.Selected != null) {                
                UIFlagElems lSelectedCountry = nationGrid.Selected.GetComponent<UIFlagElems>();
                UILeagueElem lSelectedLeagueDivision = leaguesGrid.Selected.GetComponent<UILeagueElem>();
                Country      lCountry = this.MDM.GetCountryById(lSelectedCountry.HashCode);
                var          lTeams = lCountry.GetClubsInCountryDivisionNumberCurrentYear(lSelectedLeagueDivision.LeagueLevel);

                var elemList = new string[lTeams.Count];
                var resultTeamCell = new GameObject[elemList.Length];
                
                for (int i = 0; i < elemList.Length; ++i) {
                    elemList[i] = lTeams[i].Data.Name;

                    // Cells are reused by team name. Two teams with the same name share one cell,
                    // and the later team's data overwrites the earlier one's.
                    if (!teamGrid.Grid.Contains(elemList[i])) {
                        resultTeamCell[i] = teamGrid.Grid.AddElem(elemList[i]);
                    }
                    else {
                        resultTeamCell[i] = teamGrid.Grid.GetGameObject(elemList[i]);
                    }

                    var TeamNameLabel                   = resultTeamCell[i].GetComponent<UITeamElem>();
                    TeamNameLabel.TeamName              = resultTeamCell[i].name;
                    TeamNameLabel.TeamId                = lTeams[i].Data.CompleteId;
                    TeamNameLabel.OnTeamSelected        = this.teamGrid.OnElemSelected;   
                    TeamNameLabel.LevelAgent            = lTeams[i].AgentNecessaryLevel;
                    // A press on a deactivated cell opens the "in negotiation" popup for the team
                    // currently under negotiation and the "already negotiated" popup for any other
                    // team.
                    var lAgentNegInThisTeam             = this.MDM.MainPlayer.Data.AgentNegotiationTeamId == lTeams[i].Data.CompleteId;
                    if (lAgentNegInThisTeam) {
                        TeamNameLabel.OnDeactivated     = TeamNameLabel.OpenInfoPopUpInNeg;
                    } else {
                        TeamNameLabel.OnDeactivated     = TeamNameLabel.OpenInfoPopUpAlreadyNeg;
                    }
                    TeamNameLabel.OnDeactivatedWithInfo = TeamNameLabel.OpenInfoPopUpDeactivateWithInfo;                    
                    // State 1 for a team already negotiated with or under negotiation. Otherwise
                    // state 0 if MayNegotiate allows it and state 2 if not.
                    TeamNameLabel.SetState((UITeamElem.State)((this.MDM.MainPlayer.AgentHasAlreadyNegotiated(lTeams[i]) || lAgentNegInThisTeam)? 1 : (this.MDM.MainPlayer.MayNegotiate(lTeams[i]) ? 0 : 2)));
                }
                
                this.viewOnChild.widgetSize.x = this.teamGrid.Grid.RealGrid.cellWidth;
                this.viewOnChild.widgetSize.y = this.teamGrid.Grid.RealGrid.cellHeight;
                this.viewOnChild.typeOfCenter = UIViewChild.CenterOn.Max;
                // An empty team list leaves the view where it was.
                if (resultTeamCell.Length > 0) {
                    this.viewOnChild.CenterTo(resultTeamCell[0].transform);
                }
                
                // Element names are set and the grid repositioned only after all cells are
                // configured.
                this.teamGrid.SetElems(elemList);
                this.teamGrid.Grid.Reposition();
            }
        }
        private void GoToNegotiationPage() {
            // Reads the id stored on the selected cell and gives it to the negotiation page before
            // that page is shown, so its activation finds the team.
            UITeamElem lTeam = teamGrid.Selected.GetComponent<UITeamElem>();

            PageAgentNegotiationContent lNegMContent = UIController.Menu.GetMenuContent<PageAgentNegotiationContent>("PageAgentNegotiationContent".GetHashCode());
            lNegMContent.SetInfo(lTeam.TeamId);            

            UIController.Menu.HideContents(new int[] { "PageAgentSearchContent".GetHashCode() });
            UIController.Menu.ShowContents(new int[] { "PageAgentNegotiationContent".GetHashCode() });
        }
        public void OnTeamValueChange() {
            this.GoToNegotiationPage();
        }

        /// <summary>
        /// Showing a grid also opens its popup, and hiding a grid also closes it.
        /// </summary>
        private void SetPopupGridActive(UIPopupGrid iPopupGrid,bool iOnOff) {
            iPopupGrid.gameObject.SetActive(iOnOff);
            if(iOnOff) {
                iPopupGrid.OpenPopup();
            } else {
                iPopupGrid.ClosePopup();
            }            
        }
    }
}
