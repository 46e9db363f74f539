/*
 * Drives the detailed view of one multiplayer match. From the match state, FillFields picks one of
 * four panels: turn in progress, waiting or join, resigned, or ended with its result and
 * statistics. It then fills both players' info and goals and the pictures. The match info and
 * opponent texture are kept so that the join, play-turn, resign and renew actions act on the match
 * last shown. Join, resign and renew set the stored state and call Refresh, which swaps in the
 * updated Match and reruns FillFields with the saved texture.
 */
using UnityEngine;
using Multiplayer;

public class FacebookMatchViewFiller : MonoBehaviour
{
    #region Variables

    [SerializeField]
    private FacebookPictureLoader
        m_playerPictureLoader;

    [SerializeField]
    private UITexture
        m_opponentPictureTexture;

    [SerializeField]
    private FacebookMatchPlayerInfoFiller
        m_playerInfoFiller;

    [SerializeField]
    private FacebookMatchPlayerInfoFiller
        m_opponentInfoFiller;

    [SerializeField]
    private FacebookMatchPlayerStatisticsFiller
        m_playerStatistics;

    [SerializeField]
    private FacebookMatchPlayerStatisticsFiller
        m_opponentStatistics;

    [SerializeField]
    private UILabel
        m_playerScore;

    [SerializeField]
    private UILabel
        m_opponentScore;

    [SerializeField]
    private UILabel
        m_matchEndLabel;

    [SerializeField]
    private MatchJoinField
        m_matchJoinField;

    [SerializeField]
    private MatchPlayTurn
        m_matchInProgressField;

    [SerializeField]
    private GameObject
        m_matchEndedField;

    [SerializeField]
    private GameObject
        m_matchResigned;

    [SerializeField]
    private UIGrid
        m_playerGrid;

    [SerializeField]
    private UIGrid
        m_labelsGrid;

    [SerializeField]
    private UIGrid
        m_opponentGrid;

    private MultiplayerMatchInfo
        m_multiplayerMatchInfo;

    private System.Action<MultiplayerMatchInfo>
        onJoinRequest;

    private System.Action<MultiplayerMatchInfo>
        onPlayTurnRequest;

    /// <summary>
    /// Kept so that Refresh can redraw the opponent picture without being given it again.
    /// </summary>
    private Texture
        m_opponentTexture;

    #endregion Variables

    #region Properties

    public System.Action<MultiplayerMatchInfo> OnJoinRequest
    {
        set { onJoinRequest = value; }
    }

    public System.Action<MultiplayerMatchInfo> OnPlayTurnRequest
    {
        set { onPlayTurnRequest = value; }
    }

    #endregion Properties

    #region Public

    public void FillFields(MultiplayerMatchInfo i_multiplayerMatchInfo, Texture i_opponentTexture)
    {
        // The player's own picture is requested as "me" with persistence on. After the first
        // successful load, FacebookPictureLoader returns early and keeps its texture.
        m_playerPictureLoader.DownloadFacebookPicture("me", true);

        // A null opponent texture leaves the widget showing whatever texture it already had.
        if (i_opponentTexture != null)
            m_opponentPictureTexture.mainTexture = i_opponentTexture;

        if (i_multiplayerMatchInfo.matchStateEnum == MultiplayerMatchStateEnum.IN_PROGRESS)
        {
            // The turn panel shows the status of this player's slot in the current turn, found by
            // the signed-in profile's player id.
            m_matchInProgressField.ShowInfo(i_multiplayerMatchInfo.Match.currentTurn.GetSlotByProfileId(MultiplayerController.Instance.profile.playerId).status);
            m_matchEndedField.SetActive(false);
            m_matchJoinField.gameObject.SetActive(false);
            m_matchResigned.SetActive(false);
        }
        else if (i_multiplayerMatchInfo.matchStateEnum == MultiplayerMatchStateEnum.WAITING || i_multiplayerMatchInfo.matchStateEnum == MultiplayerMatchStateEnum.JOIN)
        {
            // WAITING and JOIN share the join panel, which receives the state so it can tell the
            // two apart.
            m_matchInProgressField.gameObject.SetActive(false);
            m_matchJoinField.ShowInfo(i_multiplayerMatchInfo.matchStateEnum);
            m_matchEndedField.SetActive(false);
            m_matchResigned.SetActive(false);
        }
        else if(i_multiplayerMatchInfo.matchStateEnum == MultiplayerMatchStateEnum.RESIGN)
        {
            m_matchInProgressField.gameObject.SetActive(false);
            m_matchJoinField.gameObject.SetActive(false);
            m_matchEndedField.SetActive(false);
            m_matchResigned.SetActive(true);
        }
        else
        {
            // Every other state counts as ended and shows statistics. Only VICTORY, LOSS and DRAW
            // set the end label, so any other state here, such as PLAYIED, leaves its previous
            // text.
            m_matchInProgressField.gameObject.SetActive(false);

            m_matchEndedField.SetActive(true);
            m_matchJoinField.gameObject.SetActive(false);
            m_matchResigned.SetActive(false);

            m_playerStatistics.FillLabels(i_multiplayerMatchInfo.player.statistics);
            m_opponentStatistics.FillLabels(i_multiplayerMatchInfo.opponent.statistics);

            switch (i_multiplayerMatchInfo.matchStateEnum)
            {
                case MultiplayerMatchStateEnum.VICTORY:
                    m_matchEndLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-VictoryKey");
                    break;
                case MultiplayerMatchStateEnum.LOSS:
                    m_matchEndLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-LossKey");
                    break;
                case MultiplayerMatchStateEnum.DRAW:
                    m_matchEndLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-DrawKey");
                    break;
            }
        }   

        // Names, levels and goals are filled for every state, after the panel choice.
        m_playerInfoFiller.FillLabels(i_multiplayerMatchInfo.player.playerInfo);
        m_playerScore.text = i_multiplayerMatchInfo.player.goals.ToString();

        m_opponentInfoFiller.FillLabels(i_multiplayerMatchInfo.opponent.playerInfo);
        m_opponentScore.text = i_multiplayerMatchInfo.opponent.goals.ToString();

        m_multiplayerMatchInfo = i_multiplayerMatchInfo;
        // The callbacks are reassigned on each fill, after the stored info is updated, so a later
        // press acts on the match last shown.
        m_matchJoinField.OnJoinCallback = OnJoinMatchPressedCallback;
        m_matchInProgressField.OnPlayTurnCallback = OnPlayTurnPressedCallback;
        m_opponentTexture = i_opponentTexture;
    }

    #endregion Public

    #region Private

    /// <summary>
    /// The state is set to IN_PROGRESS before the server call. OnJoin redraws only when the
    /// returned list is non-empty, and it uses the first match in that list.
    /// </summary>
    private void OnJoinMatchPressedCallback()
    {
        m_multiplayerMatchInfo.matchStateEnum = MultiplayerMatchStateEnum.IN_PROGRESS;
        MultiplayerController.Instance.JoinMatch(m_multiplayerMatchInfo.Match, OnJoin);
    }

    private void OnPlayTurnPressedCallback()
    {
        // Stores the match as the controller's current match, then opens the game-choose page,
        // pushing an undo step and hiding the other contents.
        MultiplayerController.Instance.CurrentMatch = m_multiplayerMatchInfo.Match;
        UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfPageMultiplayerGameChoose);
    }

    public void OnPlayResign()
    {
        MultiplayerController.Instance.Resign(m_multiplayerMatchInfo.Match, OnResign);
    }

    private void OnJoin(System.Collections.Generic.List<Match> match)
    {
        if (match.Count > 0)
        {
            Refresh(match[0]);
        }
    }

    /// <summary>
    /// The state becomes PLAYIED when CheckCloseTurn reports the turn closed and WAITING otherwise.
    /// In both cases the view is redrawn from the given match.
    /// </summary>
    private void OnMatchUpdated(Match match)
    {
        if (MultiplayerController.Instance.CheckCloseTurn(match))
        {
            m_multiplayerMatchInfo.matchStateEnum = MultiplayerMatchStateEnum.PLAYIED;
        }
        else
        {
            m_multiplayerMatchInfo.matchStateEnum = MultiplayerMatchStateEnum.WAITING;
        }

        Refresh(match);
    }

    /// <summary>
    /// RESIGN is set only when the server returns at least one match. An empty list leaves both the
    /// state and the view unchanged.
    /// </summary>
    private void OnResign(System.Collections.Generic.List<Match> matches)
    {
        if (matches.Count > 0)
        {
            m_multiplayerMatchInfo.matchStateEnum = MultiplayerMatchStateEnum.RESIGN;
            Refresh(matches[0]);
        }  
    }

    /// <summary>
    /// Replaces the stored match and refills the whole view from it. The state set by the caller
    /// decides which panel appears.
    /// </summary>
    private void Refresh(Match match)
    {
        m_multiplayerMatchInfo.Match = match;
        FillFields(m_multiplayerMatchInfo, m_opponentTexture);
    }

    /// <summary>
    /// WAITING is set and the view redrawn right away, because RenewMatch is given no callback to
    /// wait for.
    /// </summary>
    public void RenewChallenge()
    {
        MultiplayerController.Instance.RenewMatch(m_multiplayerMatchInfo.Match);
        m_multiplayerMatchInfo.matchStateEnum = MultiplayerMatchStateEnum.WAITING;
        Refresh(m_multiplayerMatchInfo.Match);
    }

    #endregion
}
