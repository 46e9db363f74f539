/*
 * Two integer codes, 1 for a chosen human player and 2 for a chosen CPU player.
 */
namespace MatchSimulator.Const
{
		public class TeamBehaviourNotify
		{
				public const int HumanPlayerChosen = 1;
				public const int CPUPlayerChosen = 2;

				public TeamBehaviourNotify() { }
		}
}
