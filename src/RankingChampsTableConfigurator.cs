/*
 * Shows the main player's competition standings or fixture lists for the current calendar year,
 * split into a club context and a national-team context. On Start it fills four caches keyed by
 * competition hash and then phase number: rankings for round-robin phases and matches for
 * direct-match phases. It then fills the competition buttons from the active context, picks a
 * starting competition, phase and group, and draws the table. mCurrentRanks and mCurrentMatches
 * point at either the club or the national caches, and isCurrentContextNational tells which by
 * reference. Button clicks and the context toggle move the current indexes and redraw; scheduling,
 * main-player and contract events clear the data, and all but the main-player change rebuild it.
 */
using System.Collections.Generic;
using FootballManagement;
using System.Linq;
using UnityEngine;
using System;

public class RankingChampsTableConfigurator : MonoBehaviour {

    #region members
    // Inspector Vars
    [SerializeField]
    UILabelLocalized tableTitle;
    [SerializeField]
    UILabelLocalized tableTitlePhase;
    [SerializeField]
    HeaderAndList rankingTable;
    [SerializeField]
    HeaderAndList matchesTable;
	[SerializeField]
	ButtonsRankingCascadeConfigurator buttonsUtility;
    [SerializeField]
    UIButtonConfigurator buttonNatContext;
    [SerializeField]
    UIButtonConfigurator buttonClubContext;
    [SerializeField]
    UIPanel matchesPanel;
    [SerializeField]
    UIPanel rankingPanel;

    //Internal vars
    private Dictionary<int, Dictionary<int, List<UIRankingTable.RankingItemTableData>>> mClubRanks;
    /// <summary>
    /// Outer key is the competition instance hash and inner key is the 1-based phase number; the
    /// lists hold the group matches of the main player's club in that phase.
    /// </summary>
    private Dictionary<int, Dictionary<int, List<Match>>> mClubMatches;
    /// <summary>
    /// Same shape as mClubRanks, but built from the main player's national team.
    /// </summary>
    private Dictionary<int, Dictionary<int, List<UIRankingTable.RankingItemTableData>>> mNationalRanks;
    private Dictionary<int, Dictionary<int, List<Match>>> mNationalMatches;

    /// <summary>
    /// Holds a reference to either the club or the national cache, never a copy, so Clear or Add
    /// through this field changes that cache directly.
    /// </summary>
    private Dictionary<int, Dictionary<int, List<UIRankingTable.RankingItemTableData>>> mCurrentRanks;
    private Dictionary<int, Dictionary<int, List<Match>>> mCurrentMatches;
    /// <summary>
    /// Title texts for the selected competition and phase, written by setCurrentDatasIndexes and
    /// drawn by updateDisplayedTable.
    /// </summary>
    private string mCurrCompetitionName;
    private string mCurrPhaseName;

    /// <summary>
    /// Zero means nothing is selected; ClearAllInedexes resets all three to zero, and
    /// updateDisplayedTable draws no table while the phase is zero.
    /// </summary>
    private int mCurrentCompetitionHash;
    private int mCurrentPhaseNum;
    private int mCurrentGroupNum;
    /// <summary>
    /// Written only by updateTableContentTo; it decides whether the ranking panel or the matches
    /// panel is shown.
    /// </summary>
    private CompetitionPhaseType mCurrentPhaseType;

	private ManagementDataManager mManager;

	/// <summary>
	/// These positions are captured on the first MakeActive call, each hidden one being its
	/// original plus StaticConf.UITranslatePos.away; until then they hold the default zero vector.
	/// </summary>
	private Vector3 originalPos, hiddenPos;
	private Vector3 rankOriginalPos, rankHiddenPos;
	private Vector3 dmOriginalPos, dmHiddenPos;
    
	/// <summary>
	/// The selection that was last requested, either from a clicked button or copied from the
	/// current indexes by setChangeTo_ToCurrent.
	/// </summary>
	private ButtonRankingIDs.RankingIDs mChangeTo;
    private CompetitionsIcon mCompToIcon;
    /// <summary>
    /// Kept so that the contract handler can be removed from the same player even after
    /// mManager.MainPlayer has changed.
    /// </summary>
    private Player mSubscribedPlayer;
    #endregion

    #region init_datas
    /// <summary>
    /// Runs before Start, so the caches and mManager already exist when Start subscribes and builds
    /// the table.
    /// </summary>
    void Awake(){
        InitLocals();
		mManager = ManagementDataManager.GetInstance();
	}
	/// <summary>
	/// The component disables itself after building. The event handlers and the public methods are
	/// still called directly, so the table keeps reacting while disabled.
	/// </summary>
	void Start () {
        SubscribeToActions();
		InitTable();
        this.enabled = false;
    }

    /// <summary>
    /// mManager.MainPlayer is dereferenced here without a null check, so a main player must exist
    /// when Start runs.
    /// </summary>
    void SubscribeToActions()
    {
        Scheduler.Instance.OnFinishedScheduling += HandleOnFinishedScheduling;

        mManager.OnMainPlayerChange += HandleOnMainPlayerChanged;
        mSubscribedPlayer = mManager.MainPlayer;
        mSubscribedPlayer.OnContractUpdate += HandleOnContractUpdate;
    }
    /// <summary>
    /// The club context is the default because the current pointers start out aimed at the club
    /// caches.
    /// </summary>
    void InitLocals() {
        mClubRanks = new Dictionary<int, Dictionary<int, List<UIRankingTable.RankingItemTableData>>>();
        mClubMatches = new Dictionary<int, Dictionary<int, List<Match>>>();

        mNationalRanks = new Dictionary<int, Dictionary<int, List<UIRankingTable.RankingItemTableData>>>();
        mNationalMatches = new Dictionary<int, Dictionary<int, List<Match>>>();

        mCurrentRanks = mClubRanks;
        mCurrentMatches = mClubMatches;

        mCompToIcon = CompetitionsIcon.getInstance();

        mChangeTo = new ButtonRankingIDs.RankingIDs();

        mCurrCompetitionName = string.Empty;
        mCurrPhaseName = string.Empty;
    }
    void InitTable() {

        updateDatas();

        InitCompetitionsButtons();
		buttonsUtility.SetActiveStateToAllBut (true, mCurrentCompetitionHash);
        InitContextSwapButtons();

        // Searches only club-type teams. If one yields a cached phase and group, the context
        // switches to the club side and the indexes move to that selection.
        setupCurrentDatasIndexes(mManager.selectedGame.CurrentCalendarTime,false,true);
        updateDisplayedTable();
	}
    /// <summary>
    /// Gives one button slot to each competition in the current rankings cache. The ranking and
    /// match caches always get the same competition keys, so walking the rankings covers every
    /// competition. Slots that end up unused are switched off at the end.
    /// </summary>
    void InitCompetitionsButtons()
    {
        ButtonRankingIDs currBRId;
        UIButtonConfigurator currBtn;

        //Enabling and configuring all the buttons in context
        int i = 0;
        // The order of the buttons follows the enumeration order of the dictionary.
        foreach (KeyValuePair<int, Dictionary<int, List<UIRankingTable.RankingItemTableData>>> currCompRanks in mCurrentRanks)
        {
            var compInst = mManager.GetCompetitionInstanceById(currCompRanks.Key);
            currBtn = buttonsUtility.configurators[i];
            currBRId = buttonsUtility.buttonRankID[i];
            currBRId.Reset();

            //Loading button graphics and specifics IDs
            currBtn.gameObject.SetActive(true);
            SetButtonCompetitionLook(currBtn, compInst);

            //Add data to the button rank ids
            Team mainPlayerTeamInContx = isCurrentContextNational() ? mManager.MainPlayer.NationalTeam : mManager.MainPlayer.Club;
            // The team's phase list drives which phase and group the slot will open.
            List<PhaseAndGroupNum> teamPhaseGroups = compInst.GetPhasesNumsAndGroupTeamPlaysIn(mainPlayerTeamInContx);

            // Each phase that is initialized and has a non-empty cached ranking or match list
            // overwrites the slot's IDs. The slot therefore ends with the last such phase in list
            // order.
            for (int j = 0; j < teamPhaseGroups.Count; j++) {
                CompetitionStatus cStatus = compInst.GetPhase(teamPhaseGroups[j].phaseNum).status;
                int cPhaseNum = teamPhaseGroups[j].phaseNum;
                WeekOfYear? lastPhasesMatchesWeek = null;
                if (cStatus != CompetitionStatus.Uninitialized &&
                   ((mCurrentRanks.ContainsKey(currCompRanks.Key) && mCurrentRanks[currCompRanks.Key].ContainsKey(cPhaseNum) && mCurrentRanks[currCompRanks.Key][cPhaseNum].Count > 0)
                   || (mCurrentMatches.ContainsKey(currCompRanks.Key) && mCurrentMatches[currCompRanks.Key].ContainsKey(cPhaseNum) && mCurrentMatches[currCompRanks.Key][cPhaseNum].Count > 0)))
                {

                    if (lastPhasesMatchesWeek.HasValue)
                    {
                        if (lastPhasesMatchesWeek.HasValue && compInst.Competition.Phases[cPhaseNum - 1].FirstMatchesWeek >= lastPhasesMatchesWeek.Value)
                        {
                            continue;
                        }
                    }

                    currBRId.isNationalContext = isCurrentContextNational();
                    currBRId.competitionHash = currCompRanks.Key;
                    currBRId.phaseNum = cPhaseNum;
                    currBRId.groupNum = teamPhaseGroups[j].groupNum;
                    currBRId.empty = false;

                    // Phases in the competition definition are stored 0-based, while phase numbers
                    // are 1-based, hence the minus one.
                    var phaze = compInst.Competition.Phases[cPhaseNum - 1];
                    lastPhasesMatchesWeek = phaze.FirstMatchesWeek;

                }
            }

            bool configuredEmptyButton = false;

            // When the team plays in no phase yet but the scheduler reports a positive qualifying
            // phase, the slot is marked empty with group 0. Clicking it is then ignored by
            // updateCurrentDatasIndexesTo.
            if (teamPhaseGroups.Count == 0)
            {
                int phaseToWhichTeamQualifies = compInst.CompetitionScheduler.TeamQualifies(mainPlayerTeamInContx);
                if (phaseToWhichTeamQualifies > 0)
                {
                    currBRId.isNationalContext = isCurrentContextNational();
                    currBRId.competitionHash = compInst.HashCode;
                    currBRId.phaseNum = phaseToWhichTeamQualifies;
                    currBRId.groupNum = 0;
                    currBRId.empty = true;
                    configuredEmptyButton = true;
                }

            }

            // A slot with no usable phase or group is not kept. Decrementing i here cancels the
            // increment below, so the next competition reuses the slot, or the trailing loop
            // switches it off if none follows.
            if (!configuredEmptyButton) {
                if (currBRId.phaseNum == 0 || currBRId.groupNum == 0) {
                    --i;
                }
            }

            ++i;
            // Competitions beyond the number of available buttons get no button.
            if (i >= buttonsUtility.getButtons().Length)
            {
                break;
            }
        }

        //Disabling all the other buttons
        for (; i < buttonsUtility.getButtons().Length; ++i)
        {
            buttonsUtility.getButtons()[i].SetActive(false);
        }
    }
    /// <summary>
    /// Sets the competition's sprite and its upper-cased short name. Name is used only when
    /// ShortName is null, not when it is empty.
    /// </summary>
    void SetButtonCompetitionLook(UIButtonConfigurator iButtonConf, CompetitionInstanceData iCompInst)
    {
        string buttonSprite = mCompToIcon.competitionToSpriteName(iCompInst.Competition);
        iButtonConf.setSprite(buttonSprite);

        string label = iCompInst.Competition.ShortName ?? iCompInst.Competition.Name;
        iButtonConf.setLabel(label.ToUpper());
    }
    /// <summary>
    /// The toggles are shown only when both the club and the national side have at least one cached
    /// competition. The toggle for the context already on screen is given active state false, and
    /// the other one true.
    /// </summary>
    void InitContextSwapButtons()
    {
        if ((mNationalRanks.Count <= 0 && mNationalMatches.Count <= 0) || (mClubRanks.Count <= 0 && mClubMatches.Count <= 0))
        {
            buttonNatContext.gameObject.SetActive(false);
            buttonClubContext.gameObject.SetActive(false);
        }
        else
        {
            buttonNatContext.gameObject.SetActive(true);
            buttonClubContext.gameObject.SetActive(true);

            //Settin default context button 
            buttonNatContext.setActiveState(!isCurrentContextNational());
            buttonClubContext.setActiveState(isCurrentContextNational());
        }
    }
    #endregion

    #region deinit_datas
    /// <summary>
    /// ClearAllDatas has to run before the caches are set to null, because it calls Clear on them.
    /// Unsubscribing needs mManager, which is still set here.
    /// </summary>
    void OnDestroy(){ 
		tableTitle = null;
		tableTitlePhase = null;
		rankingTable = null;
		matchesTable = null;

		ClearAllDatas();
        
        mClubRanks = null;
        mClubMatches = null;

        mNationalRanks = null;
        mNationalMatches = null;

        mCurrentRanks = null;
        mCurrentMatches = null;

        mCurrCompetitionName = null;
        mCurrPhaseName = null;

        UnsubscribeFromActions();
    }

    /// <summary>
    /// Rebuilds everything for the current year. The context pointers are kept, so
    /// InitCompetitionsButtons fills the buttons from the context that was showing before.
    /// </summary>
    void ReInit()
    {
        ClearAllDatas();
        InitTable();
    }

    void ClearAllDatas()
    {
        ClearAllInedexes();
        mClubRanks.Clear();
        mClubMatches.Clear();
        mNationalRanks.Clear();
        mNationalMatches.Clear();
        // The current pointers refer to caches already cleared above. These calls empty nothing
        // new, and the context itself is not changed.
        mCurrentRanks.Clear();
        mCurrentMatches.Clear();
    }

    /// <summary>
    /// Only contract changes that can alter the main player's club or national team trigger a
    /// rebuild; other change types are ignored.
    /// </summary>
    void HandleOnContractUpdate(PlayerData.ContractChangeType iType, PlayerContract contract)
    {
        if (iType == PlayerData.ContractChangeType.NewAutoSigned ||
            iType == PlayerData.ContractChangeType.Signed ||
            iType == PlayerData.ContractChangeType.Renewed ||
            iType == PlayerData.ContractChangeType.ExpiredDueToOtherSigned)
        {
            ReInit();
        }
    }

    void HandleOnFinishedScheduling()
    {
        ReInit();
    }

    /// <summary>
    /// Clears the titles and the data without rebuilding. The table stays empty until a finished
    /// scheduling pass or a contract event calls ReInit. The contract handler is moved from the old
    /// main player to the new one, and either may be null.
    /// </summary>
    void HandleOnMainPlayerChanged()
    {
        tableTitle.text = string.Empty;
        tableTitlePhase.text = string.Empty;
        ClearAllDatas();

        if (mSubscribedPlayer != null)
            mSubscribedPlayer.OnContractUpdate -= HandleOnContractUpdate;
        mSubscribedPlayer = mManager.MainPlayer;
        if (mSubscribedPlayer != null)
            mSubscribedPlayer.OnContractUpdate += HandleOnContractUpdate;
    }

    void ClearAllInedexes()
    {
        mCurrentCompetitionHash = 0;
        mCurrentPhaseNum = 0;
        mCurrentGroupNum = 0;
    }

    /// <summary>
    /// Removes all three subscriptions made in SubscribeToActions and drops the stored player.
    /// </summary>
    public virtual void UnsubscribeFromActions()
    {
        if (mSubscribedPlayer != null)
            mSubscribedPlayer.OnContractUpdate -= HandleOnContractUpdate;
        mSubscribedPlayer = null;
        mManager.OnMainPlayerChange -= HandleOnMainPlayerChanged;

        Scheduler.Instance.OnFinishedScheduling -= HandleOnFinishedScheduling;
    }
    #endregion

    #region setup
    // Use this function to update the table to the new year's one
    private void setupCurrentDatasIndexes(WeekOfYear iCalendarTime)
    {
        // The caps list is used only as an emptiness test. If the main player has no caps this
        // year, the indexes and the context are left as they were.
        List<TeamCompetitionCap> mainPlCompsCaps = mManager.MainPlayer.GetTeamsCompetitionsCapsInYear(iCalendarTime.year);
        if (mainPlCompsCaps.Count > 0)
        {
            int compInstHash = 0;
            int phaseNum = 0;
            int groupNum = 0;

            // Every team is searched, whatever its type, and the loop stops at the first team that
            // yields both a phase and a group.
            for (int i = 0; i < mManager.MainPlayer.Teams.Count && groupNum == 0; ++i)
            {
                GetValidIndexesPerTeamInYear(mManager.MainPlayer.Teams[i], iCalendarTime.year, out compInstHash, out phaseNum, out groupNum);

                // GetValidIndexesPerTeamInYear has already switched the context to this team's
                // type, so the context now matches the selection. If no team matches, the context
                // is left on the type of the last team checked.
                if (phaseNum != 0 && groupNum != 0)
                {
                    var compInst = mManager.GetCompetitionInstanceById(compInstHash);
                    setCurrentDatasIndexes(compInst, phaseNum, groupNum);
                    setChangeTo_ToCurrent();
                    break;
                }
            }
        }
        mainPlCompsCaps.Clear();
        mainPlCompsCaps = null;
    }
    /// <summary>
    /// Same search as the overload above, but only teams whose national-or-club type matches
    /// iIsANationalTeam are tried. This means the context can only switch to that side.
    /// </summary>
    private void setupCurrentDatasIndexes(WeekOfYear iCalendarTime, bool iIsANationalTeam, bool iUpdateActiveButtons = true)
    {
        List<TeamCompetitionCap> mainPlCompsCaps = mManager.MainPlayer.GetTeamsCompetitionsCapsInYear(iCalendarTime.year);
        if (mainPlCompsCaps.Count > 0)
        {
            int compInstHash = 0;
            int phaseNum = 0;
            int groupNum = 0;

            for (int i = 0; i < mManager.MainPlayer.Teams.Count && groupNum == 0; ++i)
            {
                Team currTeam = mManager.MainPlayer.Teams[i];
                // Both National and NationalUnder count as national; every other TeamType counts
                // as club.
                if ((currTeam.Data.Type == TeamType.National || currTeam.Data.Type == TeamType.NationalUnder) == iIsANationalTeam)
                {
                    GetValidIndexesPerTeamInYear(currTeam, iCalendarTime.year, out compInstHash, out phaseNum, out groupNum);

                    if (phaseNum != 0 && groupNum != 0)
                    {
                        var compInst = mManager.GetCompetitionInstanceById(compInstHash);
                        setCurrentDatasIndexes(compInst, phaseNum, groupNum, iUpdateActiveButtons);
                        setChangeTo_ToCurrent();
                        break;
                    }
                }
            }
        }
        mainPlCompsCaps.Clear();
        mainPlCompsCaps = null;
    }

    /// <summary>
    /// Looks through the competitions that appear both in the main player's caps for the year and
    /// in the team's own year competitions, in caps order. For the first competition with a cached
    /// phase and a non-zero group it returns the hash, phase and group; when none is found, all
    /// three outputs stay zero. It also switches the current context to the team's type, so the
    /// cache lookups below read that side.
    /// </summary>
    void GetValidIndexesPerTeamInYear(Team iTeam, int iYear, out int oCompInstHash, out int oPhaseNum, out int oGroupNum)
    {
        List<TeamCompetitionCap> mainPlCompsCaps = mManager.MainPlayer.GetTeamsCompetitionsCapsInYear(iYear);
        List<CompetitionInstanceData> teamCompInsts = iTeam.GetYearCompetitions(iYear);

        oCompInstHash = 0;
        oPhaseNum = 0;
        oGroupNum = 0;

        SetCurrentContext(iTeam.Data.Type);

        for (int i = 0; i < mainPlCompsCaps.Count; ++i)
        {
            var compInst = mainPlCompsCaps[i].competitionInstance;
            if (teamCompInsts.Contains(compInst))
            {
                List<PhaseAndGroupNum> teamPhaseGroups = compInst.GetPhasesNumsAndGroupTeamPlaysIn(iTeam);

                int compHash = compInst.HashCode;
                // Declared outside the phase loop so that the chosen phase can be compared across
                // iterations.
                WeekOfYear? lastPhasesMatchesWeek = null;

                for (int j = 0; j < teamPhaseGroups.Count; j++)
                {
                    int phaseNum = teamPhaseGroups[j].phaseNum;
                    if ((mCurrentRanks.ContainsKey(compHash) && mCurrentRanks[compHash].ContainsKey(phaseNum) && mCurrentRanks[compHash][phaseNum].Count > 0)
                       || (mCurrentMatches.ContainsKey(compHash) && mCurrentMatches[compHash].ContainsKey(phaseNum) && mCurrentMatches[compHash][phaseNum].Count > 0))
                    {

                        // A later phase replaces the chosen one only if its first matches week
                        // comes strictly earlier, so the earliest-starting cached phase wins. For
                        // example, phases 2 (week 20) and 1 (week 10) in that order: phase 2 is
                        // taken first, then phase 1 replaces it because 10 < 20.
                        if (lastPhasesMatchesWeek.HasValue)
                        {
                            if (lastPhasesMatchesWeek.HasValue && compInst.Competition.Phases[phaseNum - 1].FirstMatchesWeek >= lastPhasesMatchesWeek)
                            {
                                continue;
                            }
                        }

                        oCompInstHash = compInst.HashCode;
                        oPhaseNum = phaseNum;
                        oGroupNum = teamPhaseGroups[j].groupNum;

                        CompetitionPhaseData phaze = compInst.Competition.Phases[oPhaseNum-1];
                        lastPhasesMatchesWeek = phaze.FirstMatchesWeek;
                    }
                }

                // A competition that gave a phase but no group does not stop the search, and the
                // next competition is tried.
                if (oPhaseNum != 0 && oGroupNum != 0)
                {
                    break;
                }
            }
        }

        teamCompInsts.Clear();
        teamCompInsts = null;
	}

    void SetCurrentContext(bool isNational)
    {
        if (isNational)
        {
            mCurrentRanks = mNationalRanks;
            mCurrentMatches = mNationalMatches;
        }
        else
        {
            mCurrentRanks = mClubRanks;
            mCurrentMatches = mClubMatches;
        }
    }

    void SetCurrentContext(TeamType iTeamType)
    {
        SetCurrentContext(iTeamType == TeamType.National || iTeamType == TeamType.NationalUnder);
    }
    #endregion

    #region datas_update
    /// <summary>
    /// Rebuilds both contexts for the current year. It then adds a placeholder entry for each
    /// qualification whose competition has phases this year and is not yet cached on either side.
    /// For example, a club qualification to phase 3 of competition X gives mClubRanks[X] = {3: []}
    /// and mClubMatches[X] = {3: []}. Because these lists are empty, no table is drawn for the
    /// placeholder.
    /// </summary>
    private void updateDatas()
    {
        Team cTeam = mManager.MainPlayer.Club;
        Team nTeam = mManager.MainPlayer.NationalTeam;

        int currYear = mManager.selectedGame.CurrentCalendarTime.year;

        updateCompetitionsDatasInYear(currYear, cTeam, mClubRanks, mClubMatches);
        updateCompetitionsDatasInYear(currYear, nTeam, mNationalRanks, mNationalMatches);

        List<PlayerCompetitionQualification> qualifications = mManager.MainPlayer.GetCompetitionsQualifications();
        for (int i = 0; i < qualifications.Count; ++i)
        {
            var currQual = qualifications[i];
            var compInst = mManager.GetCompetitionInstanceById(currQual.compInstId);

            //Only process qualifications which are specified for a year's phase
            if (compInst.HasPhasesInYear(currYear) &&
               !mClubRanks.ContainsKey(compInst.HashCode) && !mClubMatches.ContainsKey(compInst.HashCode) &&
               !mNationalRanks.ContainsKey(compInst.HashCode) && !mNationalMatches.ContainsKey(compInst.HashCode))
            {

                var rTempDict = new Dictionary<int, List<UIRankingTable.RankingItemTableData>>();
                var rTempList = new List<UIRankingTable.RankingItemTableData>();
                rTempDict.Add(currQual.phaseNum, rTempList);

                var mTempDict = new Dictionary<int, List<Match>>();
                var mTempList = new List<Match>();
                mTempDict.Add(currQual.phaseNum, mTempList);

                // A qualification whose team is neither the current club nor the current national
                // team is dropped. The temporary dictionaries are then discarded.
                if (cTeam != null && currQual.teamId == cTeam.Data.HashCode)
                {
                    mClubRanks.Add(compInst.HashCode, rTempDict);
                    mClubMatches.Add(compInst.HashCode, mTempDict);
                }
                else if (nTeam != null && currQual.teamId == nTeam.Data.HashCode)
                {
                    mNationalRanks.Add(compInst.HashCode, rTempDict);
                    mNationalMatches.Add(compInst.HashCode, mTempDict);
                }
            }
        }
    }

    /// <summary>
    /// A null team leaves both caches untouched. For every non-friendly competition, both caches
    /// get a fresh per-phase dictionary, even when one of them is empty. An existing entry is
    /// cleared and then replaced rather than merged.
    /// </summary>
    private void updateCompetitionsDatasInYear(int iYear, Team iTeam, Dictionary<int, Dictionary<int, List<UIRankingTable.RankingItemTableData>>> oRankings, Dictionary<int, Dictionary<int, List<Match>>> oMatches)
    {
        if (iTeam != null)
        {
            CompetitionInstanceData _tempCompInstance;
            Dictionary<int, List<UIRankingTable.RankingItemTableData>> _tempRankDict = null;
            Dictionary<int, List<Match>> _tempMatchDict = null;
            List<TeamCompetitionCap> teamsComp = MatchesScheduler.GetTeamsCompetitionsCapsInYear(iYear, iTeam);
            for (int i = 0; i < teamsComp.Count; ++i)
            {
                _tempCompInstance = teamsComp[i].competitionInstance;

                //Friendlies matches do not have to be inserted in the rankings list, since they don't have a ranking shown.
                if (_tempCompInstance.Competition.Type != CompetitionType.Friendly)
                {
                    _tempRankDict = getRanksPerPhaseInCompetition(_tempCompInstance, iTeam);
                    _tempMatchDict = getMatchesPerPhaseInCompetition(_tempCompInstance, iTeam);

                    if (oRankings.ContainsKey(_tempCompInstance.HashCode))
                    {
                        oRankings[_tempCompInstance.HashCode].Clear();
                        oRankings[_tempCompInstance.HashCode] = _tempRankDict;
                    }
                    else
                    {
                        oRankings.Add(_tempCompInstance.HashCode, _tempRankDict);
                    }

                    if (oMatches.ContainsKey(_tempCompInstance.HashCode))
                    {
                        oMatches[_tempCompInstance.HashCode].Clear();
                        oMatches[_tempCompInstance.HashCode] = _tempMatchDict;
                    }
                    else
                    {
                        oMatches.Add(_tempCompInstance.HashCode, _tempMatchDict);
                    }
                }
            }
            teamsComp.Clear();
            teamsComp = null;
        }
    }
    #endregion

    #region tables_datas
    #region rank_datas

    /// <summary>
    /// Only round-robin phases get a ranking list, keyed by phase number. Each phase number may
    /// appear only once in the team's phase list, since Dictionary.Add throws on a duplicate key.
    /// </summary>
    private Dictionary<int, List<UIRankingTable.RankingItemTableData>> getRanksPerPhaseInCompetition(CompetitionInstanceData iCompetitionInst, Team iTeam)
    {
        var rank = new Dictionary<int, List<UIRankingTable.RankingItemTableData>>();
        List<UIRankingTable.RankingItemTableData> phaseGroupRank = null;

        List<PhaseAndGroupNum> teamPhaseGroups = iCompetitionInst.GetPhasesNumsAndGroupTeamPlaysIn(iTeam);
        for (int i = 0; i < teamPhaseGroups.Count; ++i)
        {
            int phaseNum = teamPhaseGroups[i].phaseNum;
            if (iCompetitionInst.Competition.Phases[phaseNum - 1].type == CompetitionPhaseType.RoundRobin)
            {
                phaseGroupRank = getRanksInPhaseGroup(iCompetitionInst, phaseNum, teamPhaseGroups[i].groupNum);
                rank.Add(phaseNum, phaseGroupRank);
            }
        }

        return rank;
    }

    private List<UIRankingTable.RankingItemTableData> getRanksInPhaseGroup(CompetitionInstanceData iCompetitionInst, int iPhaseNum, int iGroupNum)
    {
        // Group numbers are 1-based, so group 1 is element 0 of groups.
        List<RankingData> rankingData = iCompetitionInst.GetPhase(iPhaseNum).groups[iGroupNum-1].ranking;

        return extractRanking(iCompetitionInst, iPhaseNum, rankingData);
    }

    /// <summary>
    /// Returns one ranking list per group of the phase, in the order of the groups.
    /// </summary>
    private List<List<UIRankingTable.RankingItemTableData>> getRanksInPhase(CompetitionInstanceData iCompetitionInst, int iPhaseNum)
    {
        CompetitionInstancePhaseData phaseData = iCompetitionInst.GetPhase(iPhaseNum);
        var res = new List<List<UIRankingTable.RankingItemTableData>>();
        List<RankingData> rankingData = null;
        for (int i = 0; i < phaseData.groups.Count; ++i)
        {
            rankingData = phaseData.groups[i].ranking;
            res.Add(extractRanking(iCompetitionInst, iPhaseNum, rankingData));
        }
        return res;
    }

    /// <summary>
    /// Positions are 1-based. The outcome is looked up from the position and the group size, so the
    /// second of four teams calls GetOutcome(2, 4).
    /// </summary>
    private List<UIRankingTable.RankingItemTableData> extractRanking(CompetitionInstanceData iCompetitionInst, int iPhaseNum, List<RankingData> iRank)
    {
        var res = new List<UIRankingTable.RankingItemTableData>();

        SameCompetitionOutcome outcome = SameCompetitionOutcome.None;
        CompetitionData iCompetition = iCompetitionInst.Competition;
        CompetitionData.PhaseOutcomes outcomes = iCompetition.GetPhaseOutcomes(iPhaseNum);

        for (int i = 0; i < iRank.Count; ++i)
        {
            outcome = outcomes.GetOutcome(i + 1, iRank.Count);
            res.Add(extractTableData(i + 1, iRank[i], iCompetitionInst, iPhaseNum, outcome));
        }
        return res;
    }

    /// <summary>
    /// Builds one table row. The team is looked up twice: once for its name and once to check
    /// whether it is one of the main player's teams, which marks the row as highlighted. The win,
    /// loss, goal and cap counts are taken for this phase only.
    /// </summary>
    private UIRankingTable.RankingItemTableData extractTableData(int iPos, RankingData iDatas, CompetitionInstanceData iCompetitionInst, int iPhaseNum, SameCompetitionOutcome outcome)
    {
        string teamName = mManager.GetTeamById(iDatas.teamId, TeamNotFoundReaction.LoadTeamsAsset).Data.Name;
        int matchL = iCompetitionInst.TeamMatchesLostInPhase(iPhaseNum, iDatas.teamId.teamId);
        int matchW = iCompetitionInst.TeamMatchesWonInPhase(iPhaseNum, iDatas.teamId.teamId);
        int goalS = iCompetitionInst.TeamGoalsScoredInPhase(iPhaseNum, iDatas.teamId.teamId);
        int goalT = iCompetitionInst.TeamGoalsTakenInPhase(iPhaseNum, iDatas.teamId.teamId);
        int caps = iCompetitionInst.TeamCapsInPhase(iPhaseNum, iDatas.teamId.teamId);

        bool highlighted = mManager.MainPlayer.Teams.Contains(mManager.GetTeamById(iDatas.teamId, TeamNotFoundReaction.LoadTeamsAsset));

        Color? txtColor = OutcomeToHighlightColor(outcome);

        return new UIRankingTable.RankingItemTableData(iPos, teamName, caps, matchW, matchL, goalS, goalT, iDatas.score, highlighted, txtColor);
    }

    /// <summary>
    /// Confirmed promotion and qualification are full green and confirmed relegation is full red.
    /// The "possible" cases use a half-intensity green or red, and every other outcome returns
    /// null.
    /// </summary>
    private Color? OutcomeToHighlightColor(SameCompetitionOutcome outcome)
    {
        switch (outcome)
        {
            case SameCompetitionOutcome.Promotion:
                return Color.green;
            case SameCompetitionOutcome.PossiblePromotion:
                return new Color(0f, .5f, 0f);
            case SameCompetitionOutcome.Relegation:
                return Color.red;
            case SameCompetitionOutcome.PossibleRelegation:
                return new Color(.5f,0f,0f);
            case SameCompetitionOutcome.Qualification:
                return Color.green;
            case SameCompetitionOutcome.PossibleQualification:
                return new Color(0f, .5f, 0f);

            default:
                return null;
        }
    }
    #endregion

    #region matches_datas
    /// <summary>
    /// Only initialized direct-match phases get a match list; round-robin phases are left out of
    /// this dictionary.
    /// </summary>
    private Dictionary<int, List<Match>> getMatchesPerPhaseInCompetition(CompetitionInstanceData iCompetitionInst, Team iTeam)
    {
        var value = new Dictionary<int, List<Match>>();

        List<PhaseAndGroupNum> teamPhaseGroups = iCompetitionInst.GetPhasesNumsAndGroupTeamPlaysIn(iTeam);

        for (int i = 0; i < teamPhaseGroups.Count; ++i)
        {
            int phaseNum = teamPhaseGroups[i].phaseNum;
            CompetitionPhaseType phasetype = iCompetitionInst.Competition.Phases[phaseNum - 1].type;
            CompetitionStatus status = iCompetitionInst.GetPhase(phaseNum).status;
            if (phasetype == CompetitionPhaseType.DirectMatches && status != CompetitionStatus.Uninitialized)
            {
                List<Match> groupMatches = extractMatches(iCompetitionInst, phaseNum, teamPhaseGroups[i].groupNum);
                value.Add(phaseNum, groupMatches);
            }

        }
        teamPhaseGroups.Clear();
        teamPhaseGroups = null;
        return value;
    }

    /// <summary>
    /// Removes every match dated before the current calendar time. The index is stepped back after
    /// each RemoveAt because the following elements shift down by one.
    /// </summary>
    void removeOldMatches(List<Match> iMatches)
    {
        WeekOfYear calendarDay = mManager.selectedGame.CurrentCalendarTime;
        for (int i = 0; i < iMatches.Count; i++)
        {
            if (iMatches[i].matchData.calendarTime < calendarDay)
            {
                iMatches.RemoveAt(i);
                --i;
            }
        }
    }

    /// <summary>
    /// An uninitialized phase, or a group number above the phase's group count, gives a new empty
    /// list instead of calling GetMatches.
    /// </summary>
    private List<Match> extractMatches(CompetitionInstanceData iCompetitionInst, int iPhaseNum, int iGroupNum)
    {
        var phaseData = iCompetitionInst.GetPhase(iPhaseNum);
        if (phaseData.status == CompetitionStatus.Uninitialized ||
            phaseData.groups.Count < iGroupNum)
        {
            return new List<Match>();
        }

        return iCompetitionInst.GetMatches(iPhaseNum, iGroupNum);
    }

    #endregion

    /// <summary>
    /// Does nothing when the competition, phase and group are already the ones shown. Otherwise it
    /// switches the context to the first main-player team whose year competitions include
    /// iCompetition, then redraws.
    /// </summary>
    void updateDisplayedTableTo(CompetitionInstanceData iCompetition, int iPhaseNum, int iGroupNum)
    {
        if (iCompetition.HashCode != mCurrentCompetitionHash ||
            iPhaseNum != mCurrentPhaseNum ||
            iGroupNum != mCurrentGroupNum)
        {
            setCurrentDatasIndexes(iCompetition, iPhaseNum, iGroupNum, true);
            for (int i = 0; i < mManager.MainPlayer.Teams.Count; i++)
            {
                Team t = mManager.MainPlayer.Teams[i];
                List<CompetitionInstanceData> teamComps = t.GetYearCompetitions(mManager.selectedGame.CurrentCalendarTime.year);
                if (teamComps.Contains(iCompetition))
                {
                    SetCurrentContext(t.Data.Type);
                    break;
                }
            }
            setChangeTo_ToCurrent();
            updateDisplayedTable();
        }
    }

    /// <summary>
    /// The title is always refreshed, but the table is redrawn only when the current cache has the
    /// competition and a phase is selected. The panel positions come from MakeActive, so this
    /// depends on MakeActive having run once.
    /// </summary>
    void updateDisplayedTable()
    {
        setTitle(mCurrCompetitionName, mCurrPhaseName);

        if ((mCurrentRanks.ContainsKey(mCurrentCompetitionHash) || mCurrentMatches.ContainsKey(mCurrentCompetitionHash)) &&
            mCurrentPhaseNum > 0)
        {
            updateTableContentTo(mCurrentCompetitionHash, mCurrentPhaseNum, mCurrentGroupNum);

            // mCurrentPhaseType was just written by updateTableContentTo. If neither cache had
            // data, it still holds its previous value.
            if (mCurrentPhaseType == CompetitionPhaseType.DirectMatches)
            {
                //set rank onto hidden pos
                rankingTable.transform.localPosition = rankHiddenPos;
                rankingPanel.enabled = false;
                matchesPanel.enabled = true;
                matchesTable.transform.localPosition = dmOriginalPos;
            }
            else
            {
                rankingPanel.enabled = true;
                rankingTable.transform.localPosition = rankOriginalPos;
                matchesTable.transform.localPosition = dmHiddenPos;
                matchesPanel.enabled = false;
            }
        }
    }

    /// <summary>
    /// Rankings take precedence: the match list is used only when the phase has no non-empty
    /// ranking.
    /// </summary>
    void updateTableContentTo(int iCompetitionHash, int iPhaseNum, int iGroupNum)
    {
        if (mCurrentRanks.ContainsKey(iCompetitionHash) && mCurrentRanks[iCompetitionHash].Count > 0 &&
            mCurrentRanks[iCompetitionHash].ContainsKey(iPhaseNum) && mCurrentRanks[iCompetitionHash][iPhaseNum].Count > 0)
        {
            mCurrentPhaseType = CompetitionPhaseType.RoundRobin;
            List<UIRankingTable.RankingItemTableData> rank = mCurrentRanks[iCompetitionHash][iPhaseNum];
            rankingTable.updateDatas(rank);
        }
        else if (mCurrentMatches.ContainsKey(iCompetitionHash) && mCurrentMatches[iCompetitionHash].Count > 0 &&
             mCurrentMatches[iCompetitionHash].ContainsKey(iPhaseNum) && mCurrentMatches[iCompetitionHash][iPhaseNum].Count > 0)
        {
            mCurrentPhaseType = CompetitionPhaseType.DirectMatches;
            List<Match> matches = mCurrentMatches[iCompetitionHash][iPhaseNum];

            // The second leg is shown only when every first-leg match is closed, and also when
            // there are no first-leg matches at all. For example, four first-leg matches with one
            // still open keeps the first leg on screen.
            bool prevLegsClosed = true;
            CompetitionLeg actualLeg = CompetitionLeg.First;
            for(int i = 0; i < matches.Count; ++i)
            {
                if(matches[i].matchData.leg == CompetitionLeg.First)
                {
                    prevLegsClosed = (prevLegsClosed && !matches[i].matchData.open);
                }
            }
            if (prevLegsClosed)
                actualLeg = CompetitionLeg.Second;

            var prevLegsMatches = new List<Match>();
            for (int i = 0; i < matches.Count; ++i)
            {
                if (matches[i].matchData.leg == actualLeg)
                {
                    prevLegsMatches.Add(matches[i]);
                }
            }

            // When the chosen leg has no matches, the whole phase list is shown instead.
            if (prevLegsMatches.Count != 0)
                matchesTable.updateDatas(prevLegsMatches);
            else
                matchesTable.updateDatas(matches);
        }
        else
        {
            //NOTE: This should never happen
            //No cup and league matches datas has been chosen
        }
    }

    /// <summary>
    /// Builds the titles and stores the selection. National and local competitions get the country
    /// name and " - " as a prefix, and FullName falls back to Name when it is null. The phase name
    /// comes from the 0-based definition list.
    /// </summary>
    void setCurrentDatasIndexes(CompetitionInstanceData iCompetition, int iPhaseNum, int iGroupNum, bool iUpdateActiveButtons = true)
    {
        //Get title from datas

        string cityAndSpace = string.Empty;
        string CompName = iCompetition.Competition.FullName;
        if (iCompetition.Competition.Locality == CompetitionLocality.National || iCompetition.Competition.Locality == CompetitionLocality.Local)
        {
            cityAndSpace = mManager.GetCountryById(iCompetition.Competition.CountryId).Data.Name + " - ";
        }
        CompName = CompName ?? iCompetition.Competition.Name;

        mCurrCompetitionName = cityAndSpace + CompName;
        mCurrPhaseName = iCompetition.Competition.Phases[iPhaseNum - 1].name;

        mCurrentCompetitionHash = iCompetition.HashCode;
        mCurrentPhaseNum = iPhaseNum;
        mCurrentGroupNum = iGroupNum;


        if (iUpdateActiveButtons)
            buttonsUtility.SetActiveStateToAllBut(true, mCurrentCompetitionHash);
    }

    /// <summary>
    /// Copies the current selection into mChangeTo, including the context.
    /// </summary>
    void setChangeTo_ToCurrent()
    {
        mChangeTo.isNationalContext = isCurrentContextNational();
        mChangeTo.competitionHash = mCurrentCompetitionHash;
        mChangeTo.phaseNum = mCurrentPhaseNum;
        mChangeTo.groupNum = mCurrentGroupNum;
    }

    /// <summary>
    /// Both texts are upper-cased; the only caller passes the stored names, which start as empty
    /// strings.
    /// </summary>
    void setTitle(string iTitle, string iTitlePhase = null)
    {
        tableTitle.text = iTitle.ToUpper();

        setTitlePhase(iTitlePhase);

    }

    void setTitlePhase(string iTitlePhase)
    {
        tableTitlePhase.text = iTitlePhase.ToUpper();
    }

    /// <summary>
    /// Intended as a UI callback. The sender must carry a ButtonRankingIDs component. The table is
    /// redrawn only when the button is not an empty placeholder.
    /// </summary>
    public void changeCurrentContent(GameObject iSender)
    {
        mChangeTo = iSender.GetComponent<ButtonRankingIDs>().rankID;
        bool change = updateCurrentDatasIndexesTo(mChangeTo);

        if (change)
        {
            updateDisplayedTable();
        }
    }

    /// <summary>
    /// Toggles between the club and national views and redraws.
    /// </summary>
    public void changeCurrentContext()
    {
        swapCurrentContext();
        updateDisplayedTable();
    }

    /// <summary>
    /// The other side is searched for a selection, and the context switches only if a team of that
    /// type yields one. The toggles are then set and the competition buttons are rebuilt for
    /// whichever context is now current.
    /// </summary>
    void swapCurrentContext()
    {
        setupCurrentDatasIndexes(mManager.selectedGame.CurrentCalendarTime, !isCurrentContextNational(),false);

        buttonNatContext.setActiveState(!isCurrentContextNational());
        buttonClubContext.setActiveState(isCurrentContextNational());
        InitCompetitionsButtons();
        buttonsUtility.SetActiveStateToAllBut(true, mCurrentCompetitionHash);
    }

    /// <summary>
    /// Compares references, since Dictionary does not override Equals. It returns false after
    /// OnDestroy has cleared the pointers to null.
    /// </summary>
    public bool isCurrentContextNational()
    {
        return mCurrentRanks != null && mCurrentRanks.Equals(mNationalRanks);
    }

    /// <summary>
    /// Returns false only for an empty placeholder button. If the button belongs to the context
    /// already shown, its competition, phase and group are selected. Otherwise swapCurrentContext
    /// picks its own selection on the other side, and the button's phase and group are not used.
    /// </summary>
    bool updateCurrentDatasIndexesTo(ButtonRankingIDs.RankingIDs iRankingIds)
    {
        if (iRankingIds.empty)
        {
            return false;
        }

        if(mManager == null)
        {
            mManager = ManagementDataManager.GetInstance();
        }


        if (iRankingIds.isNationalContext == isCurrentContextNational())
        {
            setCurrentDatasIndexes
                (mManager.GetCompetitionInstanceById(iRankingIds.competitionHash),
                 iRankingIds.phaseNum, iRankingIds.groupNum, true);
        }
        else
        {
            swapCurrentContext();
        }


        return true;
    }

	/// <summary>
	/// Both position fields are the default zero vector until the first call, which is how that
	/// call is detected. The original positions are then captured, and each hidden position is
	/// offset by StaticConf.UITranslatePos.away. Showing restores the original position and the
	/// button states; hiding moves the panel away and deactivates every button.
	/// </summary>
	public void MakeActive(bool iState = true)
	{

		if (hiddenPos == originalPos)
		{
			originalPos = transform.localPosition;
			hiddenPos = transform.localPosition + StaticConf.UITranslatePos.away;
			
			rankOriginalPos = rankingTable.transform.localPosition;
			rankHiddenPos = rankingTable.transform.localPosition + StaticConf.UITranslatePos.away;
			
			dmOriginalPos = matchesTable.transform.localPosition;
			dmHiddenPos = matchesTable.transform.localPosition + StaticConf.UITranslatePos.away;
		}


		if (iState)
		{
			transform.localPosition = originalPos;
			updateButtonsActivation();
        }
        else
        {
            transform.localPosition = hiddenPos;
            DeactivateAllButtons();
        }
	}

    /// <summary>
    /// Reactivates the competition buttons and sets the two context toggles for the current
    /// context, as InitContextSwapButtons does.
    /// </summary>
    void updateButtonsActivation()
	{
		buttonsUtility.SetActiveStateToAllBut(true, mCurrentCompetitionHash);

        buttonNatContext.setActiveState(!isCurrentContextNational());
        buttonClubContext.setActiveState(isCurrentContextNational());
	}

	/// <summary>
	/// Sets every competition button and both context toggles to inactive.
	/// </summary>
	void DeactivateAllButtons()
	{
		buttonsUtility.SetActiveStateToAll(false);
        buttonClubContext.setActiveState(false);
        buttonNatContext.setActiveState(false);
	}
  
    /// <summary>
    /// Linear search comparing entries with EqualsCustomHashes; returns the first matching index,
    /// or -1 when there is no match or the list is empty.
    /// </summary>
    static int getIndexOf(UIRankingTable.RankingItemTableData iItem, List<UIRankingTable.RankingItemTableData> iList) 
    {
        for (int i = 0; i < iList.Count; ++i) {
            if(UIRankingTable.RankingItemTableData.EqualsCustomHashes(iItem,iList[i]))
			{
				return i;
			}
		}
		return -1;
 
    }
    #endregion
    
}
