/*
 * Loads a JSON text resource listing outcomes and maps each outcome's hashed id string to its
 * name. The constructor loads, parses and unloads in order, and OutcomeDispatcherBuilder turns the
 * resulting map into Outcome objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MatchSimulator
{
	public class OutcomeConfiguratorFormattedData
	{
		public Dictionary<int, string> outcomesIdName = new Dictionary<int, string>();
	}

	public class OutcomeConfigurator : Configurator<string, OutcomeConfiguratorFormattedData>
	{
		private TextAsset loadedResource		= null;

		public OutcomeConfigurator(int id, string filename) : base(id)
		{
			bool successfulLoad = Load (filename, ref rawData);
			if (successfulLoad == true)
			{
				Parse(ref rawData, ref formattedData);
				Unload();
			}
		}

		public override bool Load(string filename, ref string rawData)
		{
			// The cast throws InvalidCastException if the resource exists but is not a TextAsset.
			loadedResource = (TextAsset)Resources.Load(filename);
			if (loadedResource != null)
			{
				rawData = loadedResource.text;
				return true;
			}

			return false;
		}

		public override void Unload()
		{
			if (loadedResource != null)
			{
				Resources.UnloadAsset(loadedResource);
			}
		}
		
		public override void Parse(ref string rawData, ref OutcomeConfiguratorFormattedData formattedData)
		{
			// Expected shape: {"outcome":[{"id","name"}]}; a missing key throws
			// KeyNotFoundException.
			Dictionary<string, object> result		= (Dictionary<string, object>) MiniJSON.Json.Deserialize(rawData);
			List<object> outcome					= (List<object>) result["outcome"];

			for (int a = 0; a < outcome.Count; ++a)
			{
				Dictionary<string, object> o		= (Dictionary<string, object>) outcome[a];
				string idString						= (string) o["id"];
				int id								= idString.GetHashCode();
				string name							= (string) o["name"];
				
				// Throws ArgumentException if two outcome ids hash to the same value.
				formattedData.outcomesIdName.Add(id, name);
			}
		}
	}
}
