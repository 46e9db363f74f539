/*
 * Maps a phase and player flags to behaviour ids through FilteredSelector, using the phase as key,
 * the behaviour as item and the flags as filter.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MatchSimulator
{
public class BehaviourSelector 
{
	private FilteredSelector selector;
	
	public BehaviourSelector()
	{
		selector = new FilteredSelector();	
	}
	
	/// <summary>
	/// The parameter order differs from FilteredSelector.Add: behaviourId becomes the item and
	/// phaseId becomes the key.
	/// </summary>
	public void AddBehaviour(int behaviourId, int phaseId, int playerFlags)
	{
		selector.Add(phaseId, behaviourId,playerFlags);
	}
	
	public void GetBehaviour(int phaseId, int playerFlags, ref List<int> behaviourIds)
	{
		selector.Get(phaseId, playerFlags, ref behaviourIds);
	}
}
}
