using UnityEngine;

namespace Schema
{
	/// <summary>
	/// Object handler.
	/// </summary>
	public class ObjectHandler : MonoBehaviour
	{
		[SerializeField]		
		public SchemaArea mySchemaOwner;

	}
}
