// Stand-in for the Unity engine: AsyncOperation, done when the host finishes the work (a scene load, ...).
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction, IStandInAwaitable
	{
		bool m_Done;

		public bool isDone
		{
			get { return m_Done; }
		}

		public float progress
		{
			get { return m_Done ? 1f : 0f; }
		}

		bool IStandInAwaitable.IsDone
		{
			get { return m_Done; }
		}

		internal void Complete()
		{
			m_Done = true;
		}
	}
}
