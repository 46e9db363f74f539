using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

// The boot's state machine: FSMJsonConfigurator builds it from the real Resources/Conf/FSM/football_fsm_v2.
public class BootTests
{
	// The player's boot, with the engine, the game and the player loaded afresh in a context of their own (so
	// no other test's singletons are met) and a fresh data folder: from the first scene through intro and the
	// loading states to the main menu, whose page is shown; no script throws.
	[Fact]
	public void PlayerBootReachesTheMainMenuPage()
	{
		string saved = Environment.GetEnvironmentVariable("UNITY_STANDIN_DATA");
		Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", Path.Combine(Path.GetTempPath(), "boot-" + Guid.NewGuid().ToString("N")));
		BootContext context = new BootContext();
		try
		{
			Type bootType = context.LoadFromAssemblyName(new AssemblyName("player")).GetType("Boot");
			object boot = Activator.CreateInstance(bootType, new Action<string>(line => { }));
			bootType.GetMethod("Start").Invoke(boot, null);
			bootType.GetMethod("Run").Invoke(boot, new object[] { 300 });

			Assembly engine = context.LoadFromAssemblyName(new AssemblyName("UnityEngine"));
			Assembly game = context.LoadFromAssemblyName(new AssemblyName("Assembly-CSharp"));
			Assert.Null(engine.GetType("UnityEngine.StandIn.Host").GetField("LastException").GetValue(null));
			Assert.Equal(new[] { "intro", "loading_main_menu", "pre_main_menu", "main_menu" }, (IList<string>)bootType.GetProperty("States").GetValue(boot));
			Type gameObject = engine.GetType("UnityEngine.GameObject");
			object page = gameObject.GetMethod("Find").Invoke(null, new object[] { "MainMenuContent" });
			object content = gameObject.GetMethod("GetComponent", new[] { typeof(Type) }).Invoke(page, new object[] { game.GetType("UIMenu.MainMenuContent") });
			Assert.True((bool)content.GetType().GetProperty("IsActive").GetValue(content));
		}
		finally
		{
			context.Unload();
			Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", saved);
		}
	}

	internal sealed class BootContext : AssemblyLoadContext
	{
		static readonly string[] own = { "player", "Assembly-CSharp", "UnityEngine", "Plugins", "Game.Tests" };

		public BootContext() : base(true)
		{
		}

		protected override Assembly Load(AssemblyName name)
		{
			return Array.IndexOf(own, name.Name) >= 0 ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
		}
	}

	class Recorder : IObserver<int>
	{
		public readonly List<int> Hashes = new List<int>();
		public void OnNext(int value) { Hashes.Add(value); }
		public void OnError(Exception error) { }
		public void OnCompleted() { }
	}

	static FSMSystem BuildFromConfig(Recorder recorder)
	{
		FSMConfigurator configurator = new FSMJsonConfigurator(StaticConf.FSM.Conf.fileName);
		FSMSystem system = configurator.Build(new FSMStateBuilder());
		system.Subscribe(recorder);
		system.Init(StaticConf.FSM.Conf.initialState, new FSMConsistencyCheck());
		return system;
	}

	[Fact]
	public void ConfigRefusesAChangeThatTheCurrentStateDoesNotList()
	{
		Recorder recorder = new Recorder();
		FSMSystem system = BuildFromConfig(recorder);

		system.ChangeState("main_menu");

		Assert.Equal("intro", system.GetCurrentState().stateID);
		Assert.Single(recorder.Hashes);
	}

	// An observer that, at the first state it is told of, asks for the given changes, which wait in the queue
	// while that change runs.
	class Requester : IObserver<int>
	{
		readonly FSMSystem system;
		string[] requests;
		public Requester(FSMSystem system, params string[] requests) { this.system = system; this.requests = requests; }
		public void OnNext(int value)
		{
			string[] asked = requests;
			requests = null;
			foreach (string state in asked ?? new string[0])
				system.ChangeState(state);
		}
		public void OnError(Exception error) { }
		public void OnCompleted() { }
	}

	// Requests queued during the first state's setup: one for a state that the config lacks and one for a state
	// that intro does not list are dropped, and the change queued after them still runs.
	[Fact]
	public void QueuedChangeRunsAfterQueuedRequestsThatAreDropped()
	{
		FSMSystem system = new FSMJsonConfigurator(StaticConf.FSM.Conf.fileName).Build(new FSMStateBuilder());
		Recorder recorder = new Recorder();
		system.Subscribe(new Requester(system, "no_such_state", "main_menu", "loading_main_menu"));
		system.Subscribe(recorder);
		system.Init(StaticConf.FSM.Conf.initialState, new FSMConsistencyCheck());

		Assert.Equal("loading_main_menu", system.GetCurrentState().stateID);
		Assert.Equal(new List<int> { "intro".GetHashCode(), "loading_main_menu".GetHashCode() }, recorder.Hashes);
	}
}
