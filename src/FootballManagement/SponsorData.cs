/*
 * Read-only sponsor record built from an info struct, holding its name, money, style and prestige
 * requirements, and level. Its hash is computed once from the id string at construction.
 */
using UnityEngine;
using System;

namespace FootballManagement
{
    [Serializable]
    public class SponsorData : IItemHash
    {
        [Serializable]
        public struct SponsorDataInfo
        {
            public string id;
            public string name;
            public int money;
            public int styleRequirement;
            public int prestigeRequirement;
            public int level;
            // No refs
        }

        private SponsorDataInfo info;
        int _HashCode;

        public SponsorData(SponsorDataInfo init)
        {
            info = init;
            // Computed only here, so a later ID change leaves HashCode unchanged unless it is set
            // explicitly. A null id throws at this call.
            _HashCode = info.id.GetHashCode();
        }

        public override string ID
        {
            get { return info.id; }
            set
            {
                info.id = value;
            }
        }

        public override int HashCode
        {
            get { return _HashCode; }
            set
            {
                _HashCode = value;
            }
        }


        public string Name { get { return info.name; } }
        public int Money { get { return info.money; } }
        public int StyleRequirement { get { return info.styleRequirement; } }
        public int PrestigeRequirement { get { return info.prestigeRequirement; } }
        public int Level { get { return info.level; } }

    }
}
