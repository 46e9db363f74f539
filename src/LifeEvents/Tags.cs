/*
 * Holds the token string %{VALUE} as a constant for life events.
 */
namespace LifeEvents {
	public static class Tags {
	    public const string Value                            = "%{VALUE}";
    }
}
