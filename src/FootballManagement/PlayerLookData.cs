/*
 * Player appearance: eye and hair colors as Unity Color values, the other features as strings,
 * plus an integer height.
 */
using UnityEngine;

namespace FootballManagement
{
    public struct PlayerLookData
    {
        public Color eyesColor;
        public Color hairColor;

        public string skinColor;
        public string eyesType;
        public string jawType;
        public string noseType;
        public string hairStyle;
        public int height;
        public string muscles;
    }
}
