/*
 * Near miss: draws two indices, the second excluding the first, shows the first prize on reels one
 * and two and the second on reel three, and returns null so nothing is awarded.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;

public class SlotGroupDoubleStrikeBehaviour : SlotGroupBehaviour 
{
	public SlotGroupDoubleStrikeBehaviour()
	{	
	}
	
	// Execute behaviour
	protected override SlotMachinePrize Execute(SlotGroupPrize groupToManage)
	{		
		int prizeLength = groupToManage.GetPrizeLength();
		
		List<int> list = new List<int>(2);
		
		for (int i = 0; i < 2; ++i)
		{
			int randLevel = Tools.RangeWithExclusion(0, prizeLength, list);
			list.Add(randLevel);
		}
		
		SlotMachinePrize finalPrize = groupToManage.GetPrize(list[0]);
		SlotMachinePrize alternativePrize = groupToManage.GetPrize(list[1]);
		
		roll1OffsetUV = finalPrize.offsetUV;
		roll2OffsetUV = finalPrize.offsetUV;
		roll3OffsetUV = alternativePrize.offsetUV;
		
		return null;		
	}
}
