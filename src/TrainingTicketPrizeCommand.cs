/*
 * Grants param.Amount of the consumable found by hashing "eventTicket". The parameter has to be
 * set with SetParam before Execute runs.
 */
using UnityEngine;
using GameLogic;
using FootballManagement;

public class TrainingTicketPrizeCommand : PrizeCommand
{
	public TrainingTicketPrizeCommand()
	{

	}

	public override void Execute()
	{
		ConsumableData tickets = GameInfo.GetConsumable("eventTicket".GetHashCode());
		GameInfo.AddConsumable(tickets, param.Amount);
	}
}
