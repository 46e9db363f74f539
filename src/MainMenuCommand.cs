/// <summary>
/// Clears the menu undo history and switches the FSM to main_menu.
/// </summary>
public class MainMenuCommand : GameCommand
{
	public MainMenuCommand()
	{
	}

	public override void Execute()
	{
		UIController.Menu.ClearUndo();
		FSM.Instance.ChangeState("main_menu");
	}

	~MainMenuCommand()
	{
	}
}
