// Each run of the tests keeps its saved data (PlayerPrefs, careers, transactions) in a data folder of its own, removed
// when the run ends: no run reads or deletes what another run, or an earlier one, has in the shared data folder.
using System;
using System.IO;
using System.Runtime.CompilerServices;

static class TestDataFolder
{
	[ModuleInitializer]
	internal static void Use()
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", folder);
		AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
		{
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		};
	}
}
