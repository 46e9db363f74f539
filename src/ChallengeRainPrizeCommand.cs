/*
 * Prize command that gives the main player the Rain item on Execute and reports itself unavailable
 * once the player already holds that item.
 */
using UnityEngine;


using FootballManagement;

public class ChallengeRainPrizeCommand:PrizeCommand
{
	public ChallengeRainPrizeCommand():base()
	{
	}
	public override void Execute()
	{
		ManagementDataManager.GetInstance().MainPlayer.Data.AddItem(StaticConf.Management.PlayerItemsIds.Rain);
	}
	public override bool Available()
	{
		return !(ManagementDataManager.GetInstance().MainPlayer.Data.HasItem(StaticConf.Management.PlayerItemsIds.Rain));
	}
}
