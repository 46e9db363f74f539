using System;
using UnityEngine;

public static class ColorExtension
{
    /// <summary>
    /// Six hex digits RRGGBB (alpha left out), the form that an NGUI label's [RRGGBB] colour tag takes.
    /// </summary>
    public static string HexConverter(Color color)
    {
        return ToByte(color.r).ToString("X2") + ToByte(color.g).ToString("X2") + ToByte(color.b).ToString("X2");
    }

    /// <summary>
    /// Reads three or four comma-separated floats, as Color's text "RGBA(r, g, b, a)" gives them; alpha
    /// defaults to 1. Throws on malformed input.
    /// </summary>
    public static Color Parse(this Color color, string value)
    {
        string[] split = value.Replace("RGBA", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Split(',');
        if (split.Length < 3 || split.Length > 4)
        {
            throw new FormatException("Color: " + value);
        }

        Color result = new Color(float.Parse(split[0].Trim()), float.Parse(split[1].Trim()), float.Parse(split[2].Trim()), 1f);
        if (split.Length == 4)
        {
            result.a = float.Parse(split[3].Trim());
        }
        return result;
    }

    static int ToByte(float value)
    {
        return (int)Math.Round(Mathf.Clamp01(value) * 255f);
    }
}
