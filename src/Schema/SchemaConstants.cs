/*
 * String tables for the schema code: display labels for the spawn difficulty options, and the key
 * names for each area setting, transform value and spawn record when schema data is stored by
 * name. Several keys differ from the matching member names, so look them up here rather than
 * deriving them.
 */
namespace Schema
{
    public static class SchemaConstants
    {
        #region Spawn Tags
        
        /// <summary>
        /// Order matters for any code that refers to an option by its position in this array.
        /// </summary>
        public static string[] OptionsTags = new string[]
        {
            "Default", 
            "Medium",
            "Hard", 
            "Default HP",
            "Mediumo HP",
            "Hard HP"
        };

        #endregion

        #region JSON Strings

        public static string Id = "id";
        public static string Name = "name";

        public static string AABBCenter = "aabb.center";
        public static string AABBExtend = "aabb.extend";

        public static string UseParent = "use_parent_transform";
        public static string ParentTranformId = "parent_transform_id";

        public static string Template = "template";
        public static string Metadata = "metadata";
        public static string Instances = "instances";
        public static string Schema = "schema";

        public static string EditorTransformPath = "editor_transform_path";
        public static string AreaTagId = "area_tag_id";
        public static string AreaLookAtTagId = "look_at_tag_id";
        public static string ScriptName = "script_name";
        public static string AreaName = "area_name";
        public static string TagBagID = "tag_bag_id";
        public static string BehaviourList = "behaviour_list";
        public static string AreaSize = "size";
        public static string AreaColor = "color";
        public static string SpawnList = "spawn_list";
        public static string Position = "position";
        public static string Rotation = "rotation";
        public static string Forward = "forward";
        public static string Scale = "scale";
        public static string LocalPosition = "local_position";
        public static string LocalRotation = "local_rotation";
        public static string SpawnPercentage = "spawn_percentage";
        public static string MinSpawnNumber = "min_spawn_number";
        public static string MaxSpawnNumber = "max_spawn_number";
        public static string EntitiesUsingScale = "entities_using_scale";
        /// <summary>
        /// The edit pose keys read "position_updated", "rotation_updated" and "forward_updated",
        /// and the axis lock keys use "lock_axe_" followed by the axis letter.
        /// </summary>
        public static string UpdatePosition = "position_updated";
        public static string UpdateRotation = "rotation_updated";
        public static string UpdateForward = "forward_updated";
        public static string LockPosAxeX = "lock_axe_x";
        public static string LockPosAxeY = "lock_axe_y";
        public static string LockPosAxeZ = "lock_axe_z";
        public static string ShowForward = "show_forward";

        #endregion
    }
}
