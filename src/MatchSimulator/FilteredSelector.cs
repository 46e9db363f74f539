/*
 * Stores items by filter mask, then by key, and collects every item whose stored mask contains all
 * bits of a queried filter.
 */
using System.Collections.Generic;
using System;

namespace MatchSimulator
{
public class FilteredSelector  {
	
	private Dictionary<int, Dictionary<int, int>> bindings = new Dictionary<int, Dictionary<int, int>>();
	
	public FilteredSelector() { }
	
	/// <summary>
	/// The default Int32.MaxValue has every non-sign bit set, so it matches any non-negative query.
	/// </summary>
	public void Add(int key, int item, int filter=Int32.MaxValue) 
	{
		if (!bindings.ContainsKey(filter))
			bindings.Add( filter, new Dictionary<int, int>() );
		
		// Only the first item for a given filter and key is kept; later adds are ignored.
		if (!bindings[filter].ContainsKey(key))
			bindings[filter].Add(key, item);
	}
	
	public void Get(int key, int filter, ref List<int> results) 
	{
		// Results are cleared first, so the caller's list holds only this query's matches.
		results.Clear();
		
		foreach (int bindingFilter in bindings.Keys)
		{
			// For example, stored 0b0110 matches query 0b0010 but not 0b1010, and query 0 matches
			// every stored mask.
			if ((bindingFilter & filter) == filter)
			{
				// Each inner dictionary holds a key once, so each matching mask adds at most one
				// item, in dictionary enumeration order.
				foreach (int bindingKey in bindings[bindingFilter].Keys)
				{
					if (bindingKey == key) 
					{
					     results.Add( bindings[bindingFilter][bindingKey] );
					}
				}
			}
		}
	}
}
}
