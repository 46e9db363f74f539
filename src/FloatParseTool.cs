/*
 * Splits a price string into its number and its currency symbol. GetPriceAndCurrecySymbol tries
 * three cleanups in turn and passes each one to ExtractFloat. The first cleanup that yields a
 * value wins, and GetCurrencyPrice takes whatever is left, once that value is removed, as the
 * symbol.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public static class FloatParseTool
{
	/// <summary>
	/// The dot group is mandatory, so every match contains a '.'; a bare '.' matches but fails
	/// TryParse and is dropped.
	/// </summary>
	public const string floatRegex = @"[0-9]*(?:\.[0-9]*)";
	public const string floatRegexP = @"([0-9])*";

	public static string ExtractFloat (string iStr)
	{
		return ExtractFloat (iStr, floatRegex);
	}

	public static string ExtractFloat (string iStr, string iRegex)
	{
		string outStr = null;
		for (Match match = Regex.Match(iStr, iRegex); match.Success; match = match.NextMatch()) {
			float value;
			if (float.TryParse (match.Value, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out value)) {
			
				// All parseable matches are concatenated in order; null means none parsed.
				outStr += match.Value.Trim ();
			}
		}
		return outStr;
	}

	public static void GetPriceAndCurrecySymbol (string iPrice, out string oValue, out string oSymbol)
	{
		GetPriceAndCurrecySymbol (iPrice, floatRegex, out oValue, out oSymbol);
	}

	public static void GetPriceAndCurrecySymbol (string iPrice, string iRegex, out string oValue, out string oSymbol)
	{
		oValue = iPrice;
		oSymbol = string.Empty;

		// Treats '.' as the thousands mark and ',' as the decimal mark: '€ 1.000,00' becomes '€
		// 1000.00', giving value '1000.00' and symbol '€'.
		string localPrice = iPrice.Replace (".", string.Empty).Replace (",", ".");
		
		oValue = ExtractFloat (localPrice, iRegex);
		if (oValue != null) {
			oSymbol = GetCurrencyPrice (localPrice, oValue);
			return;
		}


		localPrice = iPrice.Replace (",", string.Empty);
		// For '$4.99' the first pass deletes the dot, finds no match and gets null; this pass
		// yields '4.99' and '$'.
		oValue = ExtractFloat (localPrice);
		if (oValue != null) {
			oSymbol = GetCurrencyPrice (localPrice, oValue);
			return;
		}


		localPrice = iPrice.Replace (",", string.Empty);
		oValue = ExtractFloat (localPrice, floatRegexP);
		if (oValue != null) {
			oSymbol = GetCurrencyPrice (localPrice, oValue);
			return;
		}

		Debug.Log ("InAppProduct: CURRENCY ERROR, the price not rispect the format ES: 1.000,00");
	}

    private static string GetCurrencyPrice(string iPriceWithCurrency, string iPriceWithoutCurrency)
    { 
        string actualCurrentcy = iPriceWithCurrency.Replace(iPriceWithoutCurrency, string.Empty).Trim();

        if (actualCurrentcy == string.Empty)
        {
            actualCurrentcy = string.Empty;
        }

        return actualCurrentcy;
    }
}
