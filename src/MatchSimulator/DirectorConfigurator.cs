/*
 * Loads a JSON text resource describing one director and parses it into
 * DirectorConfiguratorFormattedData: the director's id and behaviour id, plus a chance and uid for
 * each phase in each group. The constructor runs Load, Parse and Unload in order and leaves the
 * data empty if the resource is missing. DirectorBuilder reads this data to add phases to a
 * Director.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MatchSimulator
{
	public class DirectorConfiguratorFormattedData
	{
		public int ID;
		public int BehaviourID;
		/// <summary>
		/// The outer key is the group id and the inner key is the hashed phase id; the chance and
		/// uid maps are filled together and share their keys.
		/// </summary>
		public Dictionary<int, Dictionary<int, float>> PhaseGroupChance									= new Dictionary<int, Dictionary<int, float>>();
		public Dictionary<int, Dictionary<int, int>> PhaseGroupUID										= new Dictionary<int, Dictionary<int, int>>();
		
		public Dictionary<int, string> debugPhaseGroupNames												= new Dictionary<int, string>();
	}

	public class DirectorConfigurator : Configurator<string, DirectorConfiguratorFormattedData>
	{
		private TextAsset loadedResource		= null;

		public DirectorConfigurator(int id, string filename) : base(id)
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

		public override void Parse(ref string rawData, ref DirectorConfiguratorFormattedData formattedData)
		{
			// Expected shape:
			// {"director":{"id","behaviour","group":[{"id","phase":[{"id","uid","chance"}]}]}}. A
			// missing key throws KeyNotFoundException.
			Dictionary<string, object> result		= (Dictionary<string, object>) MiniJSON.Json.Deserialize(rawData);
			Dictionary<string, object> director		= (Dictionary<string, object>) result["director"];

			string directorIdString					= (string) director["id"];
			// String ids become their hash codes, the same way the other configurators key phases
			// and behaviours.
			int directorId							= directorIdString.GetHashCode();
			string directorBehaviourString			= (string) director["behaviour"];
			int directorBehaviour					= directorBehaviourString.GetHashCode();
			formattedData.ID						= directorId;
			formattedData.BehaviourID				= directorBehaviour;

			List<object> GroupList					= (List<object>) director["group"];
			for (int a = 0; a < GroupList.Count; ++a)
			{
				Dictionary<string, object> group	= (Dictionary<string, object>) GroupList[a];
				// Group ids are parsed as integers rather than hashed, so "group":[{"id":2}] gives
				// key 2.
				int groupId							= int.Parse(group["id"].ToString());

				// Add throws ArgumentException on a repeated group id; the inner Adds below throw
				// on a repeated phase id within one group.
				formattedData.PhaseGroupChance.Add(groupId, new Dictionary<int, float>());
				formattedData.PhaseGroupUID.Add(groupId, new Dictionary<int, int>());

				List<object> phaseList				= (List<object>) group["phase"];
				for (int b = 0; b < phaseList.Count; ++b)
				{
					Dictionary<string, object> phase= (Dictionary<string, object>) phaseList[b];
					string phaseIdString			= (string) phase["id"];
					int phaseId						= phaseIdString.GetHashCode();
					string phaseUIDString			= (string) phase["uid"];
					int phaseUID					= phaseUIDString.GetHashCode();
					// Converting with ToString and then float.Parse accepts a chance written as a
					// JSON number or as a numeric string.
					float phaseChance				= float.Parse(phase["chance"].ToString());

					formattedData.PhaseGroupChance[groupId].Add(phaseId, phaseChance);
					formattedData.PhaseGroupUID[groupId].Add(phaseId, phaseUID);
				}
			}
		}


	}
}
