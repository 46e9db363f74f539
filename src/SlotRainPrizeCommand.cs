/*
 * Gives the main player the Rain item; Available is true only while the player lacks it.
 */
using UnityEngine;

public class SlotRainPrizeCommand :  PrizeCommand
{
	public override void Execute()
	{
		FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.AddItem(StaticConf.Management.PlayerItemsIds.Rain);
	}
	
	public override bool Available()
	{
		return !FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.HasItem(StaticConf.Management.PlayerItemsIds.Rain);
	}
}
