/*
 * Clears the injured flag on the local human player's simulator actor. The constructor matches the
 * ID of the match data's local human player against the main-flagged actors and keeps that actor.
 * Execute then sets Injured to false directly on its live ActorData.
 */
using GameLogic;
using MatchDataConverter;
using MatchSimulator;
using System.Collections.Generic;
using UnityEngine;

public class CureInjuryCommand : GameCommand
{
	//----------------------------------------------------------
	Actor localHumanPlayer;
	//----------------------------------------------------------
	public CureInjuryCommand(FootballMatchData matchData, MatchSimulator.Simulator simulator)
	{
		FootballPlayerData humanSide = matchData.GetLocalHumanPlayer();
		int humanSidePlayerId = humanSide.ID;
		List<Actor> humanActors = simulator.GetActorsByFlags(MatchPlayerFlags.Main);
		for(int i = 0;i<humanActors.Count;i++)
		{
			// With no match the field stays null, and with several matches the last one is kept.
			if(humanActors[i].ID == humanSidePlayerId)
			{
				localHumanPlayer = humanActors[i];
			}
		}
	}
	//----------------------------------------------------------
	public override void Execute ()
	{
		((SimulatorPlayerData)localHumanPlayer.ActorData).Injured = false;
	}
	//----------------------------------------------------------
	~CureInjuryCommand()
	{
		localHumanPlayer = null;
	}
}
