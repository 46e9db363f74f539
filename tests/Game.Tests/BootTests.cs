using System;
using System.Collections.Generic;
using Xunit;

// The boot's state machine: FSMJsonConfigurator builds it from the real Resources/Conf/FSM/football_fsm_v2.
public class BootTests
{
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
	public void ConfigLeadsFromIntroThroughLoadingToMainMenu()
	{
		Recorder recorder = new Recorder();
		FSMSystem system = BuildFromConfig(recorder);

		system.ChangeState("loading_main_menu");	// the Downloading loader's end
		system.NextState();							// the Menu scene's LevelLoaded, no state pending
		system.ChangeState("main_menu");			// pre_main_menu on entering

		Assert.Equal(new[] { "intro", "loading_main_menu", "pre_main_menu", "main_menu" },
			recorder.Hashes.ConvertAll(h => system.GetStateByStateHash(h).stateID));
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
}
