/*
 * Builds and keeps the list of non-friendly matches that the main player's teams play in the
 * current calendar year, and sends that list to a HeaderAndList table. On Start it subscribes to
 * the end of scheduling, to main-player changes and to the main player's contract updates, fills
 * the table once and then disables itself. Each scheduling pass merges the fetched matches into
 * the cached list by match id, re-sorts the list by match priority and redraws the table. Some
 * contract changes and a change of year clear the cache first. MakeActive shows or hides the table
 * by moving it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FootballManagement;
using UICalendarTable;

public class CalendarChampsTableConfigurator : MonoBehaviour {
	#region serialize fields
	[SerializeField] private HeaderAndList calendarTable;
	[SerializeField] private UIPanel panel;
	#endregion
	
	#region cached vars
	private List<CalendarItemTableData> mCalendarMatches;
	private ManagementDataManager manager;
	
	private Vector3 originalPos, hiddenPos;
	private Player mSubscribedPlayer;
	#endregion
		
	void Awake() {
		mCalendarMatches = new List<CalendarItemTableData>();
	}
	
	void Start() {
		manager = ManagementDataManager.GetInstance();
		Subscribe();
		
		updateTableDatas();
		
		this.enabled = false;
	}
	
	/// <summary>
	/// Empties the cached rows and removes every handler that Subscribe added.
	/// </summary>
	void OnDestroy() {
		mCalendarMatches.Clear();
		mCalendarMatches = null;
		
		Unsubscribe();
		manager = null;
		calendarTable = null;
	}
	
#region WARNING - CORE FUNCTIONALITY
	private void Subscribe() {
		Scheduler.Instance.OnFinishedScheduling += HandleOnFinishedScheduling;
		manager.OnMainPlayerChange += HandleOnMainPlayerChanged;
		SubscribeContract();
	}

	/// <summary>
	/// Keeps the player it subscribed to, so UnsubscribeContract detaches from that same player
	/// even after MainPlayer has changed.
	/// </summary>
	private void SubscribeContract() {
		mSubscribedPlayer = manager.MainPlayer;
		mSubscribedPlayer.OnContractUpdate += HandleOnContractUpdate;
	}

	private void UnsubscribeContract() {
		if(mSubscribedPlayer != null) {
			mSubscribedPlayer.OnContractUpdate -= HandleOnContractUpdate;
			mSubscribedPlayer = null;
		}
	}

	public virtual void Unsubscribe() {
		UnsubscribeContract();
		manager.OnMainPlayerChange -= HandleOnMainPlayerChanged;
		Scheduler.Instance.OnFinishedScheduling -= HandleOnFinishedScheduling;
	}
	
	/// <summary>
	/// Only these four contract change types clear the table and rebuild it; any other type is
	/// ignored.
	/// </summary>
	private void HandleOnContractUpdate(PlayerData.ContractChangeType type, PlayerContract contract){
		if(type == PlayerData.ContractChangeType.CancelledByContractor 			||
			type == PlayerData.ContractChangeType.Signed 			||
			type == PlayerData.ContractChangeType.Renewed 			||
			type == PlayerData.ContractChangeType.ExpiredDueToOtherSigned
		){
			ReInit();
		}
	}
	
	/// <summary>
	/// Moves the contract subscription to the new main player and empties the cache; nothing is
	/// redrawn until the next scheduling pass or qualifying contract update.
	/// </summary>
	private void HandleOnMainPlayerChanged() {
		UnsubscribeContract();
		SubscribeContract();
		ClearAllDatas();
	}
	private void HandleOnFinishedScheduling() {
		updateTableDatas();
	}
#endregion

#region LOGIC
	/// <summary>
	/// Collects the complete ids of the main player's teams, which extractTableData uses to decide
	/// which side of each match is the player's.
	/// </summary>
	private void updateDatas() {
		manager = ManagementDataManager.GetInstance();
		List<Team> myTeams = manager.MainPlayer.Teams;
		List<TeamId> myTeamsId = new List<TeamId>();
		for(int i=0; i<myTeams.Count; i++) {
			myTeamsId.Add(myTeams[i].Data.CompleteId);
		}
		myTeams.Clear();
		myTeams = null;
		
		int year = manager.selectedGame.CurrentCalendarTime.year;
		IList<Match> list = manager.MainPlayer.GetTeamsMatchesInYear(year);
		
		// If the first cached row is from a different year than the fetched matches (for example,
		// cached rows from year 3 and fetched matches from year 4), the whole cache is cleared
		// before merging.
		if(list.Count>0 && mCalendarMatches.Count>0 && mCalendarMatches[0].year!=list[0].matchData.calendarTime.year) {
			ClearAllDatas();
		}
		
		foreach(Match match in list) {
			// Friendly matches are never listed.
			if(match.competition.Competition.Type!=CompetitionType.Friendly) {
				CalendarItemTableData item = extractTableData(match, myTeamsId);
				// Look the item in the list using its custom hash code
				int index = getIndexOf(item, mCalendarMatches);
				// If not found
				if(index==-1) {
					// A cached row is overwritten only when its open flag differs from the fetched
					// one; otherwise the existing row is kept as it is.
					mCalendarMatches.Add(item);
				}
				else if(mCalendarMatches[index].open!=item.open) {
					mCalendarMatches[index].copyParams(item);
				}
			}
		}
		
		// New rows are added at the end, so the whole list is sorted again after every merge.
		SortExtensions.Sort<CalendarItemTableData>(mCalendarMatches, delegate(CalendarItemTableData item1, CalendarItemTableData item2) {
			return MatchPlayer.CompareMatchesForPriority(item1.mMatch, item2.mMatch);
		});
		
		myTeamsId.Clear();
		myTeamsId = null;
	}
	
	/// <summary>
	/// Extract the data for calendar item.
	/// </summary>
	/// <returns>
	/// The table data.
	/// </returns>
	/// <param name='iMatch'>
	/// I match.
	/// </param>
	/// <param name='iPlayerTeamsID'>
	/// I player teams I.
	/// </param>
	private CalendarItemTableData extractTableData(Match iMatch, List<TeamId> iPlayerTeamsID) {
		// Team names come from lookups that use LoadTeamsAsset as the not-found reaction. The
		// player's side is the home team if its id is in the list, otherwise the away team.
		string homeTeamName = manager.GetTeamById(iMatch.matchData.homeTeamId, TeamNotFoundReaction.LoadTeamsAsset).Data.Name;
		string awayTeamName = manager.GetTeamById(iMatch.matchData.awayTeamId, TeamNotFoundReaction.LoadTeamsAsset).Data.Name;
		TeamId playerTeamId;
		if(iPlayerTeamsID.Contains(iMatch.matchData.homeTeamId)) playerTeamId = iMatch.matchData.homeTeamId;
		else playerTeamId = iMatch.matchData.awayTeamId;
		
		return new CalendarItemTableData(iMatch, homeTeamName, awayTeamName, playerTeamId);
	}
	
	/// <summary>
	/// The competition name argument is not used; the full cached list is always sent.
	/// </summary>
	private void updateTable(string nCompetitionName) {
		setCalendarTable(mCalendarMatches);
	}
	private void updateTableDatas() {
		updateDatas();
		updateTable(string.Empty);
	}
	
	private void setCalendarTable(List<CalendarItemTableData> nDatas) {
		calendarTable.updateDatas(nDatas);
	}
	
	private void ReInit(){
		ClearAllDatas();
		updateTableDatas();
	}
	
	private void ClearAllDatas(){
		mCalendarMatches.Clear();
	}
	
	/// <summary>
	/// On the first call both positions are still equal, so the current local position is taken as
	/// the shown one and the hidden one is offset by StaticConf.UITranslatePos.away. Later calls
	/// only switch between the two positions, and the panel is enabled only while shown.
	/// </summary>
	public void MakeActive(bool nState = true) {
		if(hiddenPos == originalPos) {
			originalPos = transform.localPosition;
			hiddenPos = transform.localPosition + StaticConf.UITranslatePos.away;
		}
		transform.localPosition = nState?originalPos:hiddenPos;
		panel.enabled = nState;
	}
#endregion

#region LIST METHODS
	/// <summary>
	/// Inserts the item before the first row with a later week, so rows of the same week keep their
	/// insertion order; if no row is later, the item goes at the end.
	/// </summary>
	private static void sortedInsert(CalendarItemTableData item, List<CalendarItemTableData> list) {
		for(int i=0; i<list.Count; i++) {
			if (list[i].week>item.week) {
				list.Insert(i, item);
				return;
			}
		}
		
		list.Add(item);
	}
	
	/// <summary>
	/// Linear search by match id; returns -1 when no row has that id.
	/// </summary>
	private static int getIndexOf(CalendarItemTableData item, List<CalendarItemTableData> list) {
		for(int i=0; i<list.Count; i++) {
			if(item.hashID==list[i].hashID) return i;
		}
		return -1;
	}
#endregion
}
