/*
 * Timing for a commentary row's flashing: seconds between colour toggles and total flashing
 * duration.
 */
namespace Commentary
{
	public class FXParam
	{
		public float intervalBetweenFXs;
		public float lifetime;
	}
}
