/*
 * Stores displacement records as two serialized parallel lists, where entry i of idList is the id
 * of entry i of displacementsList. Lookups by id and the group query pair the two lists by
 * position. MeshVerticesData only wraps a vertex list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Blendshape
{
	[System.Serializable]
	public class DisplacementsContainer : ScriptableObject
	{
		public const string ZERO_ID = "Zero_ID";
		[SerializeField][HideInInspector]List<int> idList = new List<int>();
		[SerializeField]List<DisplacementData> displacementsList = new List<DisplacementData>();
		
		[SerializeField]DisplacementData zero;
		public DisplacementData Zero { get {return zero;} }
		
		private bool initialized = false;
		
		public DisplacementData this[int id]
		{
			// IndexOf scans linearly; an unknown id gives -1, and the list indexer then throws
			// ArgumentOutOfRangeException.
			get{return displacementsList[idList.IndexOf(id)];}
		}
		
		public bool Contains(int iID)
		{
			return idList.Contains(iID);
		}
		
		public int Count
		{
			get{return idList.Count;}
		}
		
		public List<DisplacementData>.Enumerator GetEnumerator()
		{
			return displacementsList.GetEnumerator();
		}
		
		public DisplacementData GetElementAtIndex(int index)
		{
			return displacementsList[index];
		}
		
		public int GetElementIDAtIndex(int index)
		{
			return idList[index];
		}
		
		public List<int> GetDisplacementsIds(int groupId)
		{
			List<int> ids = new List<int>();
			for(int i = 0; i < displacementsList.Count; i++)
			{
				DisplacementData displacementData = displacementsList[i];
				// Keeps list order: groupIds [2,5,2] with ids [10,11,12] and groupId 2 give
				// [10,12].
				if(displacementData.groupId == groupId) ids.Add(idList[i]);
			}
			
			return ids;
		}
	}
	
	public class MeshVerticesData
	{
		public List<Vector3> vertices;
		
		public MeshVerticesData()
		{
			vertices = new List<Vector3>();
		}
		
		public MeshVerticesData(List<Vector3> vertices)
		{
			// Keeps the caller's list rather than a copy; the array overload copies into a new
			// list.
			this.vertices = vertices;
		}
		
		public MeshVerticesData(Vector3[] vertices)
		{
			this.vertices = new List<Vector3>(vertices);
		}
	}
}
