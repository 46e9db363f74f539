/// <summary>
/// Clears the menu undo history and shows the match selector configuration, hiding all other menu
/// contents.
/// </summary>
public class MultiplayerMatchCommand : GameCommand
{
	
	public MultiplayerMatchCommand()
	{
	}
	
	public override void Execute()
	{
		UIController.Menu.ClearUndo();
		UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfMatchSelector);
	}
	
	~MultiplayerMatchCommand()
	{
	}
}
