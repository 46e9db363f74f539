/*
 * An Area subtype that registers a factory for itself under the football schema's script id. It
 * fills its inherited fields in one of two ways: from a parsed JSON dictionary, or from a
 * SchemaReference.AreaReference. Both SetArea overloads work out forward from rotation when no
 * forward is supplied, and store each axis lock as the int 1 or 0. Both also switch
 * entitiesUseScale on while a challenge or enhanced training is scheduled. Clone builds a new
 * instance through the copy constructor chain into Area.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Schema
{
    public class FootballArea : Area
    {
        /// <summary>
        /// Set once by the static constructor from FootballSchema.AtomicScriptID, so this area type
        /// and its schema share the same key.
        /// </summary>
        private static int schemaId;

        public FootballArea()
        {
        }

        public FootballArea(FootballArea copy) : base(copy)
        {
        }

        /// <summary>
        /// The runtime runs this before the first instance is created or a static member is
        /// touched, so Create is only in Register after that point.
        /// </summary>
        static FootballArea()
        {
            schemaId = FootballSchema.AtomicScriptID;

            Register.Add(schemaId, Create);
        }

        public static int SchemaID
        {
            get
            {
                return schemaId;
            }
        }

        private static Area Create()
        {
            return new FootballArea();
        }

        /// <summary>
        /// Sets no fields of its own; the content of the clone is whatever Area's copy constructor
        /// carries over.
        /// </summary>
        public override object Clone()
        {
            FootballArea cArea = new FootballArea(this);

            return cArea;
        }

        /// <summary>
        /// The keys read without a ContainsKey check are required: a missing one throws
        /// KeyNotFoundException, and text that is not a number makes float.Parse or int.Parse throw
        /// FormatException.
        /// </summary>
        public override void SetArea(Dictionary<string, object> json)
        {
            name = json[SchemaConstants.AreaName].ToString();
            tagBagId = json[SchemaConstants.TagBagID].ToString();
            size = float.Parse(json[SchemaConstants.AreaSize].ToString());
            color = ColorExtension.Parse(color, json[SchemaConstants.AreaColor].ToString());
            percentage = int.Parse(json[SchemaConstants.SpawnPercentage].ToString());
            minSpawnCount = int.Parse(json[SchemaConstants.MinSpawnNumber].ToString());
            maxSpawnCount = int.Parse(json[SchemaConstants.MaxSpawnNumber].ToString());
            position = Vector3Exstension.Parse(position, json[SchemaConstants.UpdatePosition].ToString());
            rotation = Vector3Exstension.Parse(rotation, json[SchemaConstants.UpdateRotation].ToString());

            // Optional keys: when a key is absent, the field keeps whatever value it already had.
            if (json.ContainsKey(SchemaConstants.AreaTagId))
            {
                areaTagId = int.Parse(json[SchemaConstants.AreaTagId].ToString());
            }
            if (json.ContainsKey(SchemaConstants.AreaLookAtTagId))
            {
                lookAtTagId = int.Parse(json[SchemaConstants.AreaLookAtTagId].ToString());
            }
            // Without an explicit forward, the forward is the world forward axis turned by the
            // Euler rotation; for example, rotation (0, 90, 0) yields forward (1, 0, 0).
            if (json.ContainsKey(SchemaConstants.UpdateForward))
            {
                forward = Vector3Exstension.Parse(forward, json[SchemaConstants.UpdateForward].ToString());
            }
            else
            {
                forward = Quaternion.Euler(rotation) * Vector3.forward;
            }
            
            // bool.Parse ignores case ("True" or "false") and throws on any other text; the stored
            // flag is 1 for true and 0 for false.
            lockOnX = bool.Parse(json[SchemaConstants.LockPosAxeX].ToString()) ? 1 : 0;
            lockOnY = bool.Parse(json[SchemaConstants.LockPosAxeY].ToString()) ? 1 : 0;
            lockOnZ = bool.Parse(json[SchemaConstants.LockPosAxeZ].ToString()) ? 1 : 0;

            // The flag is only ever raised here, never cleared, so an area loaded while nothing is
            // scheduled keeps its earlier value.
            if (ScheduledEnhancedTraining.Instance.IsScheduled || ScheduledChallengeTraining.Instance.IsScheduled)
            {
                entitiesUseScale = true;
            }

            // SpawnList must hold a List<object> whose items are Dictionary<string, object>, or
            // the casts throw InvalidCastException; when the key is absent, the previous
            // entityList stays in place.
            if (json.ContainsKey(SchemaConstants.SpawnList))
            {
                entityList = new System.Collections.Generic.List<Entity>();
                List<object> entityListLocal = (List<object>)json[SchemaConstants.SpawnList];

                for (int j = 0; j < entityListLocal.Count; j++)
                {
                    entityList.Add(new Entity((Dictionary<string, object>)entityListLocal[j]));
                }
            }
        }

        /// <summary>
        /// A zero forward vector on the reference is treated as "not set", and the forward is then
        /// worked out from rotation as in the JSON overload.
        /// </summary>
        public override void SetArea(SchemaReference.AreaReference areaRef)
        {
            this.name = areaRef.areaName;
            this.tagBagId = areaRef.tagBagId;
            this.size = areaRef.size;
            this.color = areaRef.color;
            this.percentage = areaRef.percentage;
            this.minSpawnCount = areaRef.minSpawnNumber;
            this.maxSpawnCount = areaRef.maxSpawnNumber;
            this.position = areaRef.position;
            this.rotation = areaRef.rotation;
            this.areaTagId = areaRef.areaTagId;
            this.lookAtTagId = areaRef.lookAtTagId;
            if (areaRef.forward != Vector3.zero)
            {
                this.forward = areaRef.forward;
            }
            else
            {
                this.forward = Quaternion.Euler(rotation) * Vector3.forward;
            }
            this.lockOnX = areaRef.lockPosAxeX ? 1 : 0;
            this.lockOnY = areaRef.lockPosAxeY ? 1 : 0;
            this.lockOnZ = areaRef.lockPosAxeZ ? 1 : 0;

            if (ScheduledEnhancedTraining.Instance.IsScheduled || ScheduledChallengeTraining.Instance.IsScheduled)
            {
                entitiesUseScale = true;
            }

            // Builds one Entity per spawnList entry, in order; spawnList must not be null.
            this.entityList = new System.Collections.Generic.List<Entity>(areaRef.spawnList.Count);
            for (int j = 0; j < areaRef.spawnList.Count; j++)
            {
                this.entityList.Add(new Entity(areaRef.spawnList[j]));
            }

            // Each slot of the old list is emptied before the list itself is dropped, and a new
            // list is then filled with the reference's behaviour entries in the same order.
            if (behaviourListIns != null)
            {
                for(int i=0; i< behaviourListIns.Count; i++)
                {
                    behaviourListIns[i] = null;
                }
                behaviourListIns = null;
            }
            behaviourListIns = new System.Collections.Generic.List<SchemaBehaviour>(areaRef.behaviourListIns.Count);
            for (int i = 0; i < areaRef.behaviourListIns.Count; i++)
            {
                behaviourListIns.Add(areaRef.behaviourListIns[i]);
            }
        }
    }
}
