/*
 * Team list entry with three visual states and routing of presses. SetState shows the info icon
 * only for DeactivatedWithInfo and greys the label for both deactivated states. OnTeamPressed
 * reads those visuals back to choose which callback runs. The popup helpers build a
 * PopupMessageChooseParam from localized keys and show the character popup by the hash of its
 * content name.
 */
using FootballManagement;
using System;
using UIMenu;
using UnityEngine;

public class UITeamElem : MonoBehaviour
{
    private const string mainMenuBarBGAtlas = "MainMenuBarBGAtlas_0";
    private const string characteragent = "character_agent";        

    private const string agentKey = "AgentKey";
    private const string goToAgentKey = "GoToAgentKey";
    private const string agentWarningPopUp = "agentWarningPopUp";
	private const string back = "Back" ; 
    /// <summary>
    /// In the agent warning text this placeholder is replaced by levelAgent; with level 3 the
    /// message shows 3 in its place.
    /// </summary>
    private const string nUM = "<NUM>";
    private const string skillRequiredKey = "SkillRequiredKey";
    private const string okMessage = "OkMessage";
    private const string skillInNegotiationKey = "SkillInNegotiationKey";

	private TeamId teamId;
	
	[SerializeField]
	private UILabel teamLabel;

    [SerializeField]
    private UISprite iconInfo;
	
	System.Action<UnityEngine.GameObject> onTeamSelected;

    System.Action onDeactivated;

    System.Action onDeactivatedWithInfo;

    /// <summary>
    /// Used only to fill the placeholder in the agent warning popups.
    /// </summary>
    int levelAgent = 1;

    public enum State
    {
        Activate,
        Deactivated,
        DeactivatedWithInfo,
    }

	public TeamId TeamId
	{
		get { return teamId; }
		set { teamId = value; }
	}

    public int LevelAgent
    {
        get { return levelAgent; }
        set { levelAgent = value; }
    }

    public System.Action<UnityEngine.GameObject> OnTeamSelected
    {
        set { onTeamSelected = value; }
    }
	
	public string TeamName
	{
		set { teamLabel.text = value; }
	}

    public System.Action OnDeactivated
    {
        set { onDeactivated = value; }
    }

    public void SetState( State iState )
    {
        // Activate gives a white label with no icon, Deactivated a gray label with no icon, and
        // DeactivatedWithInfo a gray label with the icon.
        iconInfo.enabled = (iState == State.DeactivatedWithInfo) ? true : false;
        teamLabel.color = (iState == State.Activate) ? Color.white : Color.gray;
    }

    void Open()
    {
    }

    void OpenInfoPopUp()
    {
        // Popup with only the yes button enabled, whose yes action is Open.
        PopupMessageChooseParam messageParam = new PopupMessageChooseParam()
        {
            message = LanguageLabelManager.Instance().GetText(agentWarningPopUp).Replace(nUM, levelAgent.ToString()),
            atlasName = mainMenuBarBGAtlas,
            iconName = characteragent,
            labelName = LanguageLabelManager.Instance().GetText(agentKey),
            yesLabel = LanguageLabelManager.Instance().GetText(okMessage),
            noLabel = LanguageLabelManager.Instance().GetText(back),
            callBackYes = Open,
            yesEnabled = true,
        };

        UIController.Menu.ShowPopup("PopupContentChooseWithCharaMenu".GetHashCode(), messageParam);
    }

    public System.Action OnDeactivatedWithInfo
    {
        set { onDeactivatedWithInfo = value; }
    }

	public void OnTeamPressed()
	{
        // The order matters: DeactivatedWithInfo also greys the label, so if its own callback is
        // missing the press falls through to onDeactivated.
        if (iconInfo.enabled && onDeactivatedWithInfo != null)
        {
            onDeactivatedWithInfo();
        }
        else if (teamLabel.color == Color.gray && onDeactivated != null )
        {
            // The color test matches the exact Color.gray that SetState writes.
            onDeactivated();
        }
        else if ( onTeamSelected != null )
        {
            // An active entry passes its own GameObject to the selection callback.
            onTeamSelected( gameObject );
        }
	}

    public void OpenInfoPopUpDeactivateWithInfo()
    {
        // Same warning as OpenInfoPopUp but with both buttons enabled: yes does nothing and no
        // plays the button click.
        PopupMessageChooseParam messageParam = new PopupMessageChooseParam()
        {
            message = LanguageLabelManager.Instance().GetText(agentWarningPopUp).Replace(nUM, levelAgent.ToString()),
            atlasName = mainMenuBarBGAtlas,
            iconName = characteragent,
            labelName = LanguageLabelManager.Instance().GetText(agentKey),
            yesLabel = LanguageLabelManager.Instance().GetText(okMessage),
            noLabel = LanguageLabelManager.Instance().GetText(back),
            callBackYes = delegate(){ return; },
            callBackNo = GameFXManager.Instance.PlayButtonClick,
            noEnabled = true,
            yesEnabled = true
        };

        UIController.Menu.ShowPopup("PopupContentChooseWithCharaMenu".GetHashCode(), messageParam);
    }

    public void OpenInfoPopUpAlreadyNeg()
    {
        // Both variants go through OpenInfoPopUpDeactivate, this one with the skill-required text
        // and OpenInfoPopUpInNeg with the in-negotiation text.
        OpenInfoPopUpDeactivate(LanguageLabelManager.Instance().GetText(skillRequiredKey));
    }

    public void OpenInfoPopUpInNeg()
    {
        OpenInfoPopUpDeactivate(LanguageLabelManager.Instance().GetText(skillInNegotiationKey));
    }

    private void OpenInfoPopUpDeactivate(string sentence)
    {
        // The message arrives already localized, and only the yes button is enabled, labelled with
        // the OK text.
        PopupMessageChooseParam messageParam = new PopupMessageChooseParam()
        {
            message = sentence,
            atlasName = mainMenuBarBGAtlas,
            iconName = characteragent,
            labelName = LanguageLabelManager.Instance().GetText(agentKey),
            yesLabel = LanguageLabelManager.Instance().GetText(okMessage),
            yesEnabled = true
        };

        // The popup content is addressed by the hash of its name string, as content ids are in
        // CreditsMessageContent.
        UIController.Menu.ShowPopup("PopupContentChooseWithCharaMenu".GetHashCode(), messageParam);
    }
}
