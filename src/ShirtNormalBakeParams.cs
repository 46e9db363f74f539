/*
 * Bake request that selects one mask by its index in SoccerBaker's mask array.
 */
using UnityEngine;

public class ShirtNormalBakeParams : BakeParams 
{
	public int maskIndex;
	
	public ShirtNormalBakeParams(string setting)
		: base(setting)
	{
	}
}
