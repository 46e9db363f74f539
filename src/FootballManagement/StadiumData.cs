/*
 * Stadium record built from an info struct. Its properties read and write the private copy, and
 * its hash is computed once from the id string. Setting ID afterwards does not refresh HashCode;
 * only the HashCode setter changes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
    [Serializable]
    public class StadiumData : IItemHash
    {
        [Serializable]
        public struct StadiumDataInfo
        {
            public string id;
            public string name;
            /// <summary>
            /// A list is a reference type, so AmbientModes hands out this same list, and changes
            /// made by callers show up in the record.
            /// </summary>
            public List<string> ambientModes;
            public int numLevels;
            public StadiumFieldType fieldType;
            public int basePrestige;
            public string subSchema;
            // No refs
        }

        private StadiumDataInfo info;
        int _HashCode;

        public StadiumData(StadiumDataInfo init)
        {
            info = init;
            // A null id throws here. Later ID changes do not recompute this value.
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

        public string Name { get { return info.name; } set { info.name = value; } }
        public int NumLevels { get { return info.numLevels; } set { info.numLevels = value; } }
        public List<string> AmbientModes { get { return info.ambientModes; } set { info.ambientModes = value; } }
        public StadiumFieldType fieldType
        {
            get { return info.fieldType; }
            set { info.fieldType = value; }
        }

        public int BasePrestige
        {
            get { return info.basePrestige; }
            set { info.basePrestige = value; }
        }

        public string SubSchema
        {
            get { return info.subSchema; }
            set { info.subSchema = value; }
        }
    }
}
