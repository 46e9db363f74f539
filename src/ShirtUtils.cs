/*
 * Maps shirt styles to mask, normal-map and atlas resource names, and picks contrasting shirts.
 * Team-level picking uses the light/dark tags stored on each shirt and falls back to a random
 * index. Shirt-to-shirt picking compares colors in CIE Lab space. It first asks that every
 * important color pair differ by at least MinMainColorsDiversity, then falls back to the highest
 * mask-weighted diversity total. Mask names from GetMaskFromShirtStyle also key
 * ShirtMaskColorsWeights, and a mask missing there gets the {1,0,0} weights. RGBtoHSV and HSVtoRGB
 * carry hue in degrees in the r channel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FootballManagement;

public static class ShirtUtils
{
	public static string GetMaskFromShirtStyle(ShirtStyle style)
	{
		// Several styles share one mask: DiagonalStripe, HugeVertStripes, CentralVertStripe and
		// LateralVertStripe all yield "riga_centrale". Any style not listed falls through to
		// "rigato_fine" at the end.
		switch (style)
		{
		case ShirtStyle.Checkers: return "quadrati_grossi";
		case ShirtStyle.SmallCheckers: return "quadrati_grossi";
		case ShirtStyle.Cross: return "croce";	
		case ShirtStyle.DiagonalStripe2Colors: 
		case ShirtStyle.DiagonalStripe: return "riga_centrale";
		case ShirtStyle.Half: return "meta";	
		case ShirtStyle.HorizBar: return "riga_grande_orizz";	
		case ShirtStyle.HorizStripes: return "righe_orizzontali";	
		case ShirtStyle.HugeVertStripes: return "riga_centrale";	
		case ShirtStyle.LargeVertStripes: return "righe_grosse";	
		case ShirtStyle.MediumVertStripes: return "rigato_fine";	
		case ShirtStyle.Plain: return "tinta_unita";	
		case ShirtStyle.Sleeves: return "solo_maniche";	
		case ShirtStyle.SmallVertStripes: return "rigato_fine";	
		case ShirtStyle.TinyVertStripes:
		case ShirtStyle.TinyLeftVertStripe: return "maglie_finissime";			
		case ShirtStyle.CentralVertStripe:
		case ShirtStyle.LateralVertStripe: return "riga_centrale";
		}
		return "rigato_fine";
	}

	public static string GetNormalFromShirtStyle(ShirtStyle style)
	{
		return GetNormalFromMaskName(GetMaskFromShirtStyle(style));
	}
	/// <summary>
	/// The normal-map name is the mask name with an "n_" prefix, so "meta" gives "n_meta".
	/// </summary>
	public static string GetNormalFromMaskName(string mask)
	{
		return "n_" + mask;
	}
	
	public static string GetNormalAtlasFromShirtStyle(ShirtStyle style)
	{
		return GetNormalAtlasFromMaskName(GetMaskFromShirtStyle(style));
	}
	/// <summary>
	/// Same prefix scheme as the normal name: "meta" gives "atlas_meta".
	/// </summary>
	public static string GetNormalAtlasFromMaskName(string mask)
	{
		return "atlas_" + mask;
	}


	/// <summary>
	/// Requires shirtIdx to be a valid index into team.Data.Shirts and the shirt to have at least
	/// one color. Missing colors repeat the last one present: [A] gives A,A,A and [A,B] gives
	/// A,B,B. Colors past the third are ignored.
	/// </summary>
	public static void ConvertTeamToRawData(Team team, int shirtIdx, ref string maskName, ref string normalName, ref Color c0, ref Color c1, ref Color c2, ref string[] tags)
	{
		FootballManagement.ShirtData shirt = team.Data.Shirts[shirtIdx];
		
		maskName = GetMaskFromShirtStyle(shirt.shirtStyle);
		normalName = GetNormalFromShirtStyle(shirt.shirtStyle);
		tags = shirt.tags;
		
		c0 = shirt.shirtColors[0];
		c1 = shirt.shirtColors[0];
		c2 = shirt.shirtColors[0];
		
		if (shirt.shirtColors.Count > 1)
		{
			c1 = shirt.shirtColors[1];
			c2 = shirt.shirtColors[1];
		}
		
		if (shirt.shirtColors.Count > 2)
		{
			c2 = shirt.shirtColors[2];
		}
	}

	/// <summary>
	/// Uses plain string equality, so case matters. A null tag array holds nothing and yields
	/// false.
	/// </summary>
	public static bool TagExists(string tag, string[] tags)
	{
		if (tags != null)
		{
			for (int i = 0; i < tags.Length; i++)
			{
				if (tags[i] == tag)
				{
					return true;
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Maps "neutral" to "clear" and "clear" to "dark". Every other tag, "dark" included, maps to
	/// "neutral".
	/// </summary>
	public static string GetOppositeTag(string tag)
	{
		if (tag == "neutral")
		{
			return "clear";
		}
		else if (tag == "clear")
		{
			return "dark";
		}
		return "neutral";
	}

	/// <summary>
	/// Tags are tried in order. For each tag, the first pass looks for a shirt carrying the
	/// opposite tag but not the tag itself, and the second pass accepts any shirt with the opposite
	/// tag. For example, tags {"clear"} look for a "dark" shirt, preferring one not also tagged
	/// "clear". Null or empty tags, or no match at all, give a random index.
	/// </summary>
	public static int GetMostDifferentShirtIndex(Team team, string[] tags)
	{
		if (tags != null && tags.Length > 0)
		{
			for (int i = 0; i < tags.Length; i++)
			{
				string opTag = GetOppositeTag(tags[i]);
				for (int j = 0; j < team.Data.Shirts.Count; j++)
				{
					if (TagExists(opTag, team.Data.Shirts[j].tags))
					{
						if (!TagExists(tags[i], team.Data.Shirts[j].tags))
						{
							return j;
						}
					}
				}
				// Any shirt this loop finds must also carry tags[i], since the loop above would
				// otherwise have returned it.
				for (int j = 0; j < team.Data.Shirts.Count; j++)
				{
					if (TagExists(opTag, team.Data.Shirts[j].tags))
					{
						return j;
					}
				}
			}
		}
		
		return GetRandomShirtIndex(team);
	}

	public static int GetRandomShirtIndex(Team team)
	{
		// The int overload of Random.Range excludes its upper bound, so the result lies in
		// 0..Count-1.
		return UnityEngine.Random.Range(0, team.Data.Shirts.Count);
	}
	
	/// <summary>
	/// Returns hue in degrees in r, saturation in g and value in b. For example, (0,0,1) has blue
	/// as cMax, so H = 4 + 0 = 4, which becomes 240 after scaling, giving (240,1,1).
	/// </summary>
	public static Color RGBtoHSV(Color rgb)
	{
		float r = rgb.r;
		float g = rgb.g;
		float b = rgb.b;
		
		float H, S, V;
		float cMin, cMax, delta;
		
		cMin = Mathf.Min(r, g, b);
		cMax = Mathf.Max(r, g, b);
		V = cMax;
		delta = cMax - cMin;
		
		// Black has no hue or saturation and comes back as (-1,0,0). Since S is 0, HSVtoRGB turns
		// it back into black.
		if (cMax != 0)
		{
			S = delta / cMax;
		}
		else
		{
			S = 0;
			H = -1;
			return new Color(H, S, 0);
		}
		
		// The largest channel picks the sector base: 0 for red, 2 for green, 4 for blue. The
		// signed offset inside the red sector can be negative, which is why the later +360 wrap is
		// needed.
		if (r == cMax)
			H = (g-b)/delta;
		else if (g == cMax)
		    H = 2f + (b - r)/delta;
		else
			H = 4f + (r - g)/delta;
		
		H *= 60;
		
		if (H < 0) H += 360;
		
		return new Color(H, S, V);
	}
	
	/// <summary>
	/// Expects hue in degrees in r, as RGBtoHSV produces. Zero saturation short-circuits to a grey
	/// at level V.
	/// </summary>
	public static Color HSVtoRGB(Color hsv)
	{
		int i;
		
		float H = hsv.r;
		float S = hsv.g;
		float V = hsv.b;
		
		float R, G, B;
		
		if (S == 0)
		{
			R = V;
			G = V;
			B = V;
			return new Color(R, G, B);
		}
		
		// Dividing H by 60 gives sector i and fraction f; p, q and t are the low, falling and
		// rising channel levels. For example, H 120, S 1, V 1 gives i 2, f 0, p 0, t 0, so case 2
		// yields (0,1,0).
		H /= 60f;
		i = Mathf.FloorToInt(H);
		float f = H - i;
		float p = V * (1 - S);
		float q = V * (1 - S*f);
		float t = V * (1 - S * (1 - f));
		
		switch(i)
		{
		case 0: R = V; G = t; B = p; break;
		case 1: R = q; G = V; B = p; break;
		case 2: R = p; G = V; B = t; break;
		case 3: R = p; G = q; B = V; break;
		case 4: R = t; G = p; B = V; break;
		// Sector 5 and any other value of i land here.
		default: R = V; G = p; B = q; break;
		}
		
		return new Color(R, G, B);
	}
	
	/// <summary>
	/// Returns one weight per shirt color slot of a mask, in slot order. An unknown mask gets
	/// {1,0,0}, so only the first color counts. These weights feed GetImportantColors and the
	/// weighted fallback score.
	/// </summary>
	public static float[] ShirtMaskColorsWeights(string maskName)
	{
		switch (maskName)
		{
		case "croce":
			return new float[] { 1.0f, .35f, 0.2f };
		case "maglie_finissime":
			return new float[] { 1.0f, .01f, 0.2f };
		case "meta":
			return new float[] { 0.5f, .5f, 0.2f };
		case "quadrati_grossi":
			return new float[] { 1.0f, .2f, 0.2f };
		case "riga_centrale":
			return new float[] { 1.0f, .2f, 0.2f };
		case "riga_grande_orizz":
			return new float[] { 1.0f, .2f, 0.2f };
		case "rigato_fine":
			return new float[] { 1.0f, .2f, 0.2f };
		case "righe_orizzontali":
			return new float[] { 1.0f, .2f, 0.2f };
		case "righe_grosse":
			return new float[] { 1.0f, .2f, 0.2f };
		case "solo_maniche":
			return new float[] { 1.0f, .2f, 0.2f };
		case "tinta_unita":
			return new float[] { 1.0f, .01f, 0.2f };
		
		}
		
		return new float[] { 1.0f, .0f, 0.0f };
	}
	
	/// <summary>
	/// Keeps the indices whose weight is less than 0.2 below the largest. For example,
	/// {0.5,0.5,0.2} gives [0,1] because 0.5-0.2=0.3 misses, and {1,0.2,0.2} gives only [0].
	/// </summary>
	public static List<int> GetImportantColors(float[] colorsWeights)
	{
		float maxWeight = Mathf.Max(colorsWeights);
		List<int> importantColors = new List<int>();
		for (int i = 0; i < colorsWeights.Length; i++)
		{
			float weight = colorsWeights[i];
			if (maxWeight - weight < 0.2f)
			{
				importantColors.Add(i);
			}
		}
		
		return importantColors;
	}
	
	/// <summary>
	/// GetMostDifferentShirtIndex's first pass treats two important colors as too similar when
	/// GetColorsDiversity falls below this threshold.
	/// </summary>
	private const float MinMainColorsDiversity = 32.0f;
	private const float MinMainColorsDiversityToBeVeryDifferent = 32.0f;
	
	/// <summary>
	/// Scales Unity's 0..1 channels to 0..255 before the RGB to XYZ to CIE Lab conversion. Both Lab
	/// colors then go to ColorUtils.CompareColors with all three weight factors set to 1.
	/// </summary>
	public static double GetColorsDiversity(Color color1, Color color2)
	{
		ColorUtils.ColorCieLab color1CieLab = ColorUtils.ConvertXYZColorToCieLab(ColorUtils.ConvertRBGColorToXYZ(color1.r * 255.0f, color1.g * 255.0f, color1.b * 255.0f));
		ColorUtils.ColorCieLab color2CieLab = ColorUtils.ConvertXYZColorToCieLab(ColorUtils.ConvertRBGColorToXYZ(color2.r * 255.0f, color2.g * 255.0f, color2.b * 255.0f));
		
		return ColorUtils.CompareColors(color1CieLab, color2CieLab, 1d, 1d, 1d);
	}
	
	/// <summary>
	/// Returns an index into possibleShirts. The first pass accepts the first shirt whose important
	/// colors all reach MinMainColorsDiversity against every important color of the picked shirt.
	/// Failing that, the second pass scores each shirt by summing pairwise diversity weighted by
	/// both masks. An empty list still yields 0.
	/// </summary>
	public static int GetMostDifferentShirtIndex(ShirtData alreadyPickedShirt, List<ShirtData> possibleShirts)
	{
		// Try first to find a shirt with all completely different colors
		string masksName1 = GetMaskFromShirtStyle(alreadyPickedShirt.shirtStyle);
		float[] masksWeights1 = ShirtMaskColorsWeights(masksName1);
		// Important colors are slot indices, so alreadyPickedShirt.shirtColors must hold a color
		// at each index returned here.
		List<int> colorsIndices1 = GetImportantColors(masksWeights1);

		int mostDifferentShirtIndex = -1;
		for (int i = 0; i < possibleShirts.Count; i++)
		{
			ShirtData shirt2 = possibleShirts[i];
			
			string masksName2 = GetMaskFromShirtStyle(shirt2.shirtStyle);
			float[] masksWeights2 = ShirtMaskColorsWeights(masksName2);
			List<int> colorsIndices2 = GetImportantColors(masksWeights2);
			
			var allColorsDifferent = true;
			// The allColorsDifferent conditions stop both loops at the first too-similar pair.
			for (int j = 0; j < colorsIndices1.Count && allColorsDifferent; j++)
			{
				int colorIdx1 = colorsIndices1[j];
				Color color1 = alreadyPickedShirt.shirtColors[colorIdx1];
				
				for (int k = 0; k < colorsIndices2.Count && allColorsDifferent; k++)
				{
					int colorIdx2 = colorsIndices2[k];
					
					double diversity = GetColorsDiversity(color1, shirt2.shirtColors[colorIdx2]);

					if (diversity < MinMainColorsDiversity)
					{
						allColorsDifferent = false;
					}
				}
			}
			
			if (allColorsDifferent)
			{
				mostDifferentShirtIndex = i;
				// The first qualifying shirt wins, not the one with the widest margin.
				break;
			}
		}
		
		if (mostDifferentShirtIndex == -1)
		{
			// Keeps the largest weighted total seen so far; a shirt scoring
			// exactly 0 is never chosen here.
			double maxDiversity = 0;
			for (int i = 0; i < possibleShirts.Count; i++)
			{
				double shirtDiversity = 0;
				
				ShirtData shirt2 = possibleShirts[i];
				
				string masksName2 = GetMaskFromShirtStyle(shirt2.shirtStyle);
				float[] masksWeights2 = ShirtMaskColorsWeights(masksName2);
				
				var allColorsDifferent = true;
				for (int j = 0; j < alreadyPickedShirt.shirtColors.Count && allColorsDifferent; j++)
				{
					Color color1 = alreadyPickedShirt.shirtColors[j];
					
					for (int k = 0; k < shirt2.shirtColors.Count && allColorsDifferent; k++)
					{
						Color color2 = shirt2.shirtColors[k];

						double diversity = GetColorsDiversity(color1, color2);
						
						// For example, a picked "meta" shirt {0.5,0.5,0.2} against a "tinta_unita"
						// candidate {1,0.01,0.2}: pair (0,0) adds its diversity times 0.5*1, and
						// pair (1,1) adds its diversity times 0.5*0.01.
						shirtDiversity += diversity * masksWeights1[j] * masksWeights2[k];
					}
				}
				
				// The strict comparison means ties keep the earlier shirt.
				if (shirtDiversity > maxDiversity)
				{
					maxDiversity = shirtDiversity;
					mostDifferentShirtIndex = i;
				}
			}
		}
		
		// Reached when every shirt scored 0 or the list is empty.
		if (mostDifferentShirtIndex == -1)
		{
			mostDifferentShirtIndex = 0;
		}
		
		return mostDifferentShirtIndex;
	}

	/// <summary>
	/// With an empty list, the index 0 from GetMostDifferentShirtIndex makes the List indexer throw
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static ShirtData GetMostDifferentShirt(ShirtData alreadyPickedShirt, List<ShirtData> possibleShirts)
	{
		return possibleShirts[GetMostDifferentShirtIndex(alreadyPickedShirt, possibleShirts)];
	}
}
