/// <summary>
/// Class with the action parameters and SchemaBind.SchemaLoadInfo.
/// </summary>
public class ActionShootParam : BaseActionParam
{
	/// <summary>
	/// Schema loaded info.
	/// </summary>
	public SchemaBind.SchemaLoadInfo schemaLoadInfo;
	
	/// <summary>
	/// Schema binding info.
	/// </summary>
	public SchemaBind.SchemaBindInfo schemaBindInfo;
}
