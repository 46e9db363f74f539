/*
 * Shows an OK popup with the localized corrupted-save message, and pressing OK runs the
 * NewGameCommand built at construction. The same instance is reused on every press.
 */
using UnityEngine;

public class CorruptedSavePopupCommand : GameCommand
{
	private NewGameCommand newGameCommand;
	
	public CorruptedSavePopupCommand()
	{
		this.newGameCommand = new NewGameCommand();
	}
	
	public override void Execute()
	{
		int PopupContentOkId = "PopupContentOk".GetHashCode();
		string message = LanguageLabelManager.Instance().GetText("CorruptedSaveMessage");
		UIController.Menu.ShowPopup(PopupContentOkId, new UIMenu.PopupMessageOkParam() { message = message, callBack = OnNewGame});		
	}
	
	void OnNewGame()
	{
		newGameCommand.Execute();
	}
	~CorruptedSavePopupCommand()
	{
		newGameCommand = null;
	}
}
