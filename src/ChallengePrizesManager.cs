/*
 * Asset holding the challenge prizes. Init gives each prize its hash id, then wires a ticket
 * command to the "ChallengeTicketPrize" entry. Prizes are looked up by that hash, by its source
 * string, or by a weighted random pick among available prizes.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengePrizesManager : ScriptableObject 
{
	[SerializeField]
	ChallengePrize[] prizes;

	bool initializated;
	
	private ChallengePrizesManager()
	{
	}
	
	public void Init()
	{
		// Must come first: GetPrizeByHashCode compares against the HashCode values that
		// GenerateHashCode sets.
		FillIds();
		InstatiateCommands();
	}
	
	void InstatiateCommands()
	{
		int hashCode = "ChallengeTicketPrize".GetHashCode();
		ChallengeTicketPrizeCommand command = new ChallengeTicketPrizeCommand();
		PrizeCommandParam param = new PrizeCommandParam();
		// The prizes array must contain the ticket prize; otherwise prize is null and the next
		// line throws.
		ChallengePrize prize = GetPrizeByHashCode(hashCode);
		param.Amount =prize.amount;
		command.SetParam(param);
		prize.SetCommand(command);
	}

	void FillIds()
	{
		foreach(ChallengePrize challengePrize in prizes)
		{
			challengePrize.GenerateHashCode();
		}
		initializated = true;
	}
	public ChallengePrize GetPrizeByHashCode(int hashcode)
	{
		ChallengePrize prize = null;
		foreach(ChallengePrize challengePrize in prizes)
		{
			if (challengePrize.HashCode == hashcode) {
				prize = challengePrize;
				break;
			}
		}
		return prize;
	}
	public ChallengePrize GetPrizeById(string identifier) {
		return GetPrizeByHashCode(identifier.GetHashCode());
	}
	public ChallengePrize GetRandomPrize() {
		return GetPrizeByCategory(CategoryPrize.Undefined);
	}
	public ChallengePrize GetPrizeByCategory(CategoryPrize category)
	{
		List<ChallengePrize> avaiablePrizesForCategory = new List<ChallengePrize>();
		
		for (int i = 0; i < prizes.Length; i++) {
			if (prizes[i].Available()) {
				// Undefined matches every category, which is how GetRandomPrize draws from all
				// available prizes.
				if ((prizes[i].category == category) || (category == CategoryPrize.Undefined)) {
					avaiablePrizesForCategory.Add(prizes[i]);
				}
			}
		}
		
		float[] weights = new float[avaiablePrizesForCategory.Count];
		
		// weights stays parallel to the filtered list, so the index PickRandom returns selects
		// from that list.
		for (int i = 0; i < avaiablePrizesForCategory.Count; i++) {
			weights[i] = avaiablePrizesForCategory[i].randomWeight;
		}
		
		// When no prize is available the list is empty; null is returned before PickRandom is called.
		if (avaiablePrizesForCategory.Count == 0) {
			return null;
		}
		int index = Utils.Tools.PickRandom(avaiablePrizesForCategory.Count, weights);
		return avaiablePrizesForCategory[index];
	}
}
