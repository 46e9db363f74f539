/*
 * Fills one row of the multiplayer match list from a MultiplayerMatchInfo. Initialize stores the
 * match and a press callback, then starts the opponent's picture download. It then writes the
 * opponent's name, team and level and a localized state line. OnMatchPressed later returns the
 * stored match, plus whatever texture the loader holds, through that callback, so Initialize has
 * to run before the row is pressed.
 */
using UnityEngine;

public class FriendMatchDescriptionController : MonoBehaviour
{
	[SerializeField]
	private UILabel m_profileNameLabel = null;

	[SerializeField]
	private UILabel m_teamLabel = null;
	
	[SerializeField]
	private UILabel m_levelLabel = null;
	
	[SerializeField]
	private UILabel m_matchStateLabel = null;

	[SerializeField]
	private FacebookPictureLoader m_facebookPictureLoader = null;


	public delegate void OnMatchPressedDelegate(MultiplayerMatchInfo i_matchInfo, Texture i_facebookOpponentProfilePicture);

	private OnMatchPressedDelegate m_OnMatchDelegate = null;

	private MultiplayerMatchInfo m_matchInfo = null;
	public MultiplayerMatchInfo matchInfo
	{
		get
		{
			return m_matchInfo;
		}
	}
	
	public void Initialize(MultiplayerMatchInfo i_matchInfo, OnMatchPressedDelegate i_MatchPressedFunction)
	{
		m_OnMatchDelegate = i_MatchPressedFunction;

		m_matchInfo = i_matchInfo;

		m_facebookPictureLoader.DownloadFacebookPicture(i_matchInfo.opponent.playerInfo.FacebookID, false);

		m_profileNameLabel.text = matchInfo.opponent.playerInfo.FacebookName;

		m_teamLabel.text = matchInfo.opponent.playerInfo.teamName;

		// The localized short level prefix is joined directly to the number, with no separator
		// added here.
		m_levelLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-LevelShortKey") + i_matchInfo.opponent.playerInfo.level.ToString();

		// The opponent's goals come first: opponent 2 and player 1 give " 2 - 1". The leading
		// space separates the score from the localized result word it is appended to, and only the
		// finished states use it.
		string score = " " + i_matchInfo.opponent.goals + " - " + i_matchInfo.player.goals;
		// There is no default case, so a state not listed here leaves the label's previous text in
		// place.
		switch (i_matchInfo.matchStateEnum)
		{
			case MultiplayerMatchStateEnum.IN_PROGRESS:
				// This reads the local profile's slot in the current turn. ACTIVE selects the
				// your-turn text and UPDATED selects the opponent-turn text.
				Multiplayer.ServerSlotStatus currentSlotStatus = i_matchInfo.Match.currentTurn.GetSlotByProfileId(Multiplayer.MultiplayerController.Instance.profile.playerId).status;
				
				string labelKey = string.Empty;
				// Any slot status other than ACTIVE or UPDATED matches neither branch and keeps
				// labelKey empty.
				if (currentSlotStatus == Multiplayer.ServerSlotStatus.ACTIVE)
				{
					labelKey = "Multiplayer-YourTurn";
				}
				else if (currentSlotStatus == Multiplayer.ServerSlotStatus.UPDATED)
				{
					labelKey = "Multiplayer-OpponentTurn";
				}
				
				m_matchStateLabel.text = LanguageLabelManager.Instance().GetText(labelKey);
				break;
			case MultiplayerMatchStateEnum.VICTORY:
				m_matchStateLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-VictoryKey") + score;
				break;
			case MultiplayerMatchStateEnum.LOSS:
				m_matchStateLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-LossKey") + score;
				break;
			case MultiplayerMatchStateEnum.DRAW:
				m_matchStateLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-DrawKey") + score;
				break;
				
			case MultiplayerMatchStateEnum.WAITING:
				m_matchStateLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-WaitingForTheOpponentKey");
				break;

			case MultiplayerMatchStateEnum.JOIN:
				m_matchStateLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-JoinMatchKey");
				break;

			case MultiplayerMatchStateEnum.RESIGN:
				m_matchStateLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-ResignedKey");
				break;
		}
	}

	public void OnMatchPressed()
	{
		// Hands the caller the same match object given to Initialize, together with the loader's
		// current local texture.
		m_OnMatchDelegate(m_matchInfo, m_facebookPictureLoader.localTexture);
	}
}
