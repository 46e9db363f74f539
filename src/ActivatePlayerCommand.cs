/*
 * Turns the local main player on: the constructor keeps the main-flagged actor whose ID equals
 * playerId, and Execute activates in-game energy and sets that actor's PlayFactor to 1.
 */
using GameLogic;
using MatchDataConverter;
using MatchSimulator;
using UnityEngine;

public class ActivatePlayerCommand : GameCommand
{
	
	private const float PLAY_FACTOR_ON  = 1;
	//----------------------------------------------------------
	private InGameEnergy inGameEnergy;
	Actor mainHumanActor;
	//----------------------------------------------------------
	public ActivatePlayerCommand(MatchSimulator.Simulator simulator, InGameEnergy inGameEnergy, int playerId)
	{
		this.inGameEnergy = inGameEnergy;
		Actor[] humans = simulator.GetActorsByFlags(MatchPlayerFlags.Main).ToArray();
		for(int i = 0;i<humans.Length;i++)
		{
			// If no main actor has this ID the field stays null, and if several match, the last
			// one found is kept.
			if(humans[i].ID == playerId)
			{
				mainHumanActor = humans[i];
			}
		}
	}
	//----------------------------------------------------------
	public override void Execute ()
	{
		inGameEnergy.Activate ();
		// A stopped actor has its data read, changed and written back through SetActorData; a
		// running one has its live ActorData changed in place.
		if(!mainHumanActor.Running)
		{
			SimulatorPlayerData sim = (SimulatorPlayerData)mainHumanActor.GetActorData();
			sim.PlayFactor = PLAY_FACTOR_ON;
			mainHumanActor.SetActorData(sim);
		}
		else
		{
			((SimulatorPlayerData)mainHumanActor.ActorData).PlayFactor = PLAY_FACTOR_ON;			
		}
	}
	//----------------------------------------------------------
	~ActivatePlayerCommand()
	{
		mainHumanActor = null;
		inGameEnergy = null;
	}
}
