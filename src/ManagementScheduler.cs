/*
 * A MonoBehaviour that survives scene loads, subscribes once to FSM notifications, and provides
 * static steps run just before a match starts. HandleDataOnPrePlayMatch settles the main player's
 * contracts, posts a metrics event for the kind of match, and prepares the match for play, while
 * the online variant only posts the online event and prepares the match.
 */
using UnityEngine;
using System;
using FootballManagement;

public class ManagementScheduler : MonoBehaviour, IObserver<int>
{
    private IDisposable FSMUnsubscriber = null;

    private bool initialized = false;

    void IObserver<int>.OnNext(int fsmStateIdx)
    {
        if(fsmStateIdx == "game_menu".GetHashCode())
        {
        }
    }

    void IObserver<int>.OnCompleted()
    {
    }

    void IObserver<int>.OnError(Exception error)
    {
    }

    private void Awake()
    {
        GameObject.DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Subscribes only on the first call; later calls do nothing.
    /// </summary>
    public void Init()
    {
        if(!initialized)
        {
            FSMUnsubscriber = FSM.Instance.Subscribe(this);			
            initialized = true;
        }
    }

    /// <summary>
    /// Pending team negotiations fail and the club and national contracts are renewed before the
    /// match is prepared. A friendly against the team with ChallengeTeamId counts as a challenge,
    /// other friendlies as friendly, and everything else as standard.
    /// </summary>
    public static void HandleDataOnPrePlayMatch()
    {
        MatchInPlayManagementData mtchData = MatchPlayer.GetInstance().GetPlayerNextMatch(ManagementDataManager.GetInstance().MainPlayer);
        PlayersContractsHandler.FailAllNegotiatingContracts(ManagementDataManager.GetInstance().MainPlayer, ContractorType.Team);
        PlayersContractsHandler.RenewCurrentClubContract(ManagementDataManager.GetInstance().MainPlayer);
        PlayersContractsHandler.RenewNationalContract(ManagementDataManager.GetInstance().MainPlayer);
		
        if(mtchData.match.competition.Competition.Type == CompetitionType.Friendly && 
           mtchData.match.TeamPlayerNotPlaysIn(ManagementDataManager.GetInstance().MainPlayer).Data.CompleteId 
           == StaticConf.Management.Team.ChallengeTeamId)
        {
            MetricsEvents.PostPlayChallengeMatch();
        }
        else if(mtchData.match.competition.Competition.Type == CompetitionType.Friendly)
        {
            MetricsEvents.PostPlayFriendlyMatch();
        }
        else
        {
            MetricsEvents.PostPlayStandardMatch();
        }
		
        MatchPlayer.GetInstance().PrepareMatchForPlay(mtchData.match);
    }

    public static void HandleDataOnPrePlayOnlineMatch()
    {
        MatchInPlayManagementData mtchData = MatchPlayer.GetInstance().GetPlayerNextMatch(ManagementDataManager.GetInstance().MainPlayer);
		
        MetricsEvents.PostPlayOnlineMatch();
		
        MatchPlayer.GetInstance().PrepareMatchForPlay(mtchData.match);
    }

    /// <summary>
    /// Releases the FSM subscription and clears the reference, so a second call does nothing.
    /// </summary>
    private void Dispose()
    {
        if(FSMUnsubscriber != null)
        {
            FSMUnsubscriber.Dispose();
            FSMUnsubscriber = null;
        }
    }
}
