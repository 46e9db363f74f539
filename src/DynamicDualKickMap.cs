/*
 * Asset holding front and back sets of kick data, each with its own range and maximum time.
 */
using UnityEngine;

[System.Serializable]
public class DynamicDualKickMap : ScriptableObject
{
	[SerializeField]
	public float frontRange;
	[SerializeField]
	public float backRange;
	[SerializeField]
	public float frontMaxTime;
	[SerializeField]
	public float backMaxTime;
	[SerializeField]
	public DynamicKickData[] frontKickData;
	
	[SerializeField]
	public DynamicKickData[] backKickData;
}
