/*
 * Integer match phase codes from 0 to 8. MatchEnded is 6 while FullOverTime and Penalties take 7
 * and 8, so comparing codes numerically needs care.
 */
namespace MatchSimulator.Const
{
	public static class MatchStatus
	{
		public const int  Unknown			= 0;
		public const int  RegularTime		= 1;
		public const int  HalfRegularTime	= 2;
		public const int  FullRegularTime	= 3;
		public const int  OverTime			= 4;
		public const int  HalfOverTime		= 5;
		public const int  MatchEnded		= 6;
		public const int  FullOverTime		= 7;
		public const int  Penalties			= 8;
    }    
}
