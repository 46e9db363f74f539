/*
 * Pauses a match: it stops the game loop and pauses the action timeout looked up at construction.
 */
using GameLogic;
using UnityEngine;
using StaticConf;

public class PauseMatchCommand : GameCommand
{
	GameLoop gameLoop;
	ActionController actionController;
	ActionTimeout actionTimeout;
	
	public PauseMatchCommand(GameLoop gameLoop, ActionController actionController)
	{
		this.gameLoop = gameLoop;
		this.actionController = actionController;
		actionTimeout = GameplayComponents.Instance.GetObjectComponent<ActionTimeout>(GameComponentsID.ActionTimeout);
	}
	
	public override void Execute ()
	{
		gameLoop.PauseGame();
		actionTimeout.WaitPause();
		// The action controller is disabled only if it is currently enabled.
		if( actionController.enabled )
		{
			actionController.Disable();
		}
	}
	~PauseMatchCommand()
	{
		gameLoop = null;
		actionController = null;
		actionTimeout = null;
	}
}
