/*
 * Sets up and starts a match in one Execute. Match timing comes from the saved saveTiming
 * preference. Pacing is fixed at 0.7 on energy and on every main actor captured at construction.
 */
using GameLogic;
using MatchSimulator;
using UnityEngine;

public class MatchBeginCommand : GameCommand
{
    MatchSimulator.Simulator simulator;
    GameLoop gameLoop;
    GamePluginMatchTiming matchTiming;
    InGameEnergy inGameEnergy;
    MatchSimulator.Actor[] humans;
    GameCommand convocationCommand;

    public MatchBeginCommand(MatchSimulator.Simulator simulator, GameLoop gameLoop, GamePluginMatchTiming matchTiming, InGameEnergy inGameEnergy, GameCommand convocationCommand)
    {
        this.simulator = simulator;
        this.gameLoop = gameLoop;
        this.matchTiming = matchTiming;
        this.inGameEnergy = inGameEnergy;
		this.convocationCommand = convocationCommand;
        humans = simulator.GetActorsByFlags(MatchPlayerFlags.Main).ToArray();
    }

    public override void Execute()
    {
        matchTiming.SetMatchTiming(LoadTiming());
        inGameEnergy.SetPacing(0.7f);
        for (int i = 0; i < humans.Length; i++)
        {
            ((SimulatorPlayerData)humans[i].ActorData).Pacing = 0.7f;
        }
        // The order is fixed: the loop is initialised first, then the convocation command runs,
        // and only after that does StartGame begin play.
        gameLoop.InitGame(simulator);
		
		convocationCommand.Execute();
		
		gameLoop.StartGame();
    }

    float LoadTiming()
    {
        // On first use the preference is written as 0.11 and saved at once. From then on the
        // stored value is returned, whatever it has since become.
        if(!PlayerPrefs.HasKey("saveTiming")){
            PlayerPrefs.SetFloat("saveTiming", 0.11f);
            PlayerPrefs.Save();
            return 0.11f;
        }
        else
        {
            return PlayerPrefs.GetFloat("saveTiming");
        }
    }

    ~MatchBeginCommand()
    {
        humans = null;
        simulator = null;
        gameLoop = null;
        matchTiming = null;
        inGameEnergy = null;
    }
}
