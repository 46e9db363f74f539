/*
 * Serializable pair of a vertex list and a group id that defaults to 0; constructors taking a list
 * keep that same list, not a copy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Blendshape
{
	[System.Serializable]
	public class DisplacementData
	{
		public int groupId;
		public List<Vector3> vertices;

		public DisplacementData ()
		{
			vertices = new List<Vector3> ();
			groupId = 0;
		}

		public DisplacementData (List<Vector3> vertices)
		{
			this.vertices = vertices;
			groupId = 0;
		}

		public DisplacementData (List<Vector3> vertices, int groupId)
		{
			this.vertices = vertices;
			this.groupId = groupId;
		}
	}
}
