/*
 * Shows the main player's team contract offers as a continent, nation, league and team picker
 * built from popup grids. SetupPage copies the player's team contracts in Negotiation, Negotiated
 * or Failed phase, plus the leagues still being negotiated, into static lists. SetOffers files
 * them into sortedContract and the teams grid. Closing one grid fills and opens the next, and the
 * league step asks the player to generate interested clubs before rebuilding. SelectedContract
 * resolves the four grid selections to one contract, which the accept, negotiate and share flows
 * then act on through chained popups. The page follows main-player changes and that player's
 * contract updates through event subscriptions.
 */
using UnityEngine;
using FootballManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using GameLogic;

namespace UIMenu
{
	public class PageOffersContent : IMenuContent {
		/// <summary>
		/// Localized key for the message shown in the popup that is up while the contract is being
		/// signed.
		/// </summary>
		private const string generatingContractKey = "GeneratingContractKey";
		
		[SerializeField]
		UIContract 	offers 						= null;
		[SerializeField]
		GameObject 	noContractAvailable 		= null;
		[SerializeField]
		UIPopupGrid continentsGrid 				= null;
		[SerializeField]
		UIPopupGrid nationsGrid 				= null;
		[SerializeField]
		UIPopupGrid leagueGrid 					= null;
		[SerializeField]
		UIPopupGrid teamsGrid 					= null;		
		[SerializeField]
		GameObject	localizationContranct 		= null;
		[SerializeField]
		GameObject 	nationLabel 				= null;

		[SerializeField]
		ShareButtonContent shareButton			= null;
		
		/// <summary>
		/// Chance that a refused negotiation also turns the contract to Failed; NegotiationDone
		/// compares Random.value against it, so 0.5 fails about half of refusals and 0 never fails
		/// one.
		/// </summary>
		[SerializeField]
		[Range(0.0f,1.0f)]
		float			probabilityOfRefuseOffer	= 0.5f;
		
		[SerializeField]
		UILabel teamLabel						= null;
		[SerializeField]
		UISprite teamThumb 						= null;		
		
		Player mainPlayer 													= null;
		UIViewChild viewOnChild 											= null;
		
		/// <summary>
		/// Keyed by confederation, nation hash-code string, league and team name; feeds every grid
		/// and resolves SelectedContract.
		/// </summary>
		SortedContracts sortedContract 										= new SortedContracts();
		/// <summary>
		/// Maps a nation hash-code string to its country id for OnLeagueVauleChange; entries are
		/// only added, and the first id stored for a key is kept.
		/// </summary>
		Dictionary<string, int> idNameCoverter  							= new Dictionary<string, int>();
		
		/// <summary>
		/// Static, so every instance of this page shares these lists; each SetupPage call replaces
		/// them with the player's current lists.
		/// </summary>
		static List<PlayerContract> contracts 								= new List<PlayerContract>();
		static List<int> negotiatingLeagues 								= new List<int>();
		
		/// <summary>
		/// Hash id of the popup this page most recently showed.
		/// </summary>
		int currPopUpID 													= 0;
		
		/// <summary>
		/// Golds removed when a negotiation is opened with no free negotiations left.
		/// </summary>
		int negotiationGoldPrice											= 1;

		/// <summary>
		/// Set by InternalActivate so that OnEnable shows the contracts once, after the object has
		/// been switched on.
		/// </summary>
		bool showContractsOnEnable = false;

		/// <summary>
		/// The offers panel is always reset and hidden here, and only OnTeamClosed shows it again;
		/// true shows the picker and hides the no-contract message, false does the reverse.
		/// </summary>
		private void SetOffersPanel(bool iOnOff) {
			noContractAvailable.SetActive (!iOnOff);
			offers.Initialize ();
			offers.gameObject.SetActive (false);
			localizationContranct.gameObject.SetActive (iOnOff);
		}

		/// <summary>
		/// mainPlayer is cached at the same moment the contract event is registered, so a later
		/// unregister removes the handler from that same player.
		/// </summary>
		protected override void InternalInitialize ()
		{
			RegisterEvents ();
			viewOnChild = teamsGrid.Grid.GetComponent<UIViewChild>();
			mainPlayer  = ManagementDataManager.GetInstance ().MainPlayer;
			RegisterMainPlayerEvents ();
			SetupPage(Player.ContractsUpdate.NewContractsInNegotiation);
			nationsGrid.Grid.Prewarm ();
		}

		protected override void InternalUnLoadTexture ()
		{
			AtlasLoader.UnloadContent ("PageContinueMenuContractContent");
		}

		protected override void InternalLoadTexture ()
		{
			AtlasLoader.LoadContent ("PageContinueMenuContractContent", OnTextureLoadRequestCompleted);
		}

		private void RegisterEvents() {
			ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
		}

		/// <summary>
		/// The player-level handler is removed only while mainPlayer is set, because Dealloc clears
		/// that field after calling this.
		/// </summary>
		private void UnregisterEvents() {
			ManagementDataManager.GetInstance ().OnMainPlayerChange -= MainPlayerChanged;
			if (mainPlayer != null) {
				UnregisterMainPlayerEvents ();
			}
		}

		private void RegisterMainPlayerEvents() {
			ManagementDataManager.GetInstance ().MainPlayer.OnContractsUpdate += SetupPage;
		}

		private void UnregisterMainPlayerEvents() {
			mainPlayer.OnContractsUpdate -= SetupPage;
		}

		/// <summary>
		/// The handler must be removed from the old player before the field is overwritten, since
		/// UnregisterMainPlayerEvents reads the field; then the lists are reloaded and the new
		/// player is subscribed.
		/// </summary>
		private void MainPlayerChanged() {
			UnregisterMainPlayerEvents ();
			mainPlayer = ManagementDataManager.GetInstance ().MainPlayer;
			SetupPage(Player.ContractsUpdate.NewContractsInNegotiation);
			RegisterMainPlayerEvents ();
		}

		/// <summary>
		/// Matches the OnContractsUpdate signature; the kind of update is ignored and the lists are
		/// always fully reloaded.
		/// </summary>
		private void SetupPage(Player.ContractsUpdate contractsUpdate) {
				SetupPage();
		}

		protected override void InternalStart ()
		{
			enabled = true;
		}

		/// <summary>
		/// Reads the player from the manager rather than from the field, so the lists always
		/// reflect the current main player.
		/// </summary>
		private void SetupPage() {
			contracts.Clear();
			negotiatingLeagues.Clear();
			Player mainPlayer        = ManagementDataManager.GetInstance ().MainPlayer;
			contracts                = mainPlayer.GetContractsByTypeAndPhase (ContractorType.Team, new ContractPhase[] {ContractPhase.Negotiation, ContractPhase.Negotiated, ContractPhase.Failed});
			negotiatingLeagues       = mainPlayer.Data.NegotiatingLeagues;
		}

		/// <summary>
		/// The picker is shown when there is at least one contract or at least one negotiating
		/// league; with neither, only the no-contract message appears.
		/// </summary>
		private void ShowContracts() {
			SetupPage();
			
			bool onOff = (contracts != null && contracts.Count > 0 ||
							 negotiatingLeagues != null && negotiatingLeagues.Count > 0);

			SetOffersPanel (onOff);
			if (onOff) {
				SetOffers (contracts, negotiatingLeagues, true);
				continentsGrid.OpenPopup ();
				// The continents popup is opened now and once more on the next frame through the
				// coroutine.
				StartCoroutine (OpenPopup());
			}

		}

		IEnumerator OpenPopup() {
			yield return null;
			continentsGrid.OpenPopup();
		}

		/// <summary>
		/// Showing contracts is deferred to OnEnable; the negotiate control is allowed only while
		/// AvailableNegotiations is above zero.
		/// </summary>
		protected override void InternalActivate ()
		{
			showContractsOnEnable = true;
			offers.SetNegotiation(ManagementDataManager.GetInstance().MainPlayer.Data.AvailableNegotiations > 0);
			gameObject.SetActive (true);
		}

		private void OnEnable() {
			// The flag is cleared first so ShowContracts runs once per activation rather than on
			// every enable.
			if(showContractsOnEnable) {
				showContractsOnEnable = false;
				ShowContracts();
			}
		}

		protected override void InternalDeactivate ()
		{
			gameObject.SetActive (false);
		}

		/// <summary>
		/// Falls back to a fixed name when none is set; the content id is that name's string hash
		/// code.
		/// </summary>
		protected override void RegisterMenuContentId ()
		{
			if(contentIdName == string.Empty) {
				contentIdName = "PageContinueMenuContractContent";
			}
			contentId = contentIdName.GetHashCode();
		}
		
		/// <summary>
		/// Events are removed before mainPlayer is cleared, since UnregisterEvents needs it to
		/// detach the player handler.
		/// </summary>
		public override void Dealloc ()
		{
			UnregisterEvents ();
			mainPlayer = null;
			offers = null;
			base.Dealloc ();
		}

		/// <summary>
		/// Selecting the element forwards to the teams grid; elements in DeactivatedWithInfo state
		/// open an info popup instead.
		/// </summary>
		private void SetTeamElem(GameObject teamElemGo, string teamName, Team iTeam, UITeamElem.State iState) {
			UITeamElem uiTeamElem = teamElemGo.GetComponent<UITeamElem> ();
			uiTeamElem.TeamName = teamName;
			uiTeamElem.OnTeamSelected = teamsGrid.OnElemSelected;
			uiTeamElem.LevelAgent = iTeam.AgentNecessaryLevel;
			uiTeamElem.OnDeactivated = null;
			uiTeamElem.OnDeactivatedWithInfo = uiTeamElem.OpenInfoPopUpDeactivateWithInfo;
			uiTeamElem.SetState(iState);	
		}

		/// <summary>
		/// For each contract, the team's current league leads to its competition and then its
		/// country, and the country hash code becomes the nation key. The contract is filed under
		/// confederation, nation, league and team, and gets a grid element named after the team,
		/// which is reused if one exists. Failed contracts appear Deactivated. Every other club in
		/// the same division is then added as DeactivatedWithInfo, but only if missing. For
		/// example, with two offers in one league, the second team may already exist from the first
		/// offer's division loop; it is reused and switched to Activate.
		/// </summary>
		public void SetOffers(IList<PlayerContract> contracts, List<int> leaguesNegotiating, bool refresh) {
			sortedContract.Clear ();
			GameObject[] elems                               = new  GameObject[contracts.Count];
			teamsGrid.Grid.ActivateAllBut ();
			for(int contractIter=0; contractIter<contracts.Count; contractIter++) {
				Team 			  team        	 			 = contracts[contractIter].Contractor;
				int 			  idLeague    	 			 = team.CurrentLeagueId;
				CompetitionData   competitionData 			 = ManagementDataManager.GetInstance().GetCompetitionByIdLatestVersion(idLeague);
				Country 		  countryData				 = ManagementDataManager.GetInstance().GetCountryById(competitionData.CountryId);
				string 			  contractNationHashcode	 = countryData.Data.HashCode.ToString();
				
				if(!idNameCoverter.ContainsKey(contractNationHashcode)) {
					idNameCoverter.Add(contractNationHashcode, competitionData.CountryId);
				}

				string			  contractConfederation		 = ContractConverter.ConfederationConverter(countryData.Data.Confederation);
				string 			  contractLeague   			 = ContractConverter.LeagueConverter(competitionData);			
				string 			  contractName     			 = team.Data.Name;
				sortedContract.Add(contractConfederation, contractNationHashcode, contractLeague, contractName, contracts[contractIter]);
				elems[contractIter]						 	 = teamsGrid.Grid.Contains(contractName) ? teamsGrid.Grid[contractName] : teamsGrid.Grid.AddElem(contractName);
				SetTeamElem(elems[contractIter], contractName, team, contracts[contractIter].Data.phase == ContractPhase.Failed ? UITeamElem.State.Deactivated : UITeamElem.State.Activate );

				// Fills the division with the clubs that made no offer, so the league shows its
				// full team list.
				List<Team> teamsLeague = countryData.GetClubsInCountryDivisionNumberCurrentYear(competitionData.LeagueDivisionNumber);
				for(int teamLeagueIter=0; teamLeagueIter<teamsLeague.Count; teamLeagueIter++) {
					string teamLabel = teamsLeague[teamLeagueIter].Data.Name;
					
					if(!teamsGrid.Grid.Contains(teamLabel)) {
						SetTeamElem(teamsGrid.Grid.AddElem(teamLabel), teamLabel, teamsLeague[teamLeagueIter], UITeamElem.State.DeactivatedWithInfo);
					}
				}
			}

			// Negotiating leagues are filed with no team and no contract, so the league appears in
			// the picker without an offer under it.
			if (leaguesNegotiating != null) {
				for(int leagueIter=0; leagueIter<leaguesNegotiating.Count; leagueIter++) {
					CompetitionData	  competition						 = ManagementDataManager.GetInstance ().GetCompetitionByIdLatestVersion(leaguesNegotiating[leagueIter]);
					Country 		  country							 = ManagementDataManager.GetInstance ().GetCountryById(competition.CountryId);
					string			  leagueNationHashcode				 = country.Data.HashCode.ToString();
					string			  leagueConfederation				 = ContractConverter.ConfederationConverter (country.Data.Confederation);
					string			  contractLeagueName				 = ContractConverter.LeagueConverter (competition);
					
					if(!idNameCoverter.ContainsKey(leagueNationHashcode)) {
						idNameCoverter.Add(leagueNationHashcode, competition.CountryId);
					}
					
					sortedContract.Add(leagueConfederation, leagueNationHashcode, contractLeagueName, null, null);
				}
			}

			// The continent list is refilled only on a full refresh; OnLeagueVauleChange passes
			// false so the current continent selection is kept.
			if(sortedContract.Count > 0) {
				if(refresh) {
					continentsGrid.SetElems (sortedContract.GetAllContractContinents ());
				}
			}
			
			// elems has one slot per contract, so this runs only when there is at least one
			// contract; the view centres on the first contract's team.
			if(elems != null && elems.Length > 0) {
				viewOnChild.widgetSize.x = teamsGrid.Grid.RealGrid.cellWidth;
				viewOnChild.widgetSize.y = teamsGrid.Grid.RealGrid.cellHeight;
				viewOnChild.typeOfCenter = UIViewChild.CenterOn.Max;
				viewOnChild.CenterTo(elems[0].transform);
			}
			teamsGrid.Grid.Reposition ();
		}

		/// <summary>
		/// Requires all four grids to have a selection, because the lookup uses each selected
		/// element's name as a key.
		/// </summary>
		public PlayerContract SelectedContract {
			get{
				return sortedContract[continentsGrid.Selected.name, nationsGrid.Selected.name, leagueGrid.Selected.name, teamsGrid.Selected.name];
			}
		}
		
		/// <summary>
		/// Share text buffer filled by CreateMessage: index 0 holds the contract text and index 1
		/// holds the gain text; ShareButton reads both.
		/// </summary>
		string[] result = new string[2];
		
		/// <summary>
		/// After sharing, it also moves to the player's contract page.
		/// </summary>
		void ShareButton () {
			PlayClick();
			shareButton.Set (result[0], result[1]);
			shareButton.OnButtonPress ();
			ToYourContractPage ();
		}
		
		/// <summary>
		/// Replaces the team and gain tags in the localized templates with the team name and the
		/// contract's matchMoney.
		/// </summary>
		string[] CreateMessage() {
			Team team = SelectedContract.Contractor;
			result[0] = LanguageLabelManager.Instance().GetText("ContractWithKey").Replace("<TeamTag>", team.Data.Name);
			result[1] = LanguageLabelManager.Instance().GetText("NowGainKey").Replace("<GainValueTag>", SelectedContract.Data.matchMoney.ToString());
			return result;
		}
		
		/// <summary>
		/// Signing happens later, in the popup callback started by OnContractAccepted; the share
		/// and page change here run straight away.
		/// </summary>
		void OnContractAcceptedAndShare () {
			OnContractAccepted ();
			ShareButton ();
			ToYourContractPage ();
		}
		
		/// <summary>
		/// Only shows a waiting popup; the signing itself runs in RealContracAccept when that popup
		/// activates.
		/// </summary>
		void OnContractAccepted () {
			UIController.Menu.ShowPopup("PopupContent".GetHashCode(), new PopupMessageParam {message = LanguageLabelManager.Instance ().GetText (generatingContractKey), callBackOnActivate=RealContracAccept});
		}

		/// <summary>
		/// Order matters. The share text is built and the contract signed while the grid selection
		/// still resolves, and the team is read before the local data is cleared at the end. The
		/// share prompt then either shares or just opens the player's contract page.
		/// </summary>
		void RealContracAccept() {
			PlayClick();
			
			CreateMessage ();
			PlayersContractsHandler.SignTeamContract (SelectedContract);
			
			
			UIController.Menu.RemovePopup("PopupContent".GetHashCode());
			Team team = SelectedContract.Contractor;
			SetOffersPanel (false);
			UIController.Menu.ShowPopup("PopupContentChooseWithIconMenu".GetHashCode(), new PopupMessageChooseWithIconParam{message = LanguageLabelManager.Instance ().GetText ("ShareContractsMessageKey").Replace ("<TeamTag>", team.Data.Name), yesLabel = LanguageLabelManager.Instance ().GetText ("ShareKey"), callBackYes = ShareButton, callBackNo = ToYourContractPage, noEnabled = true, yesEnabled = true});

			sortedContract.Clear ();
			contracts.Clear ();
			negotiatingLeagues.Clear ();
		}

		/// <summary>
		/// Looks up the contract menu content by its name hash and switches it to the player's
		/// contract sub-page.
		/// </summary>
		void ToYourContractPage() {
			PageStatusMenuContent status = UIController.Menu.GetMenuContent<PageStatusMenuContent>("PageContractMenuContent".GetHashCode());
			status.OpenPage("PageYourContractContent");
		}

		/// <summary>
		/// Entry point for accepting: a yes on the confirmation starts OnContractAccepted, and a no
		/// does nothing.
		/// </summary>
		public void ContractAccepted() {
			currPopUpID = "PopupContentChooseMenu".GetHashCode();
			
			UIController.Menu.ShowPopup(currPopUpID, new PopupMessageChooseParam{message = LanguageLabelManager.Instance().GetText("PopupContractMessage"), callBackYes=OnContractAccepted, callBackNo=OnDiscardPressed, yesEnabled=true, noEnabled=true});
		}
		
		/// <summary>
		/// A gold charge applies only when no free negotiations remain; with one or more left,
		/// opening costs nothing.
		/// </summary>
		void OpenPopupNegotiation () {
			if(ManagementDataManager.GetInstance().MainPlayer.Data.AvailableNegotiations <= 0) {
				GameInfo.RemoveGolds(negotiationGoldPrice);
			}
			currPopUpID = "PopupNegotiation".GetHashCode();
			UIController.Menu.ShowPopup(currPopUpID, new PopupMessageNegotiationParam {contract=SelectedContract, negotiationDoneCallback=NegotiationDone});
		}

		/// <summary>
		/// When the tutorial negotiation event exists and is enabled, the negotiation popup opens
		/// only after that event is accepted.
		/// </summary>
		public void ContractNegotiate() {
			LifeEvents.EventTutorialNegotiation evt = LifeEvents.LifeEventsManager.Instance.GetEventById("EventTutorialNegotiation") as LifeEvents.EventTutorialNegotiation;
			if (evt != null && evt.enabled) {
				evt.OnAccepted = OpenPopupNegotiation;
				LifeEvents.LifeEventsManager.Instance.BeginEvent(evt);
			} else {
				OpenPopupNegotiation();
			}
		}

		/// <summary>
		/// An accepted negotiation moves the contract to Negotiated. A refused one may turn it
		/// Failed, based on probabilityOfRefuseOffer, and grey the team label. Every outcome uses
		/// up one available negotiation. For example, with one left, the next call opens for free
		/// and this sets it to 0, which disables negotiate, so the following negotiation costs
		/// gold. OnTeamVauleChange then refreshes the buttons for the new phase.
		/// </summary>
		void NegotiationDone (bool accepted) {
			
			string message = string.Empty;
			if(accepted) {
				SelectedContract.SetPhase(ContractPhase.Negotiated, PlayerData.SetContractPhaseEventMode.SendImmediately);
				message = "PopupContractNegotiationSucces";
			} else {
				message = "PopupContractNegotiationFail";
				if(UnityEngine.Random.value < probabilityOfRefuseOffer) {
					SelectedContract.SetPhase(ContractPhase.Failed, PlayerData.SetContractPhaseEventMode.SendImmediately);
					teamsGrid.Selected.GetComponent<UILabel>().color = Color.gray;
					message = "PopupContractFail";
				}
			}
			
			currPopUpID = "PopupContentOk".GetHashCode();
			UIController.Menu.ShowPopup(currPopUpID, new PopupMessageOkParam{message=LanguageLabelManager.Instance().GetText(message), callBack=OnDiscardPressed});
			ManagementDataManager.GetInstance().MainPlayer.Data.AvailableNegotiations -= 1;
			offers.SetNegotiation(ManagementDataManager.GetInstance().MainPlayer.Data.AvailableNegotiations > 0);
			
			OnTeamVauleChange();
		}
		
		/// <summary>
		/// No-op callback for the no and ok buttons of this page's popups.
		/// </summary>
		void OnDiscardPressed () {
		}

		/// <summary>
		/// Reopening the continent picker hides everything below it: the nation and league grids,
		/// the offer, the team label and thumbnail, and every team element.
		/// </summary>
		public void OnContinedGridOpen() {
			GameFXManager.Instance.PlayShowPopUp();
			continentsGrid.SetSelectedShower(false);
			nationsGrid.ClosePopup ();
			leagueGrid.ClosePopup ();
			offers.gameObject.SetActive (false);
			nationsGrid.gameObject.SetActive(false);
			leagueGrid.gameObject.SetActive (false);
			teamLabel.gameObject.SetActive (false);
			teamThumb.enabled = false;
			teamsGrid.Grid.DisableAllElem ();
		}
		
		/// <summary>
		/// A continent choice leads straight into the nation popup.
		/// </summary>
		public void OnContinedGridClose() {
			GameFXManager.Instance.PlayHidePopUp();
			continentsGrid.SetSelectedShower(true);
			nationsGrid.gameObject.SetActive(true);
			nationsGrid.OpenPopup ();
		}
		
		public void OnNationGridOpen() {
			GameFXManager.Instance.PlayShowPopUp();
			nationsGrid.SetSelectedShower(false);
			leagueGrid.ClosePopup ();
			leagueGrid.gameObject.SetActive (false);
			offers.gameObject.SetActive (false);
			teamLabel.gameObject.SetActive (false);
			teamThumb.enabled = false;
			teamsGrid.Grid.DisableAllElem ();
		}
		
		/// <summary>
		/// Leagues are filled from the current continent and nation before the league popup opens.
		/// </summary>
		public void OnNationGridClose() {
			GameFXManager.Instance.PlayHidePopUp();
			OnNationVauleChange ();
			nationsGrid.SetSelectedShower(true);
			leagueGrid.gameObject.SetActive (true);
			leagueGrid.OpenPopup ();
		}
		
		public void OnLeagueGridOpen() {
			GameFXManager.Instance.PlayShowPopUp();
			leagueGrid.SetSelectedShower(false);
			offers.gameObject.SetActive (false);
			teamLabel.gameObject.SetActive (false);
			teamThumb.enabled = false;
			teamsGrid.Grid.DisableAllElem ();
		}
		
		/// <summary>
		/// OnLeagueVauleChange rebuilds the offers for the chosen league before the teams popup
		/// opens.
		/// </summary>
		public void OnLegueGridClose() {
			GameFXManager.Instance.PlayHidePopUp();
			OnLeagueVauleChange ();
			leagueGrid.SetSelectedShower(true);
			teamsGrid.OpenPopup ();
		}

		/// <summary>
		/// Each nation element is set up through SetupFlagElem.
		/// </summary>
		public void OnContinentVauleChange() {
			nationsGrid.SetElems (SetupFlagElem, sortedContract.GetAllContractNations(continentsGrid.Selected.name));
		}

		/// <summary>
		/// Parses the element's name as the country id passed to GetCountryById, so a non-numeric
		/// name throws from int.Parse. Clicks are routed to nationLabel's OnElemSelected.
		/// </summary>
		void SetupFlagElem (GameObject nationElem) {
			UIFlagElems flagElem = nationElem.GetComponent<UIFlagElems> ();
			if(flagElem != null) {
				Country nation = ManagementDataManager.GetInstance ().GetCountryById (int.Parse (flagElem.name));
				flagElem.HashCode = nation.Data.HashCode;
				flagElem.SetInfo (nation.Data.ID, nation.Data.Name, nation.Data.ID);
			}
			
			UIButtonMessage buttonMessage = nationElem.GetComponent<UIButtonMessage> ();
			if (buttonMessage != null) {
				buttonMessage.target = nationLabel;
				buttonMessage.functionName = "OnElemSelected";
			}
		}
		
		public void OnNationVauleChange () {
			leagueGrid.SetElems(sortedContract.GetAllContractLeagues(continentsGrid.Selected.name, nationsGrid.Selected.name));
		}

		/// <summary>
		/// The league element name is a number, and values above 3 mean a street league: "2" gives
		/// League division 2, while "5" gives StreetLeague division 2. After the player generates
		/// interested clubs for that league, the lists are reloaded and the offers rebuilt without
		/// a refresh. The picker stays on only if contracts exist, whatever the negotiating
		/// leagues. The nation name must already be in idNameCoverter, or the lookup throws.
		/// </summary>
		public void OnLeagueVauleChange () {
			int nationID 		= idNameCoverter[nationsGrid.Selected.name];
			Country country		= ManagementDataManager.GetInstance().GetCountryById(nationID);
			int leagueDiv 		= int.Parse (leagueGrid.Selected.name);
			CompetitionType type = CompetitionType.League;
			if(leagueDiv > 3) {
				leagueDiv -= 3;
				type = CompetitionType.StreetLeague;
			}
			ManagementDataManager.GetInstance ().MainPlayer.GenerateInterestedClubsByLeague (country, leagueDiv, type);
			SetupPage(Player.ContractsUpdate.NewContractsInNegotiation);
			bool contractExists = contracts != null && contracts.Count > 0;
			SetOffersPanel (contractExists);
			SetOffers (contracts, negotiatingLeagues, false);
			teamsGrid.SetElems (sortedContract.GetAllContractTeams (continentsGrid.Selected.name, nationsGrid.Selected.name, leagueGrid.Selected.name));
		}

		/// <summary>
		/// Negotiate is offered only in Negotiation phase, and never for a club whose current
		/// league has level 2: such a club gets no negotiate button, while a level 1 club or a
		/// national team does. Accept is offered in Negotiation or Negotiated, so a Failed contract
		/// gets neither button.
		/// </summary>
		public void OnTeamVauleChange () {

			offers.SetContractLabeled (SelectedContract, ManagementDataManager.GetInstance().MainPlayer.SignedClubContract);
			Team  team  = SelectedContract.Contractor;
			offers.SetNegotiateButtonActive (SelectedContract.Data.phase == ContractPhase.Negotiation && (
					(team.Data.Type == FootballManagement.TeamType.National) || 
					(!(team.CurrentLeague.Level == 2 && team.Data.Type == FootballManagement.TeamType.Club))));
			offers.SetAcceptButtonActive (SelectedContract.Data.phase == ContractPhase.Negotiation || SelectedContract.Data.phase == ContractPhase.Negotiated);
			offers.PlayAnimation();
		}

		public void OnTeamOpen() {
			GameFXManager.Instance.PlayShowPopUp();
			teamLabel.gameObject.SetActive (true);
		}
		
		/// <summary>
		/// Closing the team popup is the only step that shows the offer panel again.
		/// </summary>
		public void OnTeamClosed() {
			GameFXManager.Instance.PlayHidePopUp();
			offers.gameObject.SetActive (true);
			teamThumb.enabled = true;
		}
	}
}
