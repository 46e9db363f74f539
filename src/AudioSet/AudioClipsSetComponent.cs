/*
 * Abstract ScriptableObject base that lets a collector hold leaf sets and other collectors alike
 * and query their clips the same way.
 */
using UnityEngine;

namespace AudioSet {
	public abstract class AudioClipsSetComponent : ScriptableObject {
		public abstract bool isLeaf();

		public abstract int ChildCount();

		public abstract AudioClipsSetComponent[] Children();

		public abstract AudioClip[] Clips();

		public abstract AudioClip RandomClip();

		public abstract AudioClip NextClip();

		public abstract void Clear();
	}

}
