using UnityEngine;
using Utils;

/// <summary>
/// Setup environment parameter.
/// </summary>
public class SetupEnvironmentParam : BaseCommandParam
{
    /// <summary>
    /// This carries the same schema fields as ShootParam, for loading the environment.
    /// </summary>
    public int schemaType;
    public int schemaLogicType;
    public SchemaBind.SchemaLoadInfo schemaLoadInfo; 

		/// <summary>
		/// Creates the new instance.
		/// </summary>
        public static SetupEnvironmentParam Create()
        {
            return ScriptableObject.CreateInstance<SetupEnvironmentParam>();
        }
}
