/*
 * Fills the main player's statistics page for one game-mode category each time the page is
 * activated. The category totals go into a float array whose indices match the value labels. Two
 * optional grids, one per club and year and one per competition, are rebuilt by destroying their
 * children and instantiating item prefabs. Three section objects are switched by the Show methods,
 * and the matching section button is highlighted.
 */
using UnityEngine;
using FootballManagement;

namespace UIMenu
{
	public class PagePlayerStatisticsContent : IMenuContent
	{
		/// <summary>
		/// Labels in the same order as playerStats; ReadPlayerStats writes indices 0 to 9, so at
		/// least ten labels are needed. The third- and second-to-last labels are shown in meters,
		/// which with ten labels are the goal and pass distances.
		/// </summary>
		public UILabel[] 			uiStatisticsValues;
		/// <summary>
		/// Category whose statistics are read from the main player.
		/// </summary>
		public GameModeCategory 	statisticsCategory;

		public GameObject globalStatistics;
		public GameObject statsByTeam;
		public GameObject competitionsByTeam;

		[SerializeField]
		private UIGrid				statsByTeamGrid;
		[SerializeField]
		private GameObject			statsByTeamItemPrefab;
		[SerializeField]
		private UIGrid				competitionsByTeamGrid;
		[SerializeField]
		private GameObject			competitionsByTeamItemPrefab;

		[SerializeField]
		private StatusButtonInfo[]	sectionsButtons;

		/// <summary>
		/// Sized to the label count in InternalInitialize.
		/// </summary>
		protected float[]			playerStats;
		/// <summary>
		/// Hash of the choose-popup name, set in RegisterMenuContentId.
		/// </summary>
		protected int popupId;

		protected override void InternalUnLoadTexture ()
		{
			AtlasLoader.UnloadContent ("PageStatisticsMenuContent");
		}

		protected override void InternalLoadTexture ()
		{
			AtlasLoader.LoadContent ("PageStatisticsMenuContent", OnTextureLoadRequestCompleted);
		}

		protected override void InternalInitialize ()
		{
			playerStats = new float[uiStatisticsValues.Length];
		}
		
		protected override void InternalStart ()
		{
			enabled = true;
			gameObject.SetActive (true);
		}

        /// <summary>
        /// Statistics are re-read on every activation; the global section is shown only when that
        /// object is assigned.
        /// </summary>
        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
            FillStats();
            if (globalStatistics != null) {
                ShowGlobalStats();
            }
        }

		public override void Dealloc ()
		{
			playerStats = null;
			base.Dealloc ();
		}

		protected override void InternalDeactivate ()
		{
			DoDeactivateContent ();
			gameObject.SetActive (false);
		}
		
		protected override void InternalInitialDeactivate ()
		{
			DoDeactivateContent ();
		}

		void DoDeactivateContent ()
		{
		}

		/// <summary>
		/// Falls back to a fixed name when none is set; the id is that name's string hash code.
		/// </summary>
		protected override void RegisterMenuContentId ()
		{
			if(contentIdName == string.Empty) {
				contentIdName = "PageStatisticsMenuContent";
			}
			contentId = contentIdName.GetHashCode();
			popupId = "PopupContentChooseMenu".GetHashCode();
		}

		protected virtual void Update ()
		{	
			// Update only per one frame
			enabled = false;
		}

		/// <summary>
		/// Grids are flagged to reposition after their rows have been rebuilt.
		/// </summary>
		protected void FillStats ()
		{
			ReadPlayerStats ();
			WriteStatsValue ();
			if(competitionsByTeamGrid != null) {
				competitionsByTeamGrid.repositionNow = true;
			}
			if(statsByTeamGrid != null) {
				statsByTeamGrid.repositionNow = true;
			}
		}
		
		protected void ReadPlayerStats ()
		{
			FootballManagement.ManagementDataManager vManagementDataManager = FootballManagement.ManagementDataManager.GetInstance();
			PlayerCategoryStatistics stats = vManagementDataManager.MainPlayer.Data.GetStatistics(statisticsCategory);
			
			// Index order here fixes which label shows which value.
			playerStats[0] = stats.caps;
			playerStats[1] = stats.goals;
			playerStats[2] = stats.triples;
			playerStats[3] = stats.passes;
			playerStats[4] = stats.assists;
			playerStats[5] = stats.tackles;
			playerStats[6] = stats.manOfTheMatch;
			playerStats[7] = stats.GoalDistanceRounded;
			playerStats[8] = stats.PassDistanceRounded;
			playerStats[9] = stats.AverageVoteRounded;

			//Fill grid by Team Stats
			if(statsByTeamGrid != null) {
				//Get all years stats
				System.Collections.Generic.List<PlayerInTeamYearStatistics> allStatistics = new System.Collections.Generic.List<PlayerInTeamYearStatistics>();
				// Collects years 1 through the current calendar year inclusive, in order; in year
				// 3 that means years 1, 2 and 3.
				for(int year=1; year<=vManagementDataManager.selectedGame.CurrentCalendarTime.year; year++) {
					System.Collections.Generic.List<PlayerInTeamYearStatistics> currentYearStat = vManagementDataManager.MainPlayer.Data.GetClubYearStatistics(year);
					allStatistics.AddRange(currentYearStat);
				}
				ClearAllChildren(statsByTeamGrid.transform);
				for(int i=0; i<allStatistics.Count; i++) {
					PlayerInTeamYearStatistics stat = allStatistics[i];
					Team t = vManagementDataManager.GetTeamById(stat.teamId, TeamNotFoundReaction.LoadTeamsAsset);
					// Tutorial teams are skipped, but the name still uses i + 1, so numbering can
					// have gaps such as "club n. 1" followed by "club n. 3".
					if(t.Data.Type != FootballManagement.TeamType.Tutorial) {
						GameObject go = CreateItemGO(statsByTeamItemPrefab, statsByTeamGrid.transform);
						TeamStatsItem item = go.GetComponent<TeamStatsItem>();
						item.SetYear(stat.year);
						item.SetClubName(t.Data.Name);
						item.SetCaps(stat.caps);
						item.SetGoals(stat.goals);
						item.SetAssists(stat.assists);
						item.SetManOfTheMatch(stat.manOfTheMatch);
						go.name = "club n. " + (i + 1);
					}
				}
			}
			
			//Fill Grid of competitions by teams
			if(competitionsByTeamGrid != null) {
				// Old competition rows are removed before new ones are added, so repeated
				// activations do not stack duplicates.
				ClearAllChildren(competitionsByTeamGrid.transform);
				System.Collections.Generic.List<PlayerCompetitionStatistics> allCompStat = vManagementDataManager.MainPlayer.Data.GetCompetitionsStatistics();
				for(int i=0; i<allCompStat.Count; i++) {
					PlayerCompetitionStatistics compStat = allCompStat[i];
					GameObject go = CreateItemGO(competitionsByTeamItemPrefab, competitionsByTeamGrid.transform);
					TeamCompetitionItem item = go.GetComponent<TeamCompetitionItem>();
					item.SetYear(compStat.year);
					Team t = vManagementDataManager.GetTeamById(compStat.teamId, TeamNotFoundReaction.LoadTeamsAsset);
					item.SetTeamName(t.Data.Name);
					CompetitionData c = vManagementDataManager.GetCompetitionByIdLatestVersion(compStat.competitionId);
					item.SetCompetitionName(c.FullName);
					item.SetRank(compStat.ranking);
				}
			}
		}

		/// <summary>
		/// Every label first gets its raw number; the two distance labels are then overwritten with
		/// the localized meters text, whose &lt;NUM&gt; tag is replaced by the value.
		/// </summary>
		protected virtual void WriteStatsValue ()
		{
			int count = 0;
			for (int statIterator = 0; statIterator < uiStatisticsValues.Length; statIterator++) {
				uiStatisticsValues[statIterator].text = playerStats[count].ToString();
				count++;
			}
			uiStatisticsValues[uiStatisticsValues.Length - 3].text = LanguageLabelManager.Instance().GetText("MetersAbbreviatedValue").Replace("<NUM>",playerStats[uiStatisticsValues.Length - 3].ToString());
			uiStatisticsValues[uiStatisticsValues.Length - 2].text = LanguageLabelManager.Instance().GetText("MetersAbbreviatedValue").Replace("<NUM>",playerStats[uiStatisticsValues.Length - 2].ToString());
		}

		/// <summary>
		/// Each section pairs with sectionsButtons at index 0, 1 and 2, so that array needs three
		/// entries.
		/// </summary>
		public void ShowGlobalStats() {
			globalStatistics.SetActive(true);
			statsByTeam.SetActive(false);
			competitionsByTeam.SetActive(false);
			UpdateUI(sectionsButtons[0]);
		}

		public void ShowStatsByTeam() {
			globalStatistics.SetActive(false);
			statsByTeam.SetActive(true);
			competitionsByTeam.SetActive(false);
			UpdateUI(sectionsButtons[1]);
		}

		public void ShowCompetitionsByTeam() {
			globalStatistics.SetActive(false);
			statsByTeam.SetActive(false);
			competitionsByTeam.SetActive(true);
			UpdateUI(sectionsButtons[2]);
		}

		void OnDestroy() {
			statsByTeamGrid = null;
			competitionsByTeamGrid = null;
		}


		
		/// <summary>
		/// Destroy is deferred to the end of the frame, so childCount stays steady while the loop
		/// runs. Deactivation hides each child at once, and DetachChildren drops them so the
		/// parent's childCount is 0 straight away.
		/// </summary>
		private void ClearAllChildren(Transform nTransform) {		
			for(int childIter = 0; childIter < nTransform.childCount; childIter++) {		
				GameObject child = nTransform.GetChild(childIter).gameObject;
				child.SetActive(false);
				GameObject.Destroy(child);
			}
			nTransform.DetachChildren();
		}
		
		/// <summary>
		/// The name comes from the parent's child count before parenting, so after a clear the
		/// first item is "0th". Local scale, rotation and position are reset and the parent's layer
		/// copied, so each item starts at the grid's origin.
		/// </summary>
		private GameObject CreateItemGO(GameObject nItemPrefab, Transform nTransform) {
			GameObject vGameObject;
			vGameObject = GameObject.Instantiate(nItemPrefab) as GameObject;
			vGameObject.name = nTransform.childCount + "th";
			vGameObject.transform.parent = nTransform;
			vGameObject.transform.localScale = Vector3.one;
			vGameObject.transform.localRotation = Quaternion.identity;
			vGameObject.transform.localPosition = Vector3.zero;
			vGameObject.layer = nTransform.gameObject.layer;
			vGameObject.SetActive(true);
			return vGameObject;
		}

		/// <summary>
		/// Compares buttons by reference, highlighting the one passed in and hiding every other.
		/// </summary>
		void UpdateUI(StatusButtonInfo buttonToHighlight) {
			for(int i=0; i<sectionsButtons.Length; i++) {
				StatusButtonInfo button = sectionsButtons[i];
				if(sectionsButtons[i] == buttonToHighlight) {
                    button.HighLight();
                }else{
					button.Hide();
				}
			}
		}
	}
}
