/*
 * Initialises the game loop with the simulator given at construction, and sets no timing, pacing
 * or start command.
 */
using GameLogic;
using MatchSimulator;

public class InitMatchCommand : GameCommand
{
	Simulator simulator;
	GameLoop gameLoop;
	
	public InitMatchCommand(Simulator simulator, GameLoop gameLoop)
	{
		this.simulator = simulator;
		this.gameLoop = gameLoop;
	}
	
	public override void Execute ()
	{
        gameLoop.InitGame(simulator);
	}
	~InitMatchCommand()
	{
		simulator = null;
		gameLoop = null;
	}
}
