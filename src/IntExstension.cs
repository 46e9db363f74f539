/*
 * Formats an int compactly with a K or M suffix and one truncated decimal.
 */
using UnityEngine;

public static class IntExstension
{
	public static string ToStringMKVal (this int val)
	{
		string res = val.ToString ();

		if (val >= 1000000)
			res = Clamp (val, 1000000, "M");
		else
		if (val >= 1000)
			res = Clamp (val, 1000, "K");
		return res;
	}

	static string Clamp (int val, int clampVl, string type)
	{
		string res = val.ToString ();
		res = (val / clampVl).ToString ();
		// 1500 with 1000 gives 1 with remainder 500, and 500/100=5, so '1.5K'; 1050 gives '1.0K'.
		res = res + (val % clampVl != 0 ? "." + (val % clampVl / (clampVl / 10)).ToString () : string.Empty) + type;
		return res;
	}
}
