/*
 * Holds the serialized list of challenge prizes and hands out the first one that is available.
 * Init has to run before GetPrize or ConsumePrize, because it builds the available list. Init
 * gives each prize a hash code, attaches a rain command and a ticket command to the prizes found
 * by hashing their string ids, and then copies the prizes reporting Available. ConsumePrize
 * removes a handed-out prize unless its category is Repeatable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TrainingPrizesManager : ScriptableObject
{
	[SerializeField]ChallengePrize[] prizes;
	List<ChallengePrize> avaiblePrizes;
	bool initializated = false;

	TrainingPrizesManager()
	{

	}

	public void Init()
	{
		FillIds();
		// FillIds must come first, because the lookups below match on the hash codes it generates.
		InstatiateCommands();
	}

	void InstatiateCommands()
	{
		int id; 
		id = "TrainingRainPrize".GetHashCode();
		ChallengeRainPrizeCommand rainCommand = new ChallengeRainPrizeCommand();
		// Both prizes must exist in the serialized array, since the lookup returns null when none
		// matches.
		ChallengePrize prize = GetPrizeByHashCode(id);
		prize.SetCommand(rainCommand);

		id = "TrainingTicketPrize".GetHashCode();
		TrainingTicketPrizeCommand ticketCommand = new TrainingTicketPrizeCommand();
		PrizeCommandParam param = new PrizeCommandParam();
		prize = GetPrizeByHashCode(id);
		// The ticket amount is copied from the prize into the command parameter used by Execute.
		param.Amount = prize.amount;
		ticketCommand.SetParam(param);
		prize.SetCommand(ticketCommand);

		avaiblePrizes = new List<ChallengePrize>();
		for (int i = 0; i < prizes.Length; i++)
		{
			if(prizes[i].Available())
			{
				avaiblePrizes.Add(prizes[i]);
			}
		}
	}
	
	void FillIds()
	{		
		foreach(ChallengePrize prize in prizes)
		{
			prize.GenerateHashCode();
		}
		initializated = true;
	}
	
	/// <summary>
	/// This is a linear search that returns the first prize with the given hash, or null.
	/// </summary>
	ChallengePrize GetPrizeByHashCode(int hashcode)
	{
		ChallengePrize result = null;
		foreach(ChallengePrize prize in prizes)
		{
			if(prize.HashCode == hashcode)
			{
				result = prize;
				break;
			}
		}		
		return result;
	}

	public ChallengePrize GetPrize()
	{
		ChallengePrize result = null;
		
		// Returns null when nothing is available. Otherwise the same first prize keeps being
		// returned until it is consumed.
		if(avaiblePrizes.Count > 0)
		{
			result = avaiblePrizes[0];
		}

		return result;
	}

	public void ConsumePrize(ChallengePrize item)
	{
		// Repeatable prizes stay in the list, so GetPrize can keep returning them.
		if(avaiblePrizes.Contains(item) && item.category != CategoryPrize.Repeatable)
		{
			int index = avaiblePrizes.IndexOf(item);
			avaiblePrizes.RemoveAt(index);
		}
		return;
	}
}
