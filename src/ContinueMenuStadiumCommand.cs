/*
 * Returns to the main menu's stadium page: the undo history is cleared, the main_menu state is
 * stored, and the home nav bar moves to the continue-stadium page.
 */
using UnityEngine;

public class ContinueMenuStadiumCommand : GameCommand
{
	public ContinueMenuStadiumCommand()
	{
	}

	public override void Execute()
	{	
		UIController.Menu.ClearUndo();	
		UIController.Menu.StoreState( "main_menu" );
		UIMenu.NavBarContentHome navBarContentHome = UIController.Menu.GetMenuContent<UIMenu.NavBarContentHome>("NavBarContentHome".GetHashCode());
		navBarContentHome.MoveToPage("PageContinueMenuStadiumContent");
	}

	~ContinueMenuStadiumCommand()
	{
	}
}
