/*
 * Clears the menu undo history and shows the continue-stadium menu configuration, hiding
 * everything else.
 */
using static StaticConf.Game;

public class MatchSelectorCommand : GameCommand
{
	public MatchSelectorCommand()
	{
	}

	public override void Execute()
	{		
		UIController.Menu.ClearUndo();
		UIController.Menu.ShowContentsAndHideAll( MenuConfiguratorId.ConfContinueMenuStadium );
	}

	~MatchSelectorCommand()
	{
	}
}
