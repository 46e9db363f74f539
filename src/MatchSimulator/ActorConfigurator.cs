/*
 * Loads a text resource through Unity's Resources API, parses it as JSON with MiniJSON and fills
 * ActorConfiguratorFormattedData, whose tables are keyed by the hash code of each actor's "id"
 * string. The constructor runs Load, Parse and Unload in that order; if the resource is missing,
 * the formatted data stays empty. ActorBuilder reads the result to assemble actors, sub-actors and
 * phase behaviours.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MatchSimulator
{
	/// <summary>
	/// These are parallel tables keyed by actor id; Parse adds an entry to each of them for every
	/// actor, so a configured id is present in all of them.
	/// </summary>
	public class ActorConfiguratorFormattedData
	{
		public List<int> ActorIds											= new List<int>();
		public Dictionary<int, string> ActorNames						= new Dictionary<int, string>();
		public Dictionary<int, int> ActorFlags							= new Dictionary<int, int>();
		public Dictionary<int, int> ActorBehaviours						= new Dictionary<int, int>();
		public Dictionary<int, List<int>> ActorSubActorsUID				= new Dictionary<int, List<int>>();
		/// <summary>
		/// For each actor, maps a sub-actor uid to that sub-actor's config id, alongside the
		/// ordered uid list above.
		/// </summary>
		public Dictionary<int, Dictionary<int, int>> ActorSubActorsUID_ID = new Dictionary<int, Dictionary<int, int>>();
		public Dictionary<int, Dictionary<int, int>> ActorPhaseBehaviours	= new Dictionary<int, Dictionary<int, int>>();
	}

	public class ActorConfigurator : Configurator<string, ActorConfiguratorFormattedData>
	{
		private TextAsset loadedResource		= null;

		public ActorConfigurator(int id, string filename) : base(id)
		{
			// rawData and formattedData are base-class fields; the base constructor has already
			// created the empty formattedData that Parse fills.
			bool successfulLoad = Load (filename, ref rawData);
			if (successfulLoad == true)
			{
				Parse(ref rawData, ref formattedData);
				Unload();
			}
		}

		~ActorConfigurator()
		{
			loadedResource = null;
		}

		public override bool Load(string filename, ref string rawData)
		{
			// The cast throws InvalidCastException if the resource exists but is not a TextAsset.
			loadedResource		= (TextAsset) Resources.Load(filename);
			if (loadedResource != null)
			{
				rawData			= loadedResource.text;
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

		public override void Parse(ref string rawData, ref ActorConfiguratorFormattedData formattedData)
		{
			// Expected shape: {"actors":{"actor":[{"id","name","flags","behaviour", optional
			// "phase":[{"id","behaviour"}], optional "actor":[{"id","uid"}]}]}}. A missing
			// required key throws KeyNotFoundException.
			Dictionary<string, object> result	= (Dictionary<string, object>) MiniJSON.Json.Deserialize(rawData);
			Dictionary<string, object> actors	= (Dictionary<string, object>) result["actors"];
			List<object> actor					= (List<object>) actors["actor"];

			for (int a = 0; a < actor.Count; ++a)
			{
				Dictionary<string, object> e	= (Dictionary<string, object>) actor[a];
				int id							= ((string) e["id"]).GetHashCode();
				string name						= (string) e["name"];
				// Converting with ToString and then int.Parse accepts flags written either as a
				// JSON number or as a numeric string.
				int flags						= int.Parse(e["flags"].ToString());
				int behaviour					= ((string) e["behaviour"]).GetHashCode();
				
				// Dictionary.Add throws ArgumentException if two actors hash to the same id; the
				// same holds for duplicate phase ids or sub-actor uids within one actor.
				formattedData.ActorIds.Add(id);
				formattedData.ActorNames.Add(id, name);
				formattedData.ActorFlags.Add(id, flags);
				formattedData.ActorBehaviours.Add(id, behaviour);
				// Empty collections are added even when "phase" or "actor" is absent, so lookups
				// by a configured id never miss.
				formattedData.ActorPhaseBehaviours.Add(id, new Dictionary<int, int>());
				formattedData.ActorSubActorsUID.Add(id, new List<int>());
				formattedData.ActorSubActorsUID_ID.Add(id, new Dictionary<int, int>());
				
				if (e.ContainsKey("phase"))
				{
					List<object> phase				= (List<object>) e["phase"];
					for (int b = 0; b < phase.Count; ++b)
					{
						Dictionary<string, object> f	= (Dictionary<string, object>) phase[b];
						int fId							= ((string) f["id"]).GetHashCode();
						int fBehaviour					= ((string) f["behaviour"]).GetHashCode();

						formattedData.ActorPhaseBehaviours[id].Add(fId, fBehaviour);
					}
				}
				
				if (e.ContainsKey("actor"))
				{
					List<object> subactor				= (List<object>) e["actor"];
					for (int b = 0; b < subactor.Count; ++b)
					{
						Dictionary<string, object> f	= (Dictionary<string, object>) subactor[b];
						int fId							= ((string) f["id"]).GetHashCode();
						int fUID						= ((string) f["uid"]).GetHashCode();
						formattedData.ActorSubActorsUID[id].Add(fUID);
						formattedData.ActorSubActorsUID_ID[id].Add(fUID, fId);
					}
				}
			}
		}
	}
}
