/*
 * Prepares a match with fixed values: Execute sets match timing to 0.11 and pacing to 0.7 on
 * in-game energy and on each main actor, then initialises the game loop without starting it.
 */
using GameLogic;
using MatchSimulator;

public class GameBeginMatchCommand : GameCommand
{
	MatchSimulator.Simulator simulator;
	GameLoop gameLoop;
	GamePluginMatchTiming matchTiming;
	InGameEnergy inGameEnergy;
	MatchSimulator.Actor[] humans;

	public GameBeginMatchCommand(MatchSimulator.Simulator simulator, GameLoop gameLoop, GamePluginMatchTiming matchTiming, InGameEnergy inGameEnergy)
	{
		this.simulator = simulator;
		this.gameLoop = gameLoop;
		this.matchTiming = matchTiming;
		this.inGameEnergy = inGameEnergy;
		// The main actors are captured once here, so the pacing loop only reaches actors that
		// existed at construction.
		this.humans = simulator.GetActorsByFlags(MatchPlayerFlags.Main).ToArray();

	}

	public override void Execute ()
	{
		matchTiming.SetMatchTiming(0.11f);
		inGameEnergy.SetPacing(0.7f);
		for(int i=0;i<humans.Length;i++)
		{
			((SimulatorPlayerData)humans[i].ActorData).Pacing = 0.7f;
		}
		gameLoop.InitGame(simulator);
	}
	~GameBeginMatchCommand()
	{
		humans = null;
		simulator = null;
		gameLoop = null;
		matchTiming = null;
		inGameEnergy = null;
	}
}
