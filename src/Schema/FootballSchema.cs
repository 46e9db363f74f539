/*
 * A ScriptableObject schema whose id is the hash code of its fixed script name; FootballArea
 * registers its factory under that same id. The constructor sets the football defaults: the Y
 * position axis is locked, the spawn range is 0 to 22, the forward is shown, and entities do not
 * use scale. SetData first runs the shared SetDataInternal and then takes those same five settings
 * from the source schema.
 */
using UnityEngine;

namespace Schema
{
    [System.Serializable]
    public class FootballSchema : SchemaArea
    {
        private static string gScriptName = "FootballSchema";
        private static int gScriptId = gScriptName.GetHashCode();

        public const int footbalMinSpawn = 0;

        public const int footbalMaxSpawn = 22;

        public FootballSchema()
        {
            scriptName = gScriptName;

            lockPosAxeY = true;
            minSpawnNumber = footbalMinSpawn;
            maxSpawnNumber = footbalMaxSpawn;
            entitiesUsingScale = false;
            showForward = true;
        }

        /// <summary>
        /// SetDataInternal runs first, so these five assignments always win over anything it set
        /// for the same settings.
        /// </summary>
        public override void SetData(SchemaArea schema)
        {
            SetDataInternal(schema);
            this.lockPosAxeY = schema.LockPosAxeY;
            this.minSpawnNumber = schema.MinSpawnNumber;
            this.maxSpawnNumber = schema.MaxSpawnNumber;
            this.entitiesUsingScale = schema.EntitiesUsingScale;
            this.showForward = schema.ShowForward;
        }

        public static string AtomicScriptName
        {
            get
            {
                return gScriptName;
            }
        }

        public static int AtomicScriptID
        {
            get
            {
                return gScriptId;
            }
        }

        /// <summary>
        /// Unity requires ScriptableObject instances to be made with CreateInstance rather than
        /// with new.
        /// </summary>
        public static FootballSchema Create()
        {
            return ScriptableObject.CreateInstance<FootballSchema>();
        }
    }
}
