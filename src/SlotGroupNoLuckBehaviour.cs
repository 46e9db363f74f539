/*
 * Losing outcome: draws three indices, each draw passing the earlier ones as exclusions, puts one
 * prize's offset on each reel and returns null so nothing is awarded.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;

public class SlotGroupNoLuckBehaviour : SlotGroupBehaviour 
{	
	public SlotGroupNoLuckBehaviour()
	{	
	}
	
	// Execute behaviour
	protected override SlotMachinePrize Execute(SlotGroupPrize groupToManage)
	{	
		int prizeLength = groupToManage.GetPrizeLength();
		
		List<int> list = new List<int>(3);
		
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
		
		return null;		
	}
}
