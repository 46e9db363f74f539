/*
 * Loads a JSON text resource listing phases and parses, for each hashed phase id, its name, five
 * custom properties and its outcome list. The constructor loads, parses and unloads in order and
 * leaves the data empty if the resource is missing. PhaseDispatcherBuilder then resolves each
 * outcome's ids against dispatchers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MatchSimulator
{
	public class PhaseConfiguratorFormattedData
	{
		/// <summary>
		/// One outcome entry of a phase: the hashed outcome id and behaviour id plus its chance and
		/// factor, stored by value in the list.
		/// </summary>
		public struct OutcomeAttrib
		{
			public int ID;
			public int BehaviourID;
			public float Chance;
			public float Factor;
		}

		public List<int> PhaseIds														= new List<int>();
		public Dictionary<int, string> PhaseNames										= new Dictionary<int, string>();
		/// <summary>
		/// Values are boxed: inactivity as a float, the other four as bools.
		/// </summary>
		public Dictionary<int, Dictionary<string, object>> PhaseCustomProps				= new Dictionary<int, Dictionary<string, object>>();
		public Dictionary<int, List<OutcomeAttrib>> PhaseOutcomes						= new Dictionary<int, List<OutcomeAttrib>>();
		
		public Dictionary<int, string> debugPhaseNames									= new Dictionary<int, string>();
	}

	public class PhaseConfigurator : Configurator<string, PhaseConfiguratorFormattedData>
	{
		private TextAsset loadedResource		= null;

		public PhaseConfigurator(int id, string filename) : base(id)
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

		public override void Parse(ref string rawData, ref PhaseConfiguratorFormattedData formattedData)
		{
			Dictionary<string, object> result		= (Dictionary<string, object>) MiniJSON.Json.Deserialize(rawData);
			// Expected shape:
			// {"phase":[{"id","name","inactivity","possession","lastplayer","once","momentum","outcome":[{"id","behaviour","chance","factor"}]}]}.
			// Every listed key is required, and a missing one throws KeyNotFoundException.
			List<object> phase						= (List<object>) result["phase"];


			for (int a = 0; a < phase.Count; ++a)
			{
				Dictionary<string, object> o		= (Dictionary<string, object>) phase[a];
				string phaseIdString				= (string) o["id"];
				int phaseId							= phaseIdString.GetHashCode();
				string phaseName					= (string) o["name"];

				// PhaseIds keeps the file order; the dictionary Adds throw ArgumentException if
				// two phases hash to the same id.
				formattedData.PhaseIds.Add(phaseId);
				formattedData.PhaseNames.Add(phaseId, phaseName);
				formattedData.PhaseCustomProps.Add(phaseId, new Dictionary<string, object>());
				formattedData.PhaseOutcomes.Add(phaseId, new List<PhaseConfiguratorFormattedData.OutcomeAttrib>());

				float inactivity						= float.Parse(o["inactivity"].ToString());
				// bool.Parse ignores case, so a JSON true, whose ToString is "True", parses as
				// well as the string "true".
				bool possession							= bool.Parse(o["possession"].ToString());
				bool lastplayer							= bool.Parse(o["lastplayer"].ToString());
				bool once								= bool.Parse(o["once"].ToString());
				bool momentum							= bool.Parse(o["momentum"].ToString());
				formattedData.PhaseCustomProps[phaseId].Add("inactivity", inactivity);
				formattedData.PhaseCustomProps[phaseId].Add("possession", possession);
				formattedData.PhaseCustomProps[phaseId].Add("lastplayer", lastplayer);
				formattedData.PhaseCustomProps[phaseId].Add("once", once);
				formattedData.PhaseCustomProps[phaseId].Add("momentum", momentum);

				List<object> outcome					= (List<object>) o["outcome"];
				for (int b = 0; b < outcome.Count; ++b)
				{
					Dictionary<string, object> p		= (Dictionary<string, object>) outcome[b];
					string outcomeIdString				= (string) p["id"];
					string behaviourString				= (string) p["behaviour"];
					float outcomeChance					= float.Parse(p["chance"].ToString());
					float outcomeFactor					= float.Parse(p["factor"].ToString());

					PhaseConfiguratorFormattedData.OutcomeAttrib f;
					// The outcome id is hashed in the same way as the ids in the outcome
					// configuration, so it matches the keys of the outcome dispatcher.
					f.ID								= outcomeIdString.GetHashCode();
					f.BehaviourID						= behaviourString.GetHashCode();
					f.Chance							= outcomeChance;
					f.Factor							= outcomeFactor;

					formattedData.PhaseOutcomes[phaseId].Add(f);
				}
			}
		}
	}
}
