/*
 * Fills a player's name, team name and level labels from a MultiplayerPlayerInfo. The level label
 * is the localized short level prefix followed directly by the number, with no separator added.
 */
using UnityEngine;

public class FacebookMatchPlayerInfoFiller : MonoBehaviour
{
    #region Variables

    [SerializeField]
    private UILabel
        m_nameLabel;

    [SerializeField]
    private UILabel
        m_teamNameLabel;

    [SerializeField]
    private UILabel
        m_levelLabel;

    #endregion Variables

    #region Public

    public void FillLabels(MultiplayerPlayerInfo i_playerInfo)
    {
        m_nameLabel.text = i_playerInfo.FacebookName;
        m_teamNameLabel.text = i_playerInfo.teamName;
        m_levelLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-LevelShortKey") + i_playerInfo.level.ToString();
    }

    #endregion Public
}
