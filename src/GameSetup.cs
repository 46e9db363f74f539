/*
 * Builds and runs ordered lists of setup steps for a game session. A sequence holds two name
 * lists, one for awake and one for start. Each name is hashed and handed to the setup-sequence
 * factory, and the returned components are registered on a new GameSetup in list order. GameSetup
 * passes one shared GameSetupData and GameSetupComponents pair to every component: InitAll sets
 * them up front to back, and Dispose tears them down back to front before dropping every
 * reference. Components read values that earlier ones write into the shared data, so the order of
 * names in a list matters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Commentary;
using GameModes;
using FootballManagement;
using Factories;
using SetupComponents;

/// <summary>
/// Asset form of a setup sequence, stored as a Unity ScriptableObject; its building logic is the
/// same as GameSetupSequence.
/// </summary>
public class GameSetupSequenceObject : ScriptableObject
{
    public string id;
    public List<string> awakeSequence;
    public List<string> startSequence;

    /// <summary>
    /// Builds a GameSetup without initialising it. Each entry's string hash is the factory key, so
    /// a repeated name is looked up and registered once per occurrence. An empty list gives a setup
    /// with no components, and a null list throws on Count.
    /// </summary>
    private GameSetup NewSetupSequencencer(GameSetupData setupData, GameSetupComponents setupComponents, List<string> sequence)
    {
        GameSetup result = new GameSetup(setupData, setupComponents);
        ObjectFactory<int, GameSetupComponent> factory = Factories.SetupSequence.GetFactory(); ;
        for (int i = 0; i < sequence.Count; i++)
        {
            result.RegisterSetupComponent(factory.New(sequence[i].GetHashCode()));
        }

        return result;
    }

    public GameSetup NewAwakeSetupSequencencer(GameSetupData setupData, GameSetupComponents setupComponents)
    {
        return this.NewSetupSequencencer(setupData, setupComponents, this.awakeSequence);
    }

    public GameSetup NewStartSetupSequencencer(GameSetupData setupData, GameSetupComponents setupComponents)
    {
        return this.NewSetupSequencencer(setupData, setupComponents, this.startSequence);
    }
}

/// <summary>
/// Plain serializable form of the same sequence, for holding it inside another serialized object
/// instead of as its own asset.
/// </summary>
[System.Serializable]
public class GameSetupSequence
{
    public string id;
    public List<string> awakeSequence;
    public List<string> startSequence;

    private GameSetup NewSetupSequencencer(GameSetupData setupData, GameSetupComponents setupComponents, List<string> sequence)
    {
        GameSetup result = new GameSetup(setupData, setupComponents);
        ObjectFactory<int, GameSetupComponent> factory = Factories.SetupSequence.GetFactory(); ;
        for (int i = 0; i < sequence.Count; i++)
        {
            result.RegisterSetupComponent(factory.New(sequence[i].GetHashCode()));
        }

        return result;
    }

    public GameSetup NewAwakeSetupSequencencer(GameSetupData setupData, GameSetupComponents setupComponents)
    {
        return this.NewSetupSequencencer(setupData, setupComponents, this.awakeSequence);
    }

    public GameSetup NewStartSetupSequencencer(GameSetupData setupData, GameSetupComponents setupComponents)
    {
        return this.NewSetupSequencencer(setupData, setupComponents, this.startSequence);
    }
}

/// <summary>
/// Scene-side references filled through Unity serialization; the setup components call into these
/// objects but never replace any of them.
/// </summary>
[System.Serializable]
public class GameSetupComponents
{
    public GameSupervisor gameSupervisor;
    public GameLoop gameLoop;
    public ActionController actionController;
    public GamePluginMatchTiming gamePluginMatchTiming;
    public TrainingPluginScoreChecker trainingPluginScoreChecker;
    public SoccerPlayingField soccerPlayingField;
    public CommentaryStream commGUI;
    public MatchPlayersWatcher playersWatcher;
    public EndMatchWatcher endMatchWatcher;
    public EndTrainWatcher endTrainWatcher;
    public Camera mainCamera;
}

/// <summary>
/// Runtime state shared by every component of one GameSetup. commadsRepository, commEngine and
/// gameController are created by components during Init. matchData, simulator, inGameEnergy,
/// playersInMatch and coach are read but assigned by none of them, so they must be set before the
/// components that use them run.
/// </summary>
public class GameSetupData
{
    public MatchDataConverter.FootballMatchData matchData;
    public MatchSimulator.Simulator simulator;
    public GameCommandsRepository commadsRepository;
    public Commentary.CommentaryEngine commEngine;
    public GameController gameController;
    public GameLogic.InGameEnergy inGameEnergy;
    public GamePluginMatchEvents matchEvents;
    public GameLogic.InGameBuyChanceLogic buyChance;
    public PlayersInMatch playersInMatch;
    public MainPlayerSubstitutioner coach;
    public MatchAudioDirector matchAudioDirector;
}

public class GameSetup
{
    private GameSetupData data;
    private GameSetupComponents components;
    private List<GameSetupComponent> setupComponents;
    /// <summary>
    /// True between a completed InitAll and the next DeinitAll. If any Init throws, it stays false,
    /// so a later InitAll restarts from the first component and DeinitAll does nothing.
    /// </summary>
    private bool init = false;

    public GameSetup(GameSetupData data, GameSetupComponents components)
    {
        this.data = data;
        this.components = components;
        this.setupComponents = new List<GameSetupComponent>();
    }

    public void RegisterSetupComponent(GameSetupComponent component)
    {
        this.setupComponents.Add(component);
    }

    public void InitAll()
    {
        if (!this.init)
        {
            for (int i = 0; i < this.setupComponents.Count; i++)
            {
                this.setupComponents[i].Init(this.data, this.components);
            }
            this.init = true;
        }
    }

    private void DeinitAll()
    {
        if (this.init)
        {
            // Reverse order, so each component is torn down before the components registered ahead
            // of it, whose shared data it may have used.
            for (int i = this.setupComponents.Count - 1; i >= 0; i--)
            {
                if (this.setupComponents[i] != null)
                {
                    this.setupComponents[i].Deinit(this.data, this.components);
                }
            }
            this.init = false;
        }
    }

    /// <summary>
    /// After Dispose every field is null, so this instance cannot be initialised again.
    /// </summary>
    public void Dispose()
    {
        this.DeinitAll();
        this.setupComponents.Clear();
        this.setupComponents = null;
        this.data = null;
        this.components = null;
    }
}
