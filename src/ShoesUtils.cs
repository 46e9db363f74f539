/*
 * Turns a shoe style into mask and normal names, and a consumable's color list into three shader
 * colors, or supplies a default dark look.
 */
using FootballManagement;
using UnityEngine;

public static class ShoesUtils
{
	public static string GetMaskFromShoesStyle(SoccerShoesStyle style)
	{
		// Unlisted styles fall back to "model_shoes_1".
		switch (style)
		{
		case SoccerShoesStyle.Model1: return "model_shoes_1";
		case SoccerShoesStyle.Model2: return "model_shoes_2";
		case SoccerShoesStyle.Model3: return "model_shoes_3";
		case SoccerShoesStyle.Model4: return "model_shoes_4";
		case SoccerShoesStyle.Model5: return "model_shoes_5";
		}

		return "model_shoes_1";
	}

	public static string GetNormalFromShoesStyle(SoccerShoesStyle style)
	{
		return "n_" + GetMaskFromShoesStyle(style);
	}

	/// <summary>
	/// Needs at least one color. Missing colors repeat the last one present, so [A,B] gives A,B,B.
	/// </summary>
	public static void ConvertTeamToRawData(ConsumableData shoesData, ref string maskName, ref string normalName, ref Color c0, ref Color c1, ref Color c2)
	{
		maskName 	= GetMaskFromShoesStyle(shoesData.style);
		normalName 	= GetNormalFromShoesStyle(shoesData.style);

		c0 = shoesData.Colors[0];
		c1 = shoesData.Colors[0];
		c2 = shoesData.Colors[0];

		if (shoesData.Colors.Count > 1)
		{
			c1 = shoesData.Colors[1];
			c2 = shoesData.Colors[1];
		}

		if (shoesData.Colors.Count > 2)
		{
			c2 = shoesData.Colors[2];
		}
	}
	
	/// <summary>
	/// Only r, g and b of c0 and c1 are written; their alpha and all of c2 keep the caller's
	/// values.
	/// </summary>
	public static void GetDefaultShoes(ref string maskName, ref string normalName, ref Color c0, ref Color c1, ref Color c2)
	{
		maskName 	= GetMaskFromShoesStyle(SoccerShoesStyle.Model3);
		normalName 	= GetNormalFromShoesStyle(SoccerShoesStyle.Model3);
		
		c0.r = 0.2f;
		c0.g = 0.2f;
		c0.b = 0.2f;
		
		c1.r = 0.1f;
		c1.g = 0.1f;
		c1.b = 0.1f;
	}
}
