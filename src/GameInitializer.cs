/*
 * Runs the scene's startup work in two phases chosen by the running game mode. Awake finds the
 * setup sequence whose id the mode launcher reports and builds an awake and a start sequencer over
 * one shared GameSetupData and the serialized components, then runs the awake one. Start runs the
 * start one, executes the GameInit command from the shared data and disables the component.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameInitializer : MonoBehaviour
{
    [SerializeField]
    public GameSetupComponents setupComponents;
    [SerializeField]
    private List<GameSetupSequenceObject> setupSequences;
    private GameSetup awakeSequence;
    private GameSetup startSequence;
    private GameSetupData setupData = new GameSetupData();

    private void ConfigureSetup(GameSetupSequenceObject setupSequence)
    {
        awakeSequence = setupSequence.NewAwakeSetupSequencencer(setupData, setupComponents);
        startSequence = setupSequence.NewStartSetupSequencencer(setupData, setupComponents);
    }

    private GameSetupSequenceObject GetSetupSequenceById(string sequenceId)
    {
        // Linear search: the first sequence with a matching id wins, and null is returned when
        // none matches.
        for (int i = 0; i < setupSequences.Count; i++)
        {
            if (setupSequences[i].id == sequenceId)
            {
                return setupSequences[i];
            }
        }
        return null;
    }

    private void Awake()
    {
        string setupSequenceId = GameModes.ZenmeLorGameModeLauncher.Instance.GetSetupSequence(GameModes.ZenmeLorGameModeLauncher.Instance.RunningGameMode);

        GameSetupSequenceObject setupSequence = GetSetupSequenceById(setupSequenceId);

        ConfigureSetup(setupSequence);

        OnPreAwake();
    }

    private void OnPreAwake()
    {
        awakeSequence.InitAll();
    }

    private void OnPreStart()
    {
        startSequence.InitAll();
    }

    private void Start()
    {
        OnPreStart();

        // Runs only after both sequencers have initialised, so the command is looked up once their
        // setup has finished.
        setupData.commadsRepository.GetCommand(CommandID.GameInit).Execute();

        enabled = false;
    }
    private void OnDestroy()
    {
        startSequence.Dispose();
        awakeSequence.Dispose();
        startSequence = null;
        awakeSequence = null;
        setupData = null;
        setupComponents = null;
    }
}
