using System;
using System.Collections.Generic;
using MatchSimulator;

/// <summary>
/// Contains the configuration of the simulator plus the game
/// specific behaviours locations.
/// </summary>
public sealed class SimulatorConfiguration
{
  //Configurators
  MatchSimulator.OutcomeConfigurator outcomeConfigurator;
  MatchSimulator.PhaseConfigurator phaseConfigurator;
  MatchSimulator.ActorConfigurator actorConfigurator;
  MatchSimulator.DirectorConfigurator directorConfigurator;

  //Behaviour factories
  ObjectFactory<int, MatchSimulator.IOutcomeBehaviour> outcomeBehaviourFactory;
  ObjectFactory<int, MatchSimulator.IPhaseBehaviour> phaseBehaviourFactory;
  ObjectFactory<int, MatchSimulator.IActorBehaviour> actorBehaviourFactory;
  ObjectFactory<int, MatchSimulator.IDirectorBehaviour> directorBehaviourFactory;

  //Behaviour dispatchers
  ObjectDispatcher<MatchSimulator.IOutcomeBehaviour> outcomeBehaviourDispatcher;
  ObjectDispatcher<MatchSimulator.IPhaseBehaviour> phaseBehaviourDispatcher;

  //Reference Data dispatchers
  ObjectDispatcher<MatchSimulator.Outcome> outcomeDispatcher;
  ObjectDispatcher<MatchSimulator.Phase> phaseDispatcher;

  //Actor builder
  ActorBuilder actorBuilder;

  //Director builder
  DirectorBuilder directorBuilder;

  //Configuration status
  bool loaded = false;

  /// <summary>
  /// Singleton instance of simulator's configuration if all the aspects
  /// that depend on each implementation of the simulator (Soccer,
  /// Handball, Superbike).
  /// </summary>
  /// <value>
  /// The instance of the simulator's configuration.
  /// </value>
  public static SimulatorConfiguration Instance
  {
    get { return instance; }
  }

  /// <summary>
  /// Created eagerly by the static initializer; Load must still be called before the builders or
  /// the phase property methods are used.
  /// </summary>
  private static readonly SimulatorConfiguration instance = new SimulatorConfiguration();

  private SimulatorConfiguration()
  {
  }

  private void CreateFactories()
  {
    outcomeBehaviourFactory = MatchSimulator.Factories.NewOutcomeBehavioursFactory();
    phaseBehaviourFactory = MatchSimulator.Factories.NewPhaseBehavioursFactory();
    actorBehaviourFactory = MatchSimulator.Factories.NewActorBehavioursFactory();
    directorBehaviourFactory = MatchSimulator.Factories.NewDirectorBehavioursFactory();
  }

  private void LoadConfigurators()
  {
    this.outcomeConfigurator = new MatchSimulator.OutcomeConfigurator(
      IdFactory.Scope.Outcome, "MatchSimulator/outcomes");

    this.phaseConfigurator = new MatchSimulator.PhaseConfigurator(
      IdFactory.Scope.Phase, "MatchSimulator/phases");

    this.actorConfigurator = new MatchSimulator.ActorConfigurator(
      IdFactory.Scope.Actor, "MatchSimulator/actors");

    this.directorConfigurator = new MatchSimulator.DirectorConfigurator(
      IdFactory.Scope.Director, "MatchSimulator/director");
  }

  private void UnloadConfigurators()
  {
    this.outcomeConfigurator.Unload();
    this.phaseConfigurator.Unload();
    this.actorConfigurator.Unload();
    this.directorConfigurator.Unload();

    this.outcomeConfigurator = null;
    this.phaseConfigurator = null;
    this.actorConfigurator = null;
    this.directorConfigurator = null;
  }

  private void CreateDispatchers()
  {
    this.outcomeBehaviourDispatcher = BehaviourDispatcherBuilder.Build<MatchSimulator.IOutcomeBehaviour>(
      this.outcomeBehaviourFactory);

    this.phaseBehaviourDispatcher = BehaviourDispatcherBuilder.Build<MatchSimulator.IPhaseBehaviour>(
      this.phaseBehaviourFactory);

    OutcomeDispatcherBuilder outcomeDispatcherBuilder = new OutcomeDispatcherBuilder();
    // Outcomes are built first because the phase dispatcher builder takes the outcome dispatcher
    // and outcome behaviours as input.
    this.outcomeDispatcher = outcomeDispatcherBuilder.Build(outcomeConfigurator);

    PhaseDispatcherBuilder phaseDispatcherBuilder = new PhaseDispatcherBuilder(this.outcomeDispatcher,
                                                                               this.outcomeBehaviourDispatcher);
    this.phaseDispatcher = phaseDispatcherBuilder.Build(phaseConfigurator);
  }

  private void CreateBuilders()
  {
    actorBuilder = new ActorBuilder(actorConfigurator,
                                    actorBehaviourFactory,
                                    phaseBehaviourDispatcher,
                                    phaseDispatcher);

    directorBuilder = new DirectorBuilder(directorConfigurator,
                                          directorBehaviourFactory,
                                          phaseDispatcher);
  }

  /// <summary>
  /// Load behaviours from plugins and create the reference data for
  /// the simulator.
  /// </summary>
  public void Load()
  {
    // Load runs only once; later calls do nothing, so reloading needs a new process since the flag
    // is never reset.
    if (!loaded)
    {
      // Order matters: dispatchers read the configurators and factories, builders read the
      // dispatchers, and the configurators are only released after everything that reads them is
      // built.
      LoadConfigurators();
      CreateFactories();
      CreateDispatchers();
      CreateBuilders();
      // The configurators are nulled here, so nothing after Load may touch them; only the built
      // dispatchers and builders hold the reference data.
      UnloadConfigurators();

      loaded = true;
    }
  }

  /// <summary>
  /// Gets the Actor's builer.
  /// </summary>
  /// <value>
  /// The actor builder.
  /// </value>
  public ActorBuilder SimulatorActorBuilder
  {
    // Null until Load has run.
    get { return this.actorBuilder; }
  }

  /// <summary>
  /// Gets the Directors's builer.
  /// </summary>
  /// <value>
  /// The directors builder.
  /// </value>
  public DirectorBuilder SimulatorDirectorBuilder
  {
    get { return this.directorBuilder; }
  }

  /// <summary>
  /// Gets a value indicating whether the simulator
  /// reference data is loaded already.
  /// </summary>
  /// <value>
  ///   <c>true</c> if loaded; otherwise, <c>false</c>.
  /// </value>
  public bool Loaded
  {
    get { return this.loaded; }
  }

  /// <summary>
  /// Sets an arbitrary property to all phases.
  /// </summary>
  /// <param name="customProp">Property identifier.</param>
  /// <param name="propValue">Property value.</param>
  public void SetPhasesCustomProp(string customProp, object propValue)
  {
    // Before Load the phase dispatcher is null, so the call is skipped silently instead of
    // failing.
    if (this.loaded)
    {
      foreach (KeyValuePair<int, Phase> item in phaseDispatcher)
      {
        Phase phase = item.Value;
        phase.SetProp(customProp, propValue);
      }
    }
  }

  /// <summary>
  /// Gets all non-null values of a property from all phases.
  /// </summary>
  /// <param name="customProp">Property identifier.</param>
  /// <returns>An array of the values for the property.</returns>
  public object[] GetPhasesCustomProp(string customProp)
  {
    // Phases whose property is null or not set are left out, so the array may be shorter than the
    // phase count, and it is empty before Load.
    List<object> outValues = new List<object>();

    if (this.loaded)
    {
      foreach (KeyValuePair<int, Phase> item in phaseDispatcher)
      {
        Phase phase = item.Value;
        object propValue = phase.GetProp(customProp);

        if (propValue != null) outValues.Add(propValue);
      }
    }

    return outValues.ToArray();
  }

  /// <summary>
  /// Removes a custom property from all phases.
  /// </summary>
  /// <param name="customProp">Custom property identifier.</param>
  public void UnsetPhaseCustomProp(string customProp)
  {
    // Silently does nothing before Load.
    if (this.loaded)
    {
      foreach (KeyValuePair<int, Phase> item in phaseDispatcher)
      {
        Phase phase = item.Value;
        phase.UnsetProp(customProp);
      }
    }
  }

  /// <summary>
  /// Gets the name of the phase given its hash identifier.
  /// </summary>
  /// <param name="hash">Hash identifying the phase.</param>
  /// <returns>Always an empty string.</returns>
  public string GetPhaseName(int hash)
  {
    return String.Empty;
  }

  /// <summary>
  /// Gets the comment of a phase group given its identifier.
  /// </summary>
  /// <param name="grpId">Identifier of the group.</param>
  /// <returns>Always an empty string.</returns>
  public string GetGroupComment(int grpId)
  {
    return String.Empty;
  }
}
