/*
 * Turns the local main player off: the constructor keeps the main-flagged actor whose ID equals
 * playerId, and Execute deactivates in-game energy and sets that actor's PlayFactor to 0.
 */
using GameLogic;
using MatchDataConverter;
using MatchSimulator;

public class DeactivatePlayerCommand : GameCommand
{
	private const float PLAY_FACTOR_OFF = 0;
	private InGameEnergy inGameEnergy;
	Actor mainHumanActor;
	//----------------------------------------------------------
	public DeactivatePlayerCommand(MatchSimulator.Simulator simulator, InGameEnergy inGameEnergy, int playerId)
	{
		this.inGameEnergy = inGameEnergy;
		Actor[] humans = simulator.GetActorsByFlags(MatchPlayerFlags.Main).ToArray();
		for(int i = 0;i<humans.Length;i++)
		{
			if(humans[i].ID == playerId)
			{
				mainHumanActor = humans[i];
			}
		}
	}
	//----------------------------------------------------------
	public override void Execute ()
	{
		inGameEnergy.Deactivate ();
		// A stopped actor has its data copied out, edited and stored back with SetActorData, while
		// a running actor has its current ActorData changed directly.
		if(!mainHumanActor.Running)
		{
			SimulatorPlayerData sim = (SimulatorPlayerData)mainHumanActor.GetActorData();
			sim.PlayFactor = PLAY_FACTOR_OFF;
			mainHumanActor.SetActorData(sim);
		}
		else
		{
			((SimulatorPlayerData)mainHumanActor.ActorData).PlayFactor = PLAY_FACTOR_OFF;			
		}
	}
	//----------------------------------------------------------
	~DeactivatePlayerCommand()
	{
		mainHumanActor = null;
		inGameEnergy = null;
	}
}
