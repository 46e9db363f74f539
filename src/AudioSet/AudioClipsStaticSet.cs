/*
 * A leaf clip set of fixed size, set by Init, whose slots are filled, overwritten or nulled by
 * index.
 */
using UnityEngine;

namespace AudioSet {
	//This component is a simple collection of AudioClips not a Composite Set.
	public class AudioClipsStaticSet : AudioClipsSetComponent {
		[SerializeField]
		protected AudioClip[] clips;
		[SerializeField]
		protected bool isLeafComponent;
		private int indexLastItem = -1;

		public AudioClipsStaticSet() {
		}

        public static AudioClipsStaticSet Create()
        {
            return CreateInstance<AudioClipsStaticSet>();
        }

		public void Init(int size) {
			isLeafComponent = true;
			clips = new AudioClip[size];
		}

		public override bool isLeaf() {
			return this.isLeafComponent;
		}

		public int Count {
			get {
				return clips.Length;
			}
		}

		public AudioClip this[int index] {
			get {
				return clips[index];
			}
		}

		public override AudioClipsSetComponent[] Children() {
			return null;
		}

		/// <summary>
		/// Returns the internal array itself, so changes by callers write into this set.
		/// </summary>
		public override AudioClip[] Clips() {
			return this.clips;
		}

		public override int ChildCount() {
			return 0;
		}

		public void Insert(AudioClip audioClip, int index) {
			clips[index] = audioClip;
		}

		/// <summary>
		/// The slot is set to null, not removed, so RandomClip and NextClip can return null for it.
		/// </summary>
		public void Remove(int index) {
			clips[index] = null;
		}

		public override AudioClip RandomClip() {
			if( clips.Length <= 0 ) return null;
			return clips[Random.Range( 0, clips.Length )];
		}

		public override AudioClip NextClip() {
			if( clips.Length <= 0 ) return null;
			return clips[++indexLastItem % clips.Length];
		}

		/// <summary>
		/// Afterwards clips is null, so Count, RandomClip and NextClip throw and Clips returns null
		/// until Init runs again.
		/// </summary>
		public override void Clear() {
			for( int i = 0; i < clips.Length; i++ ) {
				clips[i] = null;
			}
			clips = null;
		}
	}
}
