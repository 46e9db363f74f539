using System.Collections.Generic;

namespace FootballManagement
{
	/// <summary>
	/// Round-robin fixtures by the circle method: competitor 1 stays in place while the others
	/// rotate, so every pair meets once. Competitors are numbered from 1.
	/// </summary>
	public static class RoundRobin
	{
		public struct MatchStructure
		{
			public int homeCompetitor;
			public int awayCompetitor;

			public MatchStructure(int homeCompetitor, int awayCompetitor)
			{
				this.homeCompetitor = homeCompetitor;
				this.awayCompetitor = awayCompetitor;
			}
		}

		/// <summary>
		/// One list of matches per round: n - 1 rounds for an even n, n rounds for an odd n, where
		/// each round one competitor rests. Home and away alternate from round to round, so no
		/// competitor plays at home in every round.
		/// </summary>
		public static List<List<MatchStructure>> ScheduleSingleLeg(int numCompetitors)
		{
			List<List<MatchStructure>> rounds = new List<List<MatchStructure>>();
			if (numCompetitors < 2)
			{
				return rounds;
			}
			// An odd count gets a ghost competitor (0); its opponent rests that round.
			int n = (numCompetitors % 2 == 0) ? numCompetitors : numCompetitors + 1;
			List<int> slots = new List<int>();
			for (int i = 1; i <= numCompetitors; i++)
			{
				slots.Add(i);
			}
			if (n != numCompetitors)
			{
				slots.Add(0);
			}

			for (int round = 0; round < n - 1; round++)
			{
				List<MatchStructure> matches = new List<MatchStructure>();
				for (int i = 0; i < n / 2; i++)
				{
					int first = slots[i];
					int second = slots[n - 1 - i];
					if (first == 0 || second == 0)
					{
						continue;
					}
					// The fixed competitor alternates home and away; the other pairs swap every
					// other round.
					if ((i == 0 && round % 2 == 1) || (i > 0 && round % 2 == 0))
					{
						matches.Add(new MatchStructure(second, first));
					}
					else
					{
						matches.Add(new MatchStructure(first, second));
					}
				}
				rounds.Add(matches);
				// Rotate every slot but the first one step clockwise.
				int last = slots[n - 1];
				slots.RemoveAt(n - 1);
				slots.Insert(1, last);
			}
			return rounds;
		}
	}
}
