/*
 * Base request data that names, by id, the baking setting a bake uses.
 */
using UnityEngine;

public class BakeParams
{
	public readonly string settingId;
	
	public BakeParams(string setting)
	{
		settingId = setting;
	}
}
