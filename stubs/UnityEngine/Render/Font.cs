// Stand-in for the Unity engine: Font. No glyphs are drawn; a font keeps its material.
namespace UnityEngine
{
	public sealed class Font : Object
	{
		public Material material;
	}
}
