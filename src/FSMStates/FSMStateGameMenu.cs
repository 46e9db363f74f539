
namespace FSMStates
{
	/// <summary>
	/// Game state used when you are playing a normal game.
	/// </summary>
	public class FSMStateGameMenu : FSMState
	{
		private FSMStateGameMenu () 
			: base("game_menu")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStateGameMenu ();
		}

		/// <summary>
		/// Method called when the state is about to start.
		/// </summary>
		public override void OnEnteringState()
		{
			// Cargamos el player con skin
			PlayerManager.Instance.CombinePlayer();
			// Solo se habilitan los sistemas del menu exploracion cuando es necesario, donde se usan menos y tienen menos prioridad
			// Ej.: de carteles a equipamiento
			PlayerManager.Instance.SetCombined(false);
		}

		/// <summary>
		/// Method called whe the state has finished just to start.
		/// </summary>
		public override void OnEnteredState()
		{
			// Removed again in OnLeavingState; both must stay paired, or repeated entries add
			// duplicate handlers.
			AscentElemConfigurator.Instance.OnAscentValueChange += HandleOnAscentValueChange;
			
			// Loads a stadium only when the primary pool is empty: a default day stadium without
			// an active match, otherwise the match's own.
			if(StadiumLoaderAssistant.Instance.GetLoadedStadiums(StadiumLoaderAssistant.StadiumPool.Primary).Length == 0)
            {
				FootballManagement.MatchInPlayManagementData match = FootballManagement.MatchPlayer.GetInstance().ActiveMatchInPlay;
				
				FootballManagement.StadiumConfiguration configuration;
				
				if(match == null)
					configuration = FootballManagement.StadiumConfigurator.GenerateStadiumConfiguration("Stadio_favelas", "DAY");
				else
					configuration = FootballManagement.StadiumConfigurator.GenerateStadiumConfiguration(match.match);
				
				StadiumLoaderAssistant.Instance.Load(configuration, true);
			}
			
			// Set Rainy Data
			RainConfigurator.ThrowRainChance();
			FootballManagement.StadiumConfigurator.RainyWeatherEnabled = RainConfigurator.RainyWeatherEnabled;
		}
		
		void HandleOnAscentValueChange (int ascentLevel)
		{
			AscentElemConfigurator.Instance.GoToAscentPage();
		}

		/// <summary>
		/// Method called when the state is about to end.
		/// </summary>
		public override void OnLeavingState()
		{
			AscentElemConfigurator.Instance.OnAscentValueChange -= HandleOnAscentValueChange;
			
			PlayerMenuManager playerManager = GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>(StaticConf.GameComponentsID.PlayerMenuManager);
			
			// Cleans the menu player when leaving, so the next state starts from a cleared player.
			playerManager.CleanPlayer();
		}
	}
}
