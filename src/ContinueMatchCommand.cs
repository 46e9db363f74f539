/*
 * Resumes a paused match by continuing the game loop and resuming the action timeout looked up at
 * construction.
 */
using GameLogic;
using UnityEngine;
using static StaticConf.Game;

public class ContinueMatchCommand : GameCommand
{
	GameLoop gameLoop;
	ActionController actionController;
	ActionTimeout actionTimeout;
	
	public ContinueMatchCommand(GameLoop gameLoop, ActionController actionController)
	{
		this.gameLoop = gameLoop;
		this.actionController = actionController;
		actionTimeout = GameplayComponents.Instance.GetObjectComponent<ActionTimeout>(StaticConf.GameComponentsID.ActionTimeout);
	}
	public override void Execute ()
	{
		gameLoop.ContinueGame();
		actionTimeout.WaitResume();		
		// The controller is re-enabled only if the user disabled it, and then the commentary menu
		// is shown alongside the in-game background content.
		if( actionController.DisabledByUser )
		{
			actionController.Enable();
			UIController.Menu.ShowContentsAndHideAll( MenuConfiguratorId.ConfCommentary, "InGameBackgroundMenuContent".GetHashCode() );
		}
	}
	~ContinueMatchCommand()
	{
		gameLoop = null;
		actionController = null;
		actionTimeout = null;
	}
}
