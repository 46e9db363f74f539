/*
 * Asset holding a list of kick entries, bounded by minimum and maximum range values.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DynamicKickMap : ScriptableObject
{
	[SerializeField]
	public float minRange;
	[SerializeField]
	public float maxRange;
	[SerializeField]
	public List<DynamicKickData> dynamicKickData =new List<DynamicKickData>();
	
}
