// Stand-in for the Unity engine: Transform positions, rotations and scales (filled in once the value types land).
using System;

namespace UnityEngine
{
	public partial class Transform
	{
		void KeepWorld(bool worldPositionStays, Action change)
		{
			change();
		}

		internal void CopyLocal(Transform from)
		{
		}

		internal void CopyPlacement(Transform from)
		{
		}
	}
}
