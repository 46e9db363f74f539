/*
 * Tries prizes in random order until one is non-null, available and NotRepeatable, then shows it
 * on all three reels and returns it. If none qualifies, it shows three separately drawn prizes and
 * returns null.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;

public class SlotGroupUniqueJackpotBehaviour : SlotGroupBehaviour 
{
	public SlotGroupUniqueJackpotBehaviour()
	{	
	}
	
	// Execute behaviour
	protected override SlotMachinePrize Execute(SlotGroupPrize groupToManage)
	{		
		int prizeLength = groupToManage.GetPrizeLength();
		List<int> list = new List<int>();
		
		bool noJackpotFound = true;
		SlotMachinePrize finalPrize = null;
		
		// Each draw excludes earlier indices and the loop ends after prizeLength draws, so a group
		// with no qualifying prize reaches the fallback below.
		while (list.Count < prizeLength && noJackpotFound)
		{
			int randLevel = Tools.RangeWithExclusion(0, prizeLength, list);
			list.Add(randLevel);
			
			finalPrize = groupToManage.GetPrize(randLevel);
			if (finalPrize != null && finalPrize.Available() && finalPrize.category == CategoryPrize.NotRepeatable)
			{
				roll1OffsetUV = finalPrize.offsetUV;
				roll2OffsetUV = finalPrize.offsetUV;
				roll3OffsetUV = finalPrize.offsetUV;
				noJackpotFound = false;
				break;
			}
		}
		
		// no available not repeatable prize found
		if (noJackpotFound)
		{
			// Cleared so the fallback awards nothing, although the last prize tried is still held
			// here.
			finalPrize = null;
			list.Clear();
			
			for (int i = 0; i < 3; ++i)
			{
				int randLevel = Tools.RangeWithExclusion(0, prizeLength, list);
				list.Add(randLevel);
			}			
		
			SlotMachinePrize firstPrize = groupToManage.GetPrize(list[0]);
			SlotMachinePrize secondPrize = groupToManage.GetPrize(list[1]);
			SlotMachinePrize thirdPrize = groupToManage.GetPrize(list[2]);
			
			roll1OffsetUV = firstPrize.offsetUV;
			roll2OffsetUV = secondPrize.offsetUV;
			roll3OffsetUV = thirdPrize.offsetUV;
		}
		return finalPrize;		
	}
}
