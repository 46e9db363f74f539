/*
 * Decides whether a staff price entry is unlocked for the main player, by player level, by the
 * highest kind of team the player has been in, or by both. CanUnlock guards against a missing
 * player and dispatches on lockType to the two private checks, which each fetch the player again
 * from ManagementDataManager. The ranking check looks at the current club first and then at the
 * teams from the player's competition history, stopping as soon as a professional-grade team is
 * found. StaffPriceObject groups these entries per staff type as a Unity asset.
 */
using UnityEngine;
using System;
using FootballManagement;

[Serializable]
public class StaffPrice
{
    public enum StaffPriceRankingLevels
    {
        RankingFavelas,
        RankingStreet,
        RankingProfessional,
    }
	
    public enum StaffPaymentType
    {
        Money,
        Gold,
        Both
    }

    public enum StaffPriceLockType
    {
        None,
        Level,
        Ranking,
        Both
    }

    public StaffPaymentType paymentType;
    public int numOfMoney;
    public int numOfGold;

    public StaffPriceLockType lockType;
    public int unlockLevel;
    public StaffPriceRankingLevels unlockRanking;

    /// <summary>
    /// No main player gives false, and lockType None gives true. With Both, unlockLevel 5 and
    /// player level 3, the level check fails, so the result is false whatever the ranking.
    /// </summary>
    public bool CanUnlock()
    {
        Player player = ManagementDataManager.GetInstance().MainPlayer;
        if (player != null)
        {
            if (lockType == StaffPriceLockType.Level)
            {
                return CheckLockByLevel();
            }
            else if (lockType == StaffPriceLockType.Ranking)
            {
                return CheckLockByRanking();
            }
            else if (lockType == StaffPriceLockType.Both)
            {
                return CheckLockByLevel() && CheckLockByRanking();
            }
            return true;
        }
        return false;
    }

    private bool CheckLockByLevel()
    {
        Player player = ManagementDataManager.GetInstance().MainPlayer;
        // Unlocks at the level itself, e.g. unlockLevel 10 and player level 10 gives true.
        return unlockLevel <= player.Data.Stats.Level;
    }

    /// <summary>
    /// Having a national team sets both flags at once. After the scan, Favelas always passes,
    /// Street passes when street is set, and Professional passes when pro is set. For example, a
    /// player whose only teams are a league-level-1 street team gets street true and pro false, so
    /// Street unlocks and Professional does not.
    /// </summary>
    private bool CheckLockByRanking()
    {
        Player player = ManagementDataManager.GetInstance().MainPlayer;
        bool street = player.NationalTeam != null;
        bool pro = player.NationalTeam != null;

        if (!pro)
            CheckTeamRank(player.Club, ref street, ref pro);

        if (!pro)
        {
            System.Collections.Generic.List<PlayerCompetitionStatistics> statistics = player.Data.GetCompetitionsStatistics();
            for (int i = 0; i < statistics.Count && !pro; ++i)
            {
                CheckTeamRank(ManagementDataManager.GetInstance().GetTeamById(statistics[i].teamId, TeamNotFoundReaction.LoadTeamsAsset), ref street, ref pro);
            }
        }

        if (unlockRanking == StaffPriceRankingLevels.RankingProfessional)
	{
	    if (pro)
		return true;
	}
        else if (unlockRanking == StaffPriceRankingLevels.RankingStreet)
	{
	    if (street)
		return true;
	}

        return unlockRanking == StaffPriceRankingLevels.RankingFavelas;
    }

    /// <summary>
    /// Flags are only raised here, never cleared, so results from earlier teams carry over across
    /// calls.
    /// </summary>
    private void CheckTeamRank(Team team, ref bool street, ref bool pro)
    {
        if (team.Data.Type == TeamType.Street && team.InitialLeague.Level == 1)
        {
            street = true;
        }

	if (team.Data.Type == TeamType.Club || team.Data.Type == TeamType.National)
	{
	    street = pro = true;
	}
    }
}

public class StaffPriceObject : ScriptableObject
{
    public Utils.Staff.StaffType type;
    public StaffPrice[] prices;
}
