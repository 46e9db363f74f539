/*
 * Defines the game mode lifecycle and a launcher that runs one mode at a time. BaseGameMode guards
 * Begin and End with a running flag and delegates to the abstract OnBegin and OnEnd.
 * ConfigurableGameMode adds a configuration step that must succeed before beginning and is cleared
 * on End. GameModeLauncher keeps a registry that subclasses fill in OnInit, remembers the started
 * mode and that mode's End delegate, and refuses to configure or start another mode while one
 * runs.
 */
using System;
using System.Collections.Generic;
using MatchSimulator;

namespace GameModes
{
	public abstract class BaseGameMode
	{
        private GameMode mode;
        private GameModeGroup group;
		private bool running;
		
		public BaseGameMode(GameMode gameMode, GameModeGroup gameModeGroup)
		{
            mode = gameMode;
            group = gameModeGroup;
		}

        public GameMode Mode
        {
            get { return mode; }
        }

        public GameModeGroup Group
        {
            get { return group; }
        }

		public bool Begin()
		{
			if(!running)
			{
				// Running becomes true only when OnBegin succeeds, and calling Begin again while
				// running returns true without calling OnBegin again.
				running = OnBegin();
			}
			
			return running;
		}
		
		public bool End()
		{
			if(running)
			{
				// If OnEnd returns false, the mode stays running and End can be retried.
				running = !OnEnd();
			}
			
			return !running;
		}
		
		protected abstract bool OnBegin();
		protected abstract bool OnEnd();
		
	}
	
	public abstract class ConfigurableGameMode<TGameModeConfiguration> : BaseGameMode
	{
		private bool configured;
		private TGameModeConfiguration configuration;
		
		public ConfigurableGameMode(GameMode gameMode, GameModeGroup group) : base(gameMode, group)
		{
			configured = false;
			configuration = default(TGameModeConfiguration);
		}
		
		public bool Configured
		{
			get { return configured; }
		}
		
		public TGameModeConfiguration Configuration
		{
			get { return configuration; }
		}
		
		/// <summary>
		/// Configuration is accepted once until End. A later call returns true and keeps the
		/// earlier configuration. If OnConfigure fails, conf stays stored but unconfigured, so the
		/// next call retries with its own argument.
		/// </summary>
		public bool Configure(TGameModeConfiguration conf)
		{
			if(!configured)
			{
				configuration = conf;
				configured = OnConfigure(configuration);
			}
			
			return configured;
		}
		
		public bool Begin(TGameModeConfiguration conf)
		{
			if(Configure(conf))
			{
				return Begin();
			}
			
			return false;
		}
		
		/// <summary>
		/// These Begin and End members are not overrides, so the running guard applies only through
		/// a BaseGameMode-typed reference. Through this type, OnBegin runs on every call while
		/// configured, and End always calls OnEnd.
		/// </summary>
		public bool Begin()
		{
			if(configured)
			{
				return OnBegin();
			}
			
			return false;
		}
		
		public bool End()
		{
			// Configuration is dropped before OnEnd runs, whatever OnEnd returns.
			configured = false;
			return OnEnd();
		}
		
		protected virtual bool OnConfigure(TGameModeConfiguration conf)
		{
			return true;
		}
	}
	
	public class GameModeLauncher
	{
		private Dictionary<GameMode, BaseGameMode> gameModes;
		
		private bool initialized;
		private bool running;
		
		private GameMode runningGameMode;
		private GameModeGroup runningGameModeGroup;
		private Func<bool> runningGameModeEnd;
		
		public GameModeLauncher()
		{
			initialized = false;
			running = false;
			
			gameModes = new Dictionary<GameMode, BaseGameMode>();
		}
		
		/// <summary>
		/// OnInit runs only on the first call.
		/// </summary>
		public void Init()
		{
			if(!initialized)
			{
				OnInit();
				initialized = true;
			}
		}
		
		protected virtual void OnInit()
		{
		}
		
		protected void AddGameMode(GameMode gameMode, BaseGameMode gameModeInstance)
		{
			gameModes.Add(gameMode, gameModeInstance);		
		}
		
		protected BaseGameMode GetGameMode(GameMode gameMode)
		{
			// The dictionary indexer throws for a mode that was never added.
			return gameModes[gameMode];			
		}

		protected TGameMode GetGameMode<TGameMode>(GameMode gameMode)  where TGameMode : BaseGameMode
		{
			// Returns null when the registered instance is not a TGameMode.
			return gameModes[gameMode] as TGameMode;			
		}

		/// <summary>
		/// The `as` cast needs exactly ConfigurableGameMode&lt;TGameModeConfiguration&gt;, so a
		/// different configuration type gives false, and so does a call made while a mode runs.
		/// </summary>
		public bool ConfigureMode<TGameModeConfiguration>(GameMode gameMode, TGameModeConfiguration conf)
		{
			if(!running)
			{
				ConfigurableGameMode<TGameModeConfiguration> mode = GetGameMode(gameMode) as ConfigurableGameMode<TGameModeConfiguration>;
				
				if(mode != null)
				{
					return mode.Configure(conf);
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// conf is left unchanged when the mode is not configurable with this type.
		/// </summary>
		public void GetModeConfiguration<TGameModeConfiguration>(GameMode gameMode, ref TGameModeConfiguration conf) 
		{
			ConfigurableGameMode<TGameModeConfiguration> mode = GetGameMode(gameMode) as ConfigurableGameMode<TGameModeConfiguration>;
				
			if(mode != null)
			{
				conf = mode.Configuration;
			}
		}
		
		/// <summary>
		/// The mode's identity and End delegate are recorded before Begin. If Begin fails, running
		/// stays false but the mode stays configured, so a later call reuses the stored
		/// configuration instead of the new conf.
		/// </summary>
		public void BeginMode<TGameModeConfiguration>(GameMode gameMode, TGameModeConfiguration conf)
		{
			if(!running)
			{
				ConfigurableGameMode<TGameModeConfiguration> mode = GetGameMode(gameMode) as ConfigurableGameMode<TGameModeConfiguration>;
				
				if(mode != null)
				{
					if(mode.Configure(conf))
					{
						runningGameMode = mode.Mode;
                        runningGameModeGroup = mode.Group;
						runningGameModeEnd = mode.End;
						running = mode.Begin();
					}
				}
			}
		}
		
		/// <summary>
		/// Goes through the BaseGameMode reference, so even a configurable mode uses the base
		/// running guard and the base End here.
		/// </summary>
		public void BeginMode(GameMode gameMode)
		{
			if(!running)
			{
				BaseGameMode mode = GetGameMode(gameMode);
				
				if(mode != null)
				{
					runningGameMode = mode.Mode;
                    runningGameModeGroup = mode.Group;
					runningGameModeEnd = mode.End;
					running = mode.Begin();
				}
			}
		}

		public void ExitMode()
		{
			if(running)
			{
				// Running is cleared only when the recorded End reports success.
				running = !runningGameModeEnd();
			}
		}
		
		public bool Initialized
		{
			get { return initialized; }
		}

		public bool Running
		{
			get { return running; }
		}

		public GameMode RunningGameMode
		{
			get { return runningGameMode; }
		}

        public GameModeGroup RunningGameModeGroup
        {
            get { return runningGameModeGroup; }
        }
	}
}
