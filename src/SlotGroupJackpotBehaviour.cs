/*
 * Picks one prize uniformly, since Random.Range's int upper bound is exclusive. If it reports
 * itself available, all three reels show it and it is returned; otherwise the reels show the three
 * serialized fallback offsets and null is returned, so nothing is awarded.
 */
using UnityEngine;

public class SlotGroupJackpotBehaviour : SlotGroupBehaviour 
{	
	[SerializeField] private Vector2 prizeUnvailableUV0 = Vector2.zero;
	[SerializeField] private Vector2 prizeUnvailableUV1 = Vector2.zero;
	[SerializeField] private Vector2 prizeUnvailableUV2 = Vector2.zero;

	public SlotGroupJackpotBehaviour()
	{	
	}
	
	// Execute behaviour
	protected override SlotMachinePrize Execute(SlotGroupPrize groupToManage)
	{		
		int prizeLength = groupToManage.GetPrizeLength();
		int randLevel = Random.Range(0, prizeLength);
		
		SlotMachinePrize tmpPrize = groupToManage.GetPrize(randLevel);
		
		if (tmpPrize.Available())
		{
			roll1OffsetUV = tmpPrize.offsetUV;
			roll2OffsetUV = tmpPrize.offsetUV;
			roll3OffsetUV = tmpPrize.offsetUV;
		}
		else
		{
			roll1OffsetUV = prizeUnvailableUV0;
			roll2OffsetUV = prizeUnvailableUV1;
			roll3OffsetUV = prizeUnvailableUV2;
			
			tmpPrize = null;
		}
		return tmpPrize;
	}
}
