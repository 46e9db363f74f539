/*
 * Declares the single abstract DeepClone method that server-side types implement.
 */
namespace Multiplayer
{
	public abstract class DeepCloneable<T>
	{
		public abstract T DeepClone ();
	}
}
