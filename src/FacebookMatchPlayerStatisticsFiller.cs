/*
 * Writes a player's multiplayer statistics into three labels, occasion, success and failure, each
 * as its ToString text. FacebookMatchViewFiller calls this only for matches shown as ended.
 */
using UnityEngine;

public class FacebookMatchPlayerStatisticsFiller : MonoBehaviour
{
    #region Variables

    [SerializeField]
    private UILabel
        m_occasion;

    [SerializeField]
    private UILabel
        m_success;

    [SerializeField]
    private UILabel
        m_failure;

    #endregion Variables

    #region Public

    public void FillLabels(MultiplayerPlayerStatistics i_playerStatistics)
    {
        m_occasion.text = i_playerStatistics.Occasion.ToString();
        m_success.text = i_playerStatistics.Success.ToString();
        m_failure.text = i_playerStatistics.Failure.ToString();
    }

    #endregion Public
}
