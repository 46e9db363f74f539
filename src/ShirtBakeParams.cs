/*
 * Bake request for a recoloured shirt or shoes, holding the mask, three colours and an optional
 * atlas.
 */
using UnityEngine;

public class ShirtBakeParams : BakeParams 
{
	public Texture2D mask;
	public Texture2D atlas;
	public Color color0 ;
	public Color color1;
	public Color color2;
	
	public ShirtBakeParams(string setting)
		: base(setting)
	{
	}
}
