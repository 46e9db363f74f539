/*
 * Describes a team shirt: a pattern style numbered from 1, so an unset style matches no member, a
 * color list and string tags, with ShirtTags holding three tag strings as constants.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
    public enum ShirtStyle
    {
        Plain = 1,
        TinyVertStripes,
        SmallVertStripes,
        MediumVertStripes,
        LargeVertStripes,
        HugeVertStripes,
        CentralVertStripe,
        LateralVertStripe,
        DiagonalStripe2Colors,
        TinyLeftVertStripe,
        Cross,
        Checkers,
        SmallCheckers,
        DiagonalStripe,
        Half,
        HorizBar,
        HorizStripes,
        Sleeves,
    }

    public static class ShirtTags
    {
        public const string Neutral = "neutral";
        public const string Clear = "clear";
        public const string Dark = "dark";
    }

    public struct ShirtData
    {
        public ShirtStyle shirtStyle;
        /// <summary>
        /// List and array are reference types, so copying a ShirtData shares the same colors and
        /// tags between both copies.
        /// </summary>
        public List<Color> shirtColors;
        public string[] tags;
    }
}
