

// ObserversSetup - Subscribes some observers sequence in a static and strict mode
namespace SetupComponents
{
	/// <summary>
	/// Observer setup for challenge training. It runs the base subscriptions, then subscribes match
	/// timing, the training score checker, the players watcher and the end-of-training watcher to
	/// the simulator, keeping each unsubscriber.
	/// </summary>
	public class ChallengeTrainingObserversSetup : ObserversSetup
	{
		private ChallengeTrainingObserversSetup()
		{
		}
		
		private static readonly int id = "ChallengeTrainingObserversSetup".GetHashCode();

		/// <summary>
		/// "new" hides the base ID and Create, so the ID used depends on the static type called.
		/// </summary>
		public static new int ID
		{
			get
			{
				return id;
			}
		}

		public static new ChallengeTrainingObserversSetup Create()
		{
			return new ChallengeTrainingObserversSetup();
		}
		
		public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
		{
			base.Init(setupData, setupComponents);

			// PLUGINS
			AddUnsubscriber(setupData.simulator.Subscribe(setupComponents.gamePluginMatchTiming));
			AddUnsubscriber(setupData.simulator.Subscribe(setupComponents.trainingPluginScoreChecker));
			AddUnsubscriber(setupData.simulator.Subscribe(setupComponents.playersWatcher));
			AddUnsubscriber(setupData.simulator.Subscribe(setupComponents.endTrainWatcher));
		}
	}
}
