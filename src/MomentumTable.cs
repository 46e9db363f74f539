/*
 * Builds a momentum lookup from a JSON text resource and supplies the rule that shifts two
 * opposing momentum values. The filename constructor loads the asset, parses its "momentum" list
 * into a table keyed by phase, outcome and flag value, and then unloads the asset; the
 * parameterless constructor leaves the table empty for AddMomentum. Phase and outcome keys are
 * string.GetHashCode of the JSON strings, so a lookup matches only when the integer passed equals
 * that hash.
 */
using MiniJSON;
using System.Collections.Generic;
using UnityEngine;
using MatchSimulator;

public class MomentumTable
{
	private TextAsset loadedResource;
	private string rawData;

	private Dictionary<int, Dictionary<int, Dictionary<int, int>>> table = new Dictionary<int, Dictionary<int, Dictionary<int, int>>>();

	public MomentumTable()
	{
	}

	public MomentumTable(string filename)
	{
		//parse asset
		bool fileLoaded = Load(filename, ref rawData);
		// If the resource is missing, the table stays empty and every GetMomentum call returns 0.
		if (fileLoaded)
		{
			Parse(rawData);
			Unload();
		}
	}

	~MomentumTable()
	{
		table.Clear();
		table = null;
		loadedResource = null;
	}

	private bool Load(string filename, ref string rawData)
	{
		loadedResource = (TextAsset)Resources.Load(filename);
		if (loadedResource != null)
		{
			rawData = loadedResource.text;
			return true;
		}
		return false;
	}

	private void Unload()
	{
		if (loadedResource != null)
		{
			Resources.UnloadAsset(loadedResource);
		}
	}

	private void Parse(string rawData)
	{
		Dictionary<string, object> tableDesc = (Dictionary<string, object>)Json.Deserialize(rawData);

		// collect table data
		List<object> momentums = (List<object>)tableDesc["momentum"];

		for (int i = 0; i < momentums.Count; i++)
		{
			Dictionary<string, object> desc = (Dictionary<string, object>)momentums[i];
			int phaseId = ((string)desc["phase_id"]).GetHashCode();
			int outcomeId = ((string)desc["outcome_id"]).GetHashCode();
			// ToString then int.Parse accepts a flag or amount written either as a JSON string or
			// as a JSON integer.
			int flags = int.Parse(desc["flags"].ToString());
			int amount = int.Parse(desc["amount"].ToString());

			AddMomentum(phaseId, outcomeId, flags, amount);
		}
	}

	public void AddMomentum(int phaseId, int outcomeId, int flags, int momentum)
	{
		// add the phaseId as key if not exists
		if (!table.ContainsKey(phaseId))
		{
			table.Add(phaseId, new Dictionary<int, Dictionary<int, int>>());
		}

		// add the outcomeId as key if not exists
		if (!table[phaseId].ContainsKey(outcomeId))
		{
			table[phaseId].Add(outcomeId, new Dictionary<int, int>());
		}

		// add the flags as key if not exists
		if (!table[phaseId][outcomeId].ContainsKey(flags))
		{
			table[phaseId][outcomeId].Add(flags, momentum);
		}
	}

	public int GetMomentum(int phaseId, int outcomeId, int flags)
	{
		int momentum = 0;
		if (table.ContainsKey(phaseId) && table[phaseId].ContainsKey(outcomeId))
		{
			foreach(int tableFlags in table[phaseId][outcomeId].Keys)
			{
				// A key matches when it shares any bit with the requested flags, so with keys 4
				// and 6 and flags 4 both match, and the last match in enumeration order wins.
				if ((tableFlags & flags) > 0)
				{
					momentum = table[phaseId][outcomeId][tableFlags];
				}
			}
		}
		return momentum;
	}

	public static void ModifyMomentum(int momentum, ref float activeMomentum, ref float passiveMomentum)
	{
		
		// Positive momentum on a negative active value resets it to 0 instead of adding, e.g. +2
		// on -3 gives 0.
		if (momentum >= 0)
		{
			if (activeMomentum >= 0f || momentum == 0)
			{
				activeMomentum += momentum;
			}
			else
			{
				activeMomentum = 0f;
			}

		}
		else
		{
			if (activeMomentum <= 0f)
			{
				activeMomentum += momentum;
			}
			else
			{
				activeMomentum = 0f;
			}
			// Only the negative side is bounded: -2 on -5 gives -7, clamped to -6, so the passive
			// value becomes 6.
			activeMomentum = Mathf.Clamp(activeMomentum, -6f, 0f);
		}
		// The passive side always mirrors the active side, so the two values sum to zero.
		passiveMomentum = -activeMomentum;
    }
}
