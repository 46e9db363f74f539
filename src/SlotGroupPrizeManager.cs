/*
 * Holds the weighted prize groups and picks one per spin. Init prepares each group and rescales
 * the weights when they sum above 1; ExtractGroupPrize picks a group by current weight, then moves
 * a little weight from it to another group.
 */
using UnityEngine;
using Utils;

public class SlotGroupPrizeManager : ScriptableObject
{	
	[SerializeField] private SlotGroupPrize[] groups;

	private bool initialized = false;
	
	public void Init()
	{		
		float slotAccumulation = 0;
		// First init all the groups and accumulate their extraction weights
		for(int i = 0; i < groups.Length; ++i)
		{
			groups[i].Init();		
			slotAccumulation += groups[i].ExtractionWeight;
		}
		
		// The rescale reduces to old / sum: 0.6 and 0.8 (sum 1.4) become about 0.43 and 0.57.
		// Groups were initialized above, so their current weights keep the unscaled values until
		// reset.
		if (slotAccumulation > 1)
		{
			float normalizeBottom = 0;
			float normalizeTop = 1;		
			
			float currentBottom = 0;
			float currentTop = slotAccumulation;
		
			for(int i = 0; i < groups.Length; ++i)
			{
				float oldValue = groups[i].ExtractionWeight;
			
				groups[i].ExtractionWeight= (normalizeTop - normalizeBottom) * (oldValue - currentBottom) / (currentTop - currentBottom) + normalizeBottom;
			}
		}


		// Mark this class as initialized
		initialized = true;
	}
	
	// Get a group from the manager
	public SlotGroupPrize GetGroupPrize(int index)
	{
		return groups[index];	
	}

	// Extract a group from the manager
	public SlotGroupPrize ExtractGroupPrize()
	{		
		float[] extractionWeight = new float[groups.Length];

		for(int i = 0; i < groups.Length; ++i)
		{
			extractionWeight[i] = groups[i].CurrentExtractionWeight;
		}
		
		int index = Tools.PickRandom(groups.Length, extractionWeight);
		// Example: a picked group at 0.300 drops to 0.299 and another at 0.500 rises to 0.501;
		// Clamp01 keeps both within 0 to 1.
		groups[index].CurrentExtractionWeight = Mathf.Clamp01(groups[index].CurrentExtractionWeight - 0.001f);

		int indexIncrease = Tools.RangeWithExclusion(0, groups.Length, index);
		groups[indexIncrease].CurrentExtractionWeight = Mathf.Clamp01(groups[indexIncrease].CurrentExtractionWeight + 0.001f);
		
		
		return groups[index];
	}
}
