/*
 * Starts play on the game loop. The simulator and player ID passed to the constructor are not
 * stored.
 */
using GameLogic;
using MatchSimulator;
using UnityEngine;

public class MatchStartCommand : GameCommand
{	
	GameLoop gameLoop;
	
	public MatchStartCommand( GameLoop gameLoop, MatchSimulator.Simulator i_simulator, int i_playerID )
	{
		this.gameLoop = gameLoop;
	}

	public override void Execute ()
	{		
		gameLoop.StartGame();
	}

	~MatchStartCommand()
	{
		gameLoop = null;
	}
}
