/*
 * Fills a UIGrid with one instantiated prefab row per entry, for ranking rows, direct matches or
 * calendar rows. Each updateDatas overload destroys the previous rows, creates and fills new ones,
 * and picks a row of interest. It then asks uiViewOnChild for the best center point and
 * repositions the grid; the grid's onReposition callback then centers the view on that point. For
 * rankings and matches, a "my team" thumb is attached to the row of interest. The thumb is moved
 * out of the grid before the old rows are destroyed.
 */
using UnityEngine;
using FootballManagement;
using System.Collections.Generic;
using UIRankingTable;
using UIMenu;

public class HeaderAndList : MonoBehaviour {
	#region serialize fields
	[SerializeField] private GameObject itemPrefab;
	[SerializeField] private Transform gridTransform;
	[SerializeField] private Transform thumbMyTeam;
	
	private UIGrid mGrid;
	
	[SerializeField] private UIViewChild uiViewOnChild;
	private Transform objectToCenter;
	#endregion
	
	public UIFont highlightFont;
	public FontStyle highlightStyle;
	public int highlightSize = 40;
	
	[SerializeField] public Vector3 thumbDisplace = new Vector3(-1.6f, 0f, 0f);
	
	/// <summary>
	/// ReCenter is hooked to the grid so that centering runs only after Reposition has laid out the
	/// new rows.
	/// </summary>
	void Awake() {
		mGrid = gridTransform.gameObject.GetComponent<UIGrid>();
		mGrid.onReposition += ReCenter;
	}
	
	void Start() {
		this.enabled = false;
	}
	
	void OnDestroy() {
		mGrid.onReposition -= ReCenter;
		mGrid = null;
		itemPrefab = null;
		Destroy(gridTransform);
		gridTransform = null;
	}
	
	private void SetCenterOn(Transform nCenter) {
		objectToCenter = nCenter;
	}
	
	/// <summary>
	/// The view component is enabled only for the centering call and then disabled again.
	/// </summary>
	private void ReCenter() {
		if(uiViewOnChild != null && objectToCenter != null) {
			uiViewOnChild.enabled = true;
			uiViewOnChild.CenterTo(objectToCenter);
			uiViewOnChild.enabled = false;
		}
	}
	
	/// <summary>
	/// The thumb is moved to the grid's parent first, because it may be a child of a row that is
	/// about to be destroyed.
	/// </summary>
	private void ClearAllChildren() {
		if(thumbMyTeam != null) {
			thumbMyTeam.parent = mGrid.transform.parent;
		}
		
		// Destroy takes effect at the end of the frame, so the rows are also deactivated and then
		// detached, which removes them from the grid's children at once.
		for(int i=0; i<gridTransform.childCount; i++) {
			GameObject go = gridTransform.GetChild(i).gameObject;
			go.SetActive(false);
			Destroy(go);
		}
		gridTransform.DetachChildren();
	}
	
	/// <summary>
	/// Places the thumb under the new parent at thumbDisplace with identity rotation and unit
	/// scale, and makes it visible.
	/// </summary>
	private void attachThumb(Transform nTransform) {
		thumbMyTeam.parent = nTransform;
		thumbMyTeam.localPosition = thumbDisplace;
		thumbMyTeam.localRotation = Quaternion.identity;
		thumbMyTeam.localScale = Vector3.one;
		thumbMyTeam.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// The last highlighted row becomes the point of interest; if no row is highlighted, -1 is
	/// passed to ChooseBestCenterPoint.
	/// </summary>
	public void updateDatas(List<RankingItemTableData> nDatas) {
		ClearAllChildren();
		
		GameObject[] items = new GameObject[nDatas.Count];
		RankingChampsItem uitem;
		int indexPOI = -1;
		for(int i=0; i<nDatas.Count; i++) {
			items[i] = createItemGO(itemPrefab, gridTransform);
			// Names are zero-padded, so index 4 becomes "005th position".
			items[i].name = (i+1).ToString("000") + "th position";
			
			uitem = items[i].GetComponent<RankingChampsItem>();
			setDatasPerUIRank(nDatas[i], uitem);
			if(nDatas[i].highlighted) {
				indexPOI = i;
				attachThumb(uitem.transform);
			}
		}
		
		// items is never null here; the check only skips centering when the list is empty.
		if(items!=null && items.Length>0) {
			SetBestCenterPoint(indexPOI, items, new Vector3(mGrid.cellWidth, mGrid.cellHeight, 0f));
		}
		
		mGrid.Reposition();
	}
	/// <summary>
	/// A row counts as the player's when either team is in the main player's team list; the last
	/// such row becomes the point of interest and gets the thumb.
	/// </summary>
	public void updateDatas(List<Match> nDatas) {
		ClearAllChildren();
		
		GameObject[] items = new GameObject[nDatas.Count];
		UIMatchElem uitem;
		int indexPOI = -1;
		for(int i=0; i<nDatas.Count; i++) {
			items[i] = createItemGO(itemPrefab, gridTransform);
			items[i].name =((i+1).ToString("000") + "th direct match");
			
			uitem = items[i].GetComponent<UIMatchElem>();
			setDatasPerUIMatch(nDatas[i], uitem);
			
			ManagementDataManager manager = ManagementDataManager.GetInstance();
			List<Team> players = manager.MainPlayer.Teams;
			Team teamHome = manager.GetTeamById(nDatas[i].matchData.homeTeamId, TeamNotFoundReaction.LoadTeamsAsset);
			Team teamAway = manager.GetTeamById(nDatas[i].matchData.awayTeamId, TeamNotFoundReaction.LoadTeamsAsset);
			bool isPlayerMatch = players.Contains(teamHome) || players.Contains(teamAway);
			
			players = null;
			teamHome = null;
			teamAway = null;
			
			if(isPlayerMatch) {
				indexPOI = i;
				attachThumb(uitem.transform);
			}
		}
		
		if(items!=null && items.Length>0) {
			SetBestCenterPoint(indexPOI, items, new Vector3(mGrid.cellWidth, mGrid.cellHeight, 0f));
		}
		
		mGrid.Reposition();
	}
	/// <summary>
	/// Here the point of interest is the first open match, and no thumb is attached.
	/// </summary>
	public void updateDatas(List<UICalendarTable.CalendarItemTableData> nDatas) {
		ClearAllChildren();
		
		GameObject[] items = new GameObject[nDatas.Count];
		UICalendarTable.CalendarChampsItem uitem;
		int indexPOI = -1;
		bool iS_firstOpenMatch = true;
		for(int i=0; i<nDatas.Count; i++) {
			items[i] = createItemGO(itemPrefab, gridTransform);
			items[i].name = (i+1).ToString("000") + "th match";
			
			uitem = items[i].GetComponent<UICalendarTable.CalendarChampsItem>();
			setDatasPerUICalendar(nDatas[i], uitem);
			
			if(iS_firstOpenMatch && nDatas[i].open) {
				indexPOI = i;
				iS_firstOpenMatch=false;
			}
		}
		
		if(items!=null && items.Length>0) {
			SetBestCenterPoint(indexPOI, items, new Vector3(mGrid.cellWidth, mGrid.cellHeight, 0f));
		}
		mGrid.Reposition();
	}
	
	private void SetBestCenterPoint(int indexPOI, GameObject[] items, Vector3 objSize) {
		Transform centerPoint = uiViewOnChild.ChooseBestCenterPoint(indexPOI, items, objSize);
		
		SetCenterOn(centerPoint);
	}
	
	/// <summary>
	/// Draws are derived as played minus won and lost: 10 played, 6 won and 1 lost give 3 drawn.
	/// Goal difference is goals scored minus goals taken.
	/// </summary>
	private void setDatasPerUIRank(RankingItemTableData nDatas, RankingChampsItem nUItem) {
		nUItem.setPosition(nDatas.position);
		nUItem.setTeamName(nDatas.teamName);
		nUItem.setPlayedMatches(nDatas.caps);
		nUItem.setMatchesWon(nDatas.matchesWon);
		nUItem.setMatchesLost(nDatas.matchesLost);
		nUItem.setMatchesDraw(nDatas.caps - (nDatas.matchesWon + nDatas.matchesLost));
		nUItem.setGoals(nDatas.goalsScored);
		nUItem.setGoalsTaken(nDatas.goalsTaken);
		nUItem.setGoalsDifference(nDatas.goalsScored - nDatas.goalsTaken);
		nUItem.setScore(nDatas.score);
		nUItem.setHighlight(nDatas.highlightColor);
	}
	/// <summary>
	/// Score and result colour are set only for matches that are no longer open.
	/// </summary>
	private void setDatasPerUICalendar(UICalendarTable.CalendarItemTableData nDatas, UICalendarTable.CalendarChampsItem nUItem) {
		nUItem.setWeek(nDatas.week);
		nUItem.setHomeTeamName(nDatas.homeTeamName);
		nUItem.setAwayTeamName(nDatas.awayTeamName);
		nUItem.setCompetition(nDatas.competitionSprite);
		if(!nDatas.open) {
			nUItem.setScore(nDatas.homeTeamScore, nDatas.awayTeamScore);
			nUItem.setResultColor(nDatas.winnerTeamId.teamId, nDatas.loserTeamId.teamId, nDatas.playerTeamId.teamId);
		}
	}
	/// <summary>
	/// Scores stay -1 while the match is open, and -1 is also passed in the numeric slot after each
	/// team name. A second leg whose first leg is closed shows the first-leg score; every other
	/// match gets -1, -1.
	/// </summary>
	private void setDatasPerUIMatch(Match nMatch, UIMatchElem nUItem) {
		Team team = ManagementDataManager.GetInstance().GetTeamById(nMatch.matchData.homeTeamId, 
																TeamNotFoundReaction.LoadTeamsAsset);
		Team awayTeam = ManagementDataManager.GetInstance().GetTeamById(nMatch.matchData.awayTeamId, 
																	TeamNotFoundReaction.LoadTeamsAsset);
		
		bool imPlaying_homeGame = team.MainPlayerPlaysHere();
		bool imPlaying_awayGame = awayTeam.MainPlayerPlaysHere();
		
		int homeScore=-1, awayScore = -1;
		if(!nMatch.matchData.open){
			homeScore = nMatch.matchData.goalsHomeTeam;
			awayScore = nMatch.matchData.goalsAwayTeam;
		}
		
		nUItem.SetInfo(team.Data.Name, -1, imPlaying_homeGame, awayTeam.Data.Name, -1, imPlaying_awayGame, homeScore, awayScore, false);
		if(nMatch.matchData.leg==CompetitionLeg.Second && !nMatch.FirstLegTwinMatch.matchData.open) {
			nUItem.SetFirstLegResults(nMatch.FirstLegTwinMatch.matchData.goalsHomeTeam, 
				nMatch.FirstLegTwinMatch.matchData.goalsAwayTeam);
		} else {
			nUItem.SetFirstLegResults(-1, -1);
		}
	}
	
	/// <summary>
	/// Creates the instance under the given parent with an identity local transform and the
	/// parent's layer. The temporary name uses the child count before parenting, and the callers
	/// overwrite it.
	/// </summary>
	private GameObject createItemGO(GameObject nItemPrefab, Transform nTransform) {
		GameObject itemGO = Instantiate(nItemPrefab) as GameObject;
		
		itemGO.name = nTransform.childCount + "th";
		itemGO.transform.parent = nTransform;
		itemGO.transform.localScale = Vector3.one;
		itemGO.transform.localRotation = Quaternion.identity;
		itemGO.transform.localPosition = Vector3.zero;
		itemGO.layer = nTransform.gameObject.layer;
		
		itemGO.SetActive(true);
		
		return itemGO;
	}
}
