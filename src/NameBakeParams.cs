/*
 * Bake request for name and number text, with the colours it applies to the text meshes and to the
 * clear colour.
 */
using UnityEngine;

public class NameBakeParams : BakeParams 
{
	public string name;
	public string number;
	public Color fontColor = Color.white;
	public Color outlineColor = Color.black;
	public Color backgroundColor = new Color(0, 0, 0, 0);
	
	public NameBakeParams(string setting)
		: base(setting)
	{
	}
}
