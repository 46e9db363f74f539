/*
 * Axis plane that quad tree bounds lie in; XY is the default.
 */
namespace QuadTree
{
	public enum QuadTreeBoundAlignment {
		XY,
		XZ,
		YZ
	}
}
