/*
 * Prize command that adds event-ticket consumables to the game info. The amount is read from the
 * command param of the main player's current challenge prize, not from this command's own param.
 */
using UnityEngine;

using FootballManagement;

public class ChallengeTicketPrizeCommand : PrizeCommand 
{
	public ChallengeTicketPrizeCommand():base()
	{
	}
	public override void Execute ()
	{
		ChallengePrize currentPrize = Utils.ChallengeTraining.GetPrize (FootballManagement.ManagementDataManager.GetInstance ().MainPlayer.Data.CurrentChallengePrize);
		ConsumableData data = GameLogic.GameInfo.GetConsumable("eventTicket".GetHashCode());
		GameLogic.GameInfo.AddConsumable(data,currentPrize.GetCommand().GetParam().Amount);
	}
}
