/*
 * Holds the phases a director can pick from, grouped by category with a weight, factor and uid per
 * phase, and runs a simulation handshake with one simulator at a time. BeginSimulation binds a
 * simulator uid and lets the behaviour create the match and simulation data. After that, each
 * ContinueSimulation must be followed by UpdateData before another step or EndSimulation is
 * accepted. The behaviour object does the actual work at each step.
 */
using System.Collections.Generic;

namespace MatchSimulator
{
	public class Director
	{
		public int ID { get; private set;}
		private IDirectorBehaviour directorBehaviour;
		private BaseDirectorData directorData;

		private Dictionary<int, Phase> phases					= new Dictionary<int, Phase>();
		/// <summary>
		/// The three category maps are created together and share their keys: category, then phase
		/// id, then value.
		/// </summary>
		private Dictionary<int, Dictionary<int, float>> phaseCategoryChance	= new Dictionary<int, Dictionary<int, float>>();
		private Dictionary<int, Dictionary<int, float>> phaseCategoryFactor	= new Dictionary<int, Dictionary<int, float>>();
		private Dictionary<int, Dictionary<int, int>> phaseCategoryUID	= new Dictionary<int, Dictionary<int, int>>();

		private Simulator connectedSimulator;
		/// <summary>
		/// -1 means no simulator is bound.
		/// </summary>
		private int connectedSimulatorUID						= -1;

		private bool running;
		private BaseMatchData matchData;
		private SimulationData simulationData;
		
		private DirectorInternalStatus directorStatus;

		public Director(int id, IDirectorBehaviour directorBehaviour, BaseDirectorData directorData)
		{
			ID						= id;
			this.directorBehaviour	= directorBehaviour;
			this.directorData		= directorData;
		}

		~Director()
		{
			directorBehaviour		= null;

			phases.Clear();
			phases					= null;

			phaseCategoryChance.Clear();
			phaseCategoryChance		= null;

			phaseCategoryFactor.Clear();
			phaseCategoryFactor		= null;

			phaseCategoryUID.Clear();
			phaseCategoryUID		= null;

			connectedSimulator		= null;
		}

		/// <summary>
		/// The first entry for a given category and phase id wins, and later calls with the same
		/// pair are ignored. Because phases is keyed by phase id alone, a phase added under two
		/// categories keeps the first Phase object. For example, AddPhase(p,1,X,…) followed by
		/// AddPhase(q,2,X,…) gives category 2 its own chance for X, but Phases[X] stays p.
		/// </summary>
		public void AddPhase(Phase phase, int phaseCategory, int phaseId, int phaseUID, float chance, float factor)
		{
			if (!phaseCategoryChance.ContainsKey(phaseCategory))
			{
				phaseCategoryChance.Add(phaseCategory, new Dictionary<int, float>());
				phaseCategoryFactor.Add(phaseCategory, new Dictionary<int, float>());
				phaseCategoryUID.Add(phaseCategory, new Dictionary<int, int>());
			}
			if (!phaseCategoryChance[phaseCategory].ContainsKey(phaseId))
			{
				phaseCategoryChance[phaseCategory].Add(phaseId, chance);
				phaseCategoryFactor[phaseCategory].Add(phaseId, factor);
				phaseCategoryUID[phaseCategory].Add(phaseId, phaseUID);
			}
			if (!phases.ContainsKey(phaseId))
			{
				phases.Add(phaseId, phase);
			}
		}

		public bool CheckConfiguration(List<Actor> actors)
		{
			return directorBehaviour.CheckConfiguration(this, actors);
		}

		public void BeginSimulation(int simulatorUID, Simulator simulator, List<Actor> actors)
		{
			// A second BeginSimulation while running is ignored, so it cannot rebind to another
			// simulator mid-run.
			if (!running)
			{
				running = true;
				directorStatus				= DirectorInternalStatus.NoWaitingActor;
				connectedSimulatorUID		= simulatorUID;
				connectedSimulator			= simulator;

				directorBehaviour.CreateMatchData(out matchData, actors);
				directorBehaviour.CreateSimulationData(out simulationData, actors);
				directorBehaviour.BeginSimulation(this, actors);
			}
		}

		public void EndSimulation(int simulatorUID)
		{
			// EndSimulation is refused while a step awaits UpdateData, and when the call comes
			// from any simulator uid other than the bound one.
			if (running && connectedSimulatorUID == simulatorUID
				&& directorStatus == DirectorInternalStatus.NoWaitingActor)
			{
				running = false;
				directorStatus = DirectorInternalStatus.NoWaitingActor;
				connectedSimulatorUID = -1;

				directorBehaviour.EndSimulation(this);
			}
		}

		public SimulatorError ContinueSimulation(int simulatorUID, List<Actor> actors)
		{
			// Returns ErrorBusy while the previous step awaits UpdateData, and ErrorNotYetStarted
			// when not running or when the uid is not the bound one.
			if (running && connectedSimulatorUID == simulatorUID)
			{
				if (directorStatus == DirectorInternalStatus.NoWaitingActor)
				{
					directorStatus = DirectorInternalStatus.WaitingActor;
					// simulationData is passed by ref so the behaviour may replace it.
					return directorBehaviour.ContinueSimulation(this, matchData, actors, ref simulationData);
				}
				return SimulatorError.ErrorBusy;
			}
			
			return SimulatorError.ErrorNotYetStarted;
		}

		public void UpdateData(int simulatorUID)
		{
			// Acts only after a ContinueSimulation; setting the status back is what lets the next
			// step or EndSimulation through.
			if (running && connectedSimulatorUID == simulatorUID
				&& directorStatus == DirectorInternalStatus.WaitingActor)
			{
				directorStatus = DirectorInternalStatus.NoWaitingActor;
				// matchData is passed by ref so the behaviour can replace it using the step's
				// simulation data.
				directorBehaviour.UpdateData(this, ref matchData, simulationData);
			}
		}

		public Dictionary<int, Phase> Phases
		{
			get
			{
				return phases;
			}
		}

		public Dictionary<int, Dictionary<int, float>> PhaseCategoryChance
		{
			get
			{
				return phaseCategoryChance;
			}
		}

		public Dictionary<int, Dictionary<int, float>> PhaseCategoryFactor
		{
			get
			{
				return phaseCategoryFactor;
			}
		}

		public Dictionary<int, Dictionary<int, int>> PhaseCategoryUID
		{
			get
			{
				return phaseCategoryUID;
			}
		}

		public BaseMatchData MatchData
		{
			get
			{
				return matchData;
			}
		}

		public SimulationData SimulationData
		{
			get
			{
				return simulationData;
			}
		}

		public BaseDirectorData DirectorData
		{
			get
			{
				return directorData;
			}
		}

		public DirectorInternalStatus Status
		{
			get
			{
				return directorStatus;
			}
		}

		public Actor GetActorById(int actorId)
		{
			// This relies on BeginSimulation having run at least once, since that is what sets
			// connectedSimulator; the reference is kept after EndSimulation.
			return connectedSimulator.GetActorById(actorId);
		}
	}
}
