/*
 * Fills a contract panel: a header with the team, its league and a league rank, and four bonus
 * rows comparing an offered contract with the current one. Initialize builds the rows once, in the
 * order salary, goal, MVP, assist, and SetContractLabeled writes them by index 0 to 3, so the two
 * orders must match. SetHeaderContract picks the rank from the calendar week and year and from any
 * league change. The public setters switch the negotiate and accept buttons and the free or gold
 * negotiation objects.
 */
using FootballManagement;
using UnityEngine;

public class UIContract : MonoBehaviour
{
    [SerializeField]
    private UIGridFiller contractFieldGrid;

    [SerializeField]
    private UILabel teamLabel;

    [SerializeField]
    private UILabel teamLeagueLabel;

    [SerializeField]
    private UILabel teamLeagueRankLabel;

    [SerializeField]
    private UIGrid fieldGrid;

    [SerializeField]
    private UIButton buttonNegotiate;

    [SerializeField]
    private UIButton buttonAccept;

    [SerializeField]
    private GameObject negotationFree;

    [SerializeField]
    private GameObject negotationGold;

    private bool initilized;

    /// <summary>
    /// Rows indexed 0 salary, 1 goal, 2 MVP, 3 assist, the same indices SetContractLabeled uses.
    /// </summary>
    private UIContractFieldWithLabelColor[] contactsFiledsColor = new UIContractFieldWithLabelColor[4];

    public void SetNegotiateButtonActive(bool iOnOff)
    {
        buttonNegotiate.isEnabled = iOnOff;
    }

    public void SetAcceptButtonActive(bool iOnOff)
    {
        buttonAccept.isEnabled = iOnOff;
    }

    public void Initialize()
    {
        // Awake calls Initialize, and callers may call it again; without this guard the grid would
        // get four more rows each time.
        if (initilized)
        {
            return;
        }

        enabled = false;
        for (int i = 0; i < 4; i++)
        {
            contactsFiledsColor[i] = contractFieldGrid.AddElem().GetComponent<UIContractFieldWithLabelColor>();
        }

        // Each caption is the localized text plus a colon; the value fields stay empty until
        // SetContractLabeled fills them.
        contactsFiledsColor[0].SetInfo(LanguageLabelManager.Instance().GetText("SalaryAward") + ":", string.Empty, string.Empty, string.Empty, Color.red);
        contactsFiledsColor[1].SetInfo(LanguageLabelManager.Instance().GetText("GoalAward") + ":", string.Empty, string.Empty, string.Empty, Color.red);
        contactsFiledsColor[2].SetInfo(LanguageLabelManager.Instance().GetText("MPVAward") + ":", string.Empty, string.Empty, string.Empty, Color.red);
        contactsFiledsColor[3].SetInfo(LanguageLabelManager.Instance().GetText("AssistAward") + ":", string.Empty, string.Empty, string.Empty, Color.red);
        contractFieldGrid.Reposition();
        initilized = true;
    }

    void Awake()
    {
        Initialize();
    }

    /// <summary>
    /// true shows the free negotiation object and hides the gold one; false does the reverse.
    /// </summary>
    public void SetNegotiation(bool iFreeOrGold)
    {
        negotationFree.SetActive(iFreeOrGold);
        negotationGold.SetActive(!iFreeOrGold);
    }

    private static bool IsInitialized(CompetitionInstanceData instance)
    {
        // A null instance and an Uninitialized one both count as having no rank data.
        return instance != null && instance.Status != CompetitionStatus.Uninitialized;
    }

    private void SetHeaderContract(Team team)
    {
        teamLabel.text = team.Data.Name;
        teamLeagueLabel.text = team.CurrentLeague.Name;

        ManagementDataManager mgr = ManagementDataManager.GetInstance();
        int rank = 0;
        TeamLeagueMovement movement = TeamLeagueMovement.Stationary;
        CompetitionData previousLeague = null;
        // A rank that stays 0 is shown as "-".
        WeekOfYear now = mgr.selectedGame.CurrentCalendarTime;

        // In any week but week 1 the most recent ranking is used; week 1 of year 1 uses the
        // starting rank, and week 1 of a later year looks back at last year.
        if (now.week != 1)
        {
            rank = team.MostRecentLeagueRanking;
        }
        else if (now.year == 1)
        {
            rank = team.Data.LeagueYear0Rank;
        }
        else
        {
            TeamData.LeagueIdInYear currentYearLeague = team.Data.GetLeagueIdInYear(now.year);
            // A leagueId of 0 for this year leaves the rank at 0, shown as "-".
            if (currentYearLeague.leagueId != 0)
            {
                int previousYear = now.year - 1;
                TeamData.LeagueIdInYear previousYearLeague = team.Data.GetLeagueIdInYear(previousYear);

                if (previousYearLeague.leagueId == currentYearLeague.leagueId)
                {
                    CompetitionInstanceData instance = mgr.GetCompetitionInstanceByFinalPhaseYear(currentYearLeague.leagueId, previousYear);
                    // Same league as last year: the rank comes from the competition instance whose
                    // final phase fell in last year. If that instance is missing or
                    // uninitialized, the starting rank is shown instead.
                    rank = IsInitialized(instance) ? instance.GetTeamRank(team.Data.CompleteId) : team.Data.LeagueYear0Rank;
                }
                else
                {
                    CompetitionData currentLeague = mgr.GetCompetitionByIdLatestVersion(currentYearLeague.leagueId);
                    CompetitionData lastLeague = mgr.GetCompetitionByIdLatestVersion(previousYearLeague.leagueId);

                    // A different league at the same Level keeps the team stationary and uses the
                    // most recent ranking.
                    if (currentLeague.Level == lastLeague.Level)
                    {
                        rank = team.MostRecentLeagueRanking;
                    }
                    else
                    {
                        // A higher Level value than last year's counts as Promoted and a lower one
                        // as Relegated; the rank then comes from last year's league, or 0 if that
                        // instance has no data.
                        movement = currentLeague.Level > lastLeague.Level ? TeamLeagueMovement.Promoted : TeamLeagueMovement.Relegated;
                        CompetitionInstanceData instance = mgr.GetCompetitionInstanceByFinalPhaseYear(previousYearLeague.leagueId, previousYear);
                        previousLeague = lastLeague;
                        rank = IsInitialized(instance) ? instance.GetTeamRank(team.Data.CompleteId) : 0;
                    }
                }
            }
        }

        if (rank == 0)
        {
            teamLeagueRankLabel.text = "-";
        }
        else if (movement == TeamLeagueMovement.Stationary)
        {
            teamLeagueRankLabel.text = rank.ToString();
        }
        else
        {
            // previousLeague is set only in the branch that moves the team, the only branch that
            // makes movement non-Stationary; rank 3 shows as 3 followed by the old league's
            // ShortName in brackets.
            teamLeagueRankLabel.text = rank + "(" + previousLeague.ShortName + ")";
        }
    }

    public void SetContractLabeled(PlayerContract contract, PlayerContract playerContract)
    {
        Team team = contract.Contractor;
        SetHeaderContract(team);
        // Street teams cannot negotiate.
        bool canNegotiate = team.Data.Type != TeamType.Street;

        SetContractField(contract.Data.matchMoney, playerContract.Data.matchMoney, 0);
        SetContractField(contract.Data.goalMoney, playerContract.Data.goalMoney, 1);
        SetContractField(contract.Data.manOfTheMatchMoney, playerContract.Data.manOfTheMatchMoney, 2);
        SetContractField(contract.Data.assistMoney, playerContract.Data.assistMoney, 3);

        // The negotiate button may be absent, so it is checked before use.
        if (buttonNegotiate != null)
        {
            buttonNegotiate.isEnabled = canNegotiate;
        }
        fieldGrid.Reposition();
    }

    private void SetContractField(int newValue, int oldValue, int index)
    {
        // Example: new 1200 and old 1000 give a difference of 200, shown green with a "+" prefix;
        // a drop is shown red with no added sign, and no change shows the value alone in gray.
        int difference = newValue - oldValue;
        if (difference == 0)
        {
            contactsFiledsColor[index].SetFieldAndBonus(IntExstension.ToStringMKVal(newValue), string.Empty, Color.gray);
        }
        else
        {
            string sign = difference > 0 ? "+" : string.Empty;
            Color bonusColor = difference > 0 ? Color.green : Color.red;
            contactsFiledsColor[index].SetFieldAndBonus(IntExstension.ToStringMKVal(newValue), sign + IntExstension.ToStringMKVal(difference), bonusColor);
        }
    }

    public void PlayAnimation()
    {
    }

    public void OnAnimationFinish()
    {
    }
}
