/*
 * Price rule: BothRequired is 1, and ChooseOne is implicitly 2.
 */
namespace FootballManagement
{
	public enum MoneyAndGoldPriceMode { BothRequired = 1, ChooseOne }
}
