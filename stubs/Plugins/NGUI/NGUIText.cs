// Stand-in for NGUI: NGUIText, the colour codes of label text ("rrggbb" hex, [rrggbb] ... [-] markup).
using System.Globalization;
using System.Text;
using UnityEngine;

public static class NGUIText
{
	// "RRGGBB" (opaque colours) or "RRGGBBAA".
	public static string EncodeColor(Color c)
	{
		Color32 c32 = c;
		string s = c32.r.ToString("X2") + c32.g.ToString("X2") + c32.b.ToString("X2");
		return c32.a == 255 ? s : s + c32.a.ToString("X2");
	}

	// Reads "RRGGBB" or "RRGGBBAA" at offset; anything else is white.
	public static Color ParseColor(string text, int offset = 0)
	{
		if (IsHex(text, offset, 8))
			return new Color32(Hex(text, offset), Hex(text, offset + 2), Hex(text, offset + 4), Hex(text, offset + 6));
		if (IsHex(text, offset, 6))
			return new Color32(Hex(text, offset), Hex(text, offset + 2), Hex(text, offset + 4), 255);
		return Color.white;
	}

	// The text without its markup: [rrggbb], [rrggbbaa], [-] and the [b] [i] [u] [s] [sub] [sup] tags and their ends.
	public static string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text) || text.IndexOf('[') < 0)
			return text;
		StringBuilder sb = new StringBuilder(text.Length);
		int i = 0;
		while (i < text.Length)
		{
			int len = SymbolLength(text, i);
			if (len > 0)
			{
				i += len;
				continue;
			}
			sb.Append(text[i]);
			++i;
		}
		return sb.ToString();
	}

	static readonly string[] s_Tags = { "[-]", "[b]", "[/b]", "[i]", "[/i]", "[u]", "[/u]", "[s]", "[/s]", "[sub]", "[/sub]", "[sup]", "[/sup]" };

	static int SymbolLength(string text, int i)
	{
		if (text[i] != '[')
			return 0;
		foreach (string tag in s_Tags)
			if (string.CompareOrdinal(text, i, tag, 0, tag.Length) == 0)
				return tag.Length;
		if (i + 9 < text.Length && text[i + 9] == ']' && IsHex(text, i + 1, 8))
			return 10;
		if (i + 7 < text.Length && text[i + 7] == ']' && IsHex(text, i + 1, 6))
			return 8;
		return 0;
	}

	static bool IsHex(string text, int offset, int count)
	{
		if (text == null || offset < 0 || offset + count > text.Length)
			return false;
		for (int i = offset; i < offset + count; ++i)
			if (!System.Uri.IsHexDigit(text[i]))
				return false;
		return true;
	}

	static byte Hex(string text, int offset)
	{
		return byte.Parse(text.Substring(offset, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
	}
}
