/*
 * Prepares a challenge-training session from ScheduledChallengeTraining's current data. The data
 * is converted into special rules, which go to the director and set the schema-extract index
 * range. Match timing is then set, the schedule is reset, and the training start state gets its
 * start command before the game loop is initialised.
 */
using GameLogic;
using MatchDataConverter;
using MatchSimulator;
using UnityEngine;

public class ChallengeTrainingInitCommand : GameCommand
{
	MatchSimulator.Simulator simulator;
	GameLoop gameLoop;
	GamePluginMatchTiming matchTiming;
	
	public ChallengeTrainingInitCommand(MatchSimulator.Simulator simulator, GameLoop gameLoop, GamePluginMatchTiming matchTiming, InGameEnergy inGameEnergy)
	{
		this.simulator = simulator;
		this.gameLoop = gameLoop;
		this.matchTiming = matchTiming;
	}

	public override void Execute ()
	{
		SoccerDirectorData.SoccerSpecialRules sr = new SoccerDirectorData.SoccerSpecialRules();

		// Level 0 is passed when loadFirstSchema is set; otherwise the stored level goes to the
		// converter.
		int level = ScheduledChallengeTraining.Instance.CurrentData.loadFirstSchema ? 0 : ScheduledChallengeTraining.Instance.CurrentData.level;
		MatchDataConverter.DbToSimConverter.ConvertTrainingDataToSpecialRules(ScheduledChallengeTraining.Instance.CurrentData,level, ref sr, ScheduledChallengeTraining.Instance.CurrentData.category);

		// The director receives the rules only when its status is NoWaitingActor, while the schema
		// index range below is set in every case.
		if(simulator.DirectorStatus == MatchSimulator.DirectorInternalStatus.NoWaitingActor)
		{
			((SoccerDirectorData)simulator.DirectorData).SetSpecialRules(sr);
		}
		
		SimulatorConfiguration.Instance.SetPhasesCustomProp (PhaseCustomProp.SchemaExtractMinIndexRange, sr.minSchemaExtractIndex);
		SimulatorConfiguration.Instance.SetPhasesCustomProp (PhaseCustomProp.SchemaExtractMaxIndexRange, sr.maxSchemaExtractIndex);
		
		matchTiming.SetMatchTiming(0.11f);

		ScheduledChallengeTraining.Instance.Reset ();

		// Each Execute stores a fresh TrainStartCommand on the start state and replaces any
		// earlier one.
		FSMStates.FSMStateChallengeTrainingStart.startCommand = new TrainStartCommand(gameLoop);
		gameLoop.InitGame(simulator);
	}
	~ChallengeTrainingInitCommand()
	{
		simulator = null;
		gameLoop = null;
		matchTiming = null;
	}
}
