/*
 * String and distance helpers for Vector3. TryParse and Parse read text such as "(1, 2, 3)" by
 * stripping the parentheses and splitting on commas; only the string is read, not the Vector3 they
 * extend. MinDistancePoint returns whichever of two points is closer to the given one.
 */
using System;
using UnityEngine;

public static class Vector3Exstension
{
    public static bool TryParse(this Vector3 vec, string value, out Vector3 result)
    {
        result = Vector3.zero;

        string[] split = value.Replace("(", string.Empty).Replace(")", string.Empty).Split(',');

        // Only exactly three parts pass, so both "(1,2)" and "(1,2,3,4)" fail.
        if (split.Length >= 4 || split.Length <= 2)
        {
            return false;
        }

        float[] res = new float[split.Length];

        for (int i = 0; i < split.Length; i++)
        {
            // A part that is not a number makes the whole parse fail, with result left at zero.
            if (!float.TryParse(split[i].Trim(), out res[i]))
            {
                return false;
            }
        }

        result.x = res[0];
        result.y = res[1];
        result.z = res[2];

        return true;
    }

    public static Vector3 Parse(this Vector3 vec, string value)
    {
        Vector3 result = Vector3.zero;

        string[] split = value.Replace("(", string.Empty).Replace(")", string.Empty).Split(',');

        float[] res = new float[split.Length];

        for (int i = 0; i < split.Length; i++)
        {
            res[i] = float.Parse(split[i].Trim());
        }

        result.x = res[0];
        result.y = res[1];
        result.z = res[2];

        return result;
    }

    public static Vector3 MinDistancePoint(this Vector3 vec, Vector3 vec1, Vector3 vec2)
    {
        // Squared lengths order the same way as distances; on a tie, vec2 is returned.
        return (vec1 - vec).sqrMagnitude < (vec2 - vec).sqrMagnitude ? vec1 : vec2;
    }
}
