/*
 * Works out which stadium the match in play uses and ranks it into one of three levels. The
 * stadium comes from the active match's generated configuration, or from the first-level stadium
 * when no match is active. The two known ids map to Level1 and Level2, and any other id maps to
 * Level3.
 */
using UnityEngine;
using FootballManagement;

public class MatchSelectorInfo
{
    public enum MatchSelectorRanking
    {
        Level1,
        Level2,
        Level3
    }

    //  Const
    static readonly string stadiumLevel1 = "Stadio_favelas";
    static readonly string stadiumLevel2 = "Stadio_street";

    //  Members
    public readonly MatchSelectorRanking  ranking;
    public readonly string stadiumId;

    //  Constructors
    private MatchSelectorInfo ()
    {
        // The stadium is read first because the ranking is derived from it, and the instance keeps
        // this snapshot.
        stadiumId = GetStadium();
        ranking = GetRanking(stadiumId);
    }


    //  Statics
    static private string GetStadium ()
    {
        if (MatchPlayer.GetInstance().ActiveMatchInPlay != null)
        {
            StadiumConfiguration stadiumConfig = StadiumConfigurator.GenerateStadiumConfiguration(MatchPlayer.GetInstance().ActiveMatchInPlay.match);
            return stadiumConfig.StadiumId;
        }

        return stadiumLevel1;
    }

    static private MatchSelectorRanking GetRanking (string stadiumId)
    {
        if (stadiumId == stadiumLevel1)
        {
            return MatchSelectorRanking.Level1;
        }
        if (stadiumId == stadiumLevel2)
        {
            return MatchSelectorRanking.Level2;
        }

        return MatchSelectorRanking.Level3;  
    }

    static public MatchSelectorInfo Create ()
    {
        return new MatchSelectorInfo();
    }

    //  Properties
    static public MatchSelectorRanking Ranking { get { return GetRanking(GetStadium()); } }
    static public string StadiumId { get { return GetStadium(); } }
}
