/*
 * Tag string for schema pivot objects, matched by its exact name.
 */
namespace StaticConf {
    public static class SchemaTagHelper {
        public const string SchemaPivot = "SchemaPivot";
    }
}
