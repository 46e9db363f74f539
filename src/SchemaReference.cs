/*
 * Serializable asset type that lists areas and the objects spawned in them, together with a
 * bounding box and a parent tag setting. Create makes an instance through
 * ScriptableObject.CreateInstance. Save always returns false without touching err, and Load always
 * returns null.
 */
using UnityEngine;
using System.Collections.Generic;
using Schema;

public class SchemaReference : ScriptableObject
{

	public static SchemaReference Create()
	{
		return ScriptableObject.CreateInstance<SchemaReference>();
	}

    public bool Save(string oldPath, string newPath, ref string err)
    {
        return false;
    }
    
	public static SchemaReference Load(string path)
	{	
		return null;
	}


	#region SpawnedObjectRef

	/// <summary>
	/// Marked Serializable so Unity stores these inside the lists of the asset.
	/// </summary>
	[System.Serializable]
	public class SpawnedObjectRef
	{
		public string  id;
		public Vector3 position;
		public Vector3 rotation;
		public Vector3 forward;
		public Vector3 localScale;
		public Vector3 localPosition;
		public Quaternion localRotation;
	}

	#endregion

	[System.Serializable]
	public class AreaReference
	{
		public string scriptName;
		public string areaName;
		public string tagBagId;
		public float  size;
		public int    areaTagId;
		public int    lookAtTagId;
		public Color  color;
		public Vector3 position;
		public Vector3 rotation;
		public Vector3 forward;
		public int minSpawnNumber;
		public int maxSpawnNumber;
		
		public int percentage;	
		
		#region Editor Approval

		public bool entitiesUseScale;
		public Vector3 updatePosition;
		public Vector3 updateRotation;
		public Vector3 updateForward;
		public bool lockPosAxeX;
		public bool lockPosAxeY;
		public bool lockPosAxeZ;
		public bool showForward;

		#endregion
		
		public List<SchemaBehaviour> behaviourListIns;
		public List<SpawnedObjectRef> spawnList;
		
	}

	public Bounds aabb;
	public bool  useParent;
	public string tagParentId;
	public List<AreaReference> metaAreaList;
	public List<AreaReference> dataAreaList;

}
