/*
 * Base for slot outcome strategies: Run calls the overridable Execute, which picks a prize from
 * the group and stores one texture offset per reel. GetRollResult copies those offsets out, so it
 * must follow Run.
 */
using UnityEngine;

public abstract class SlotGroupBehaviour : ScriptableObject
{
	protected Vector2 roll1OffsetUV = Vector2.zero;
	protected Vector2 roll2OffsetUV = Vector2.zero;
	protected Vector2 roll3OffsetUV = Vector2.zero;
	
	protected SlotGroupBehaviour()
	{	
					
	}
	
	//Run the behaviour
	public SlotMachinePrize Run(SlotGroupPrize groupToManage)
	{
   		return Execute(groupToManage);
	}
	
	// Return the rolls result. Will set the 3 roll textures offsetUV.
	public void GetRollResult(ref Vector2 roll1, ref Vector2 roll2, ref Vector2 roll3)
	{
		roll1 = roll1OffsetUV;
		roll2 = roll2OffsetUV;
		roll3 = roll3OffsetUV;
	}
	
	protected virtual SlotMachinePrize Execute(SlotGroupPrize groupToManage)
	{
		return null;
	}
}
