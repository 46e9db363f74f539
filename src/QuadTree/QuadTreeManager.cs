#region Usings

using UnityEngine;

#endregion

namespace QuadTree
{
	/// <summary>
	/// Scene object a schema names as the owner of its quad tree settings; the quad trees
	/// themselves are built by SetupSchemaCommand.
	/// </summary>
	public class QuadTreeManager : MonoBehaviour
	{
	}
}
