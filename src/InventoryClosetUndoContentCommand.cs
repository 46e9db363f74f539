/*
 * Execute does nothing here. The private helpers can set this command as the stat bar back
 * button's exit command and undo the menu contents.
 */
using UnityEngine;

public class InventoryClosetUndoContentCommand : GameCommand
{
	public InventoryClosetUndoContentCommand()
	{
	}

	public override void Execute()
	{
	}

	void ResetExitCommand()
	{
		UIMenu.StatBarBackButtonMenuContent statBarBackButton = UIController.Menu.GetMenuContent<UIMenu.StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode());
		statBarBackButton.ExitCommand = this;
	}
	
	void ChangeContent()
	{
		UIController.Menu.UndoContents();
	}
}
