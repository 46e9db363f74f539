/*
 * Creates Director instances by id. The soccer director is built from the parsed director
 * configuration, with its behaviour from a factory and its phases drawn from the shared phase
 * dispatcher. The training director is hard-wired with a single training phase. Any other id
 * yields null.
 */
using System.Collections.Generic;
using MatchSimulator;

public class DirectorBuilder
{
	private ObjectDispatcher<Phase> phaseDispatcher;
	private ObjectFactory<int, IDirectorBehaviour> directorBehaviourFactory;
	private DirectorConfigurator directorConfigurator;

	public DirectorBuilder(	DirectorConfigurator directorConfigurator,
							ObjectFactory<int, IDirectorBehaviour> directorBehaviourFactory,
							ObjectDispatcher<Phase> phaseDispatcher)
	{
		this.directorConfigurator		= directorConfigurator;
		this.phaseDispatcher			= phaseDispatcher;
		this.directorBehaviourFactory	= directorBehaviourFactory;
	}

	~DirectorBuilder()
	{
		phaseDispatcher					= null;
		directorBehaviourFactory		= null;
		directorConfigurator			= null;
	}

	public Director Build(int directorId, BaseDirectorData directorData)
	{
		// The directorId argument only chooses which builder runs; the configured director takes
		// its id from the configuration data.
		if (directorId == MatchSimulator.StaticConf.ID.Director.soccer_director)			return BuildFromConf(directorData);
		if (directorId == MatchSimulator.StaticConf.ID.Director.training_director)			return BuildTrainingDirector(directorData);

		return null;
	}

	private Director BuildFromConf(BaseDirectorData directorData)
	{

		DirectorConfiguratorFormattedData data	= directorConfigurator.FormattedData;
		IDirectorBehaviour behaviour			= directorBehaviourFactory.New(data.BehaviourID);
		Director director						= new Director(data.ID, behaviour, directorData);

		// Each configured phase is added under its group with the configured chance and a factor
		// of 0.
		foreach (int phaseGroup in data.PhaseGroupChance.Keys)
		{
			foreach (KeyValuePair<int, float> kp in data.PhaseGroupChance[phaseGroup])
			{
				int phaseId				= kp.Key;
				float weightedChance	= kp.Value;
				// PhaseGroupUID shares its keys with PhaseGroupChance, since parsing fills both
				// together.
				int phaseUID			= data.PhaseGroupUID[phaseGroup][phaseId];

				// The dispatcher returns null for an unknown phase id, and that null is added as
				// the phase.
				Phase phase				= phaseDispatcher.Get(phaseId);
				director.AddPhase(phase, phaseGroup, phaseId, phaseUID, weightedChance, 0f);
			}
		}

		return director;
	}

	private Director BuildTrainingDirector(BaseDirectorData directorData)
	{
		// A new behaviour instance is created on each call instead of coming from the factory.
		IDirectorBehaviour trainingDirectorBehaviour	= new TrainingDirector();
		Director trainingDirector						= new Director(MatchSimulator.StaticConf.ID.Director.training_director, trainingDirectorBehaviour, directorData);

		int groupID			= 0;
		int phaseID			= MatchSimulator.StaticConf.ID.Phase.common_training;
		// With only one phase, the uid reuses the phase id, and group 0 with weight 100 is the
		// only entry.
		int phaseUID		= MatchSimulator.StaticConf.ID.Phase.common_training;
		float weightedChance = 100f;

		Phase phase				= phaseDispatcher.Get(phaseID);
		trainingDirector.AddPhase(phase, groupID, phaseID, phaseUID, weightedChance, 0);

		return trainingDirector;
	}
}
