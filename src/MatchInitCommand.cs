/*
 * Prepares a match without starting play. Timing is read from the saveTiming preference, and
 * pacing is set to 0.7 on energy and on each main actor captured at construction.
 * FSMStateMatchStart then gets a MatchStartCommand, the loop is initialised and the convocation
 * command runs. Starting play is left to that stored start command.
 */
using GameLogic;
using MatchDataConverter;
using MatchSimulator;
using UnityEngine;

public class MatchInitCommand : GameCommand
{	
	MatchSimulator.Simulator m_simulator;
	GameLoop m_gameLoop;
	GamePluginMatchTiming m_matchTiming;
	InGameEnergy m_inGameEnergy;
	MatchSimulator.Actor[] m_humans;
	GameCommand m_convocationCommand;
	int m_playerID;

	public MatchInitCommand( MatchSimulator.Simulator i_simulator, GameLoop i_gameLoop, 
		GamePluginMatchTiming i_matchTiming, InGameEnergy i_inGameEnergy, GameCommand i_convocationCommand, int i_playerID )
	{
		m_simulator = i_simulator;
		m_gameLoop = i_gameLoop;
		m_matchTiming = i_matchTiming;
		m_inGameEnergy = i_inGameEnergy;
		m_convocationCommand = i_convocationCommand;
		m_humans = i_simulator.GetActorsByFlags( MatchPlayerFlags.Main ).ToArray();
		m_playerID = i_playerID;
	}

	public override void Execute ()
	{
		m_matchTiming.SetMatchTiming( LoadTiming() );
		m_inGameEnergy.SetPacing(0.7f);
		for( int i = 0; i < m_humans.Length; i++ )
		{
			((SimulatorPlayerData)m_humans[i].ActorData).Pacing = 0.7f;
		}
		
		// Each Execute stores a new start command, which replaces any earlier one.
		FSMStates.FSMStateMatchStart.startCommand = new MatchStartCommand( m_gameLoop, m_simulator, m_playerID );
		m_gameLoop.InitGame( m_simulator );

		m_convocationCommand.Execute();
	}

	float LoadTiming()
	{
		// The first call writes and saves the 0.11 default, and every later call returns the
		// stored value.
		if (!PlayerPrefs.HasKey ("saveTiming")) 
		{
			PlayerPrefs.SetFloat ("saveTiming", 0.11f);
			PlayerPrefs.Save ();
			return 0.11f;
		} 
		else 
		{
			return PlayerPrefs.GetFloat ("saveTiming");
		}
	}

	~MatchInitCommand()
	{
		m_humans = null;
		m_simulator = null;
		m_gameLoop = null;
		m_matchTiming = null;
		m_inGameEnergy = null;
	}
}
