// Stand-in for the Unity engine: the host runtime's string hash. Unity's scripting runtime gives a string the same
// GetHashCode() in every run, .NET another one in each process; stubs/HashRewriter turns the built assemblies'
// GetHashCode() calls into calls of Of, so ids that the game saves by hash hold from one start to the next.
namespace UnityEngine.StandIn
{
	public static class Hash
	{
		/// <summary>For a string, FNV-1a over its chars; for anything else its own GetHashCode() (a null throws).</summary>
		public static int Of(object obj)
		{
			string text = obj as string;
			if (text == null)
			{
				return obj.GetHashCode();
			}
			uint hash = 2166136261;
			for (int i = 0; i < text.Length; i++)
			{
				hash = (hash ^ text[i]) * 16777619;
			}
			return (int)hash;
		}
	}
}
