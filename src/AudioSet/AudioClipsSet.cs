/*
 * A leaf clip set backed by a growable list, which picks clips at random or in rotation and has no
 * child components.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AudioSet {

	//This component is a simple collection of AudioClips not a Composite Set.
	public class AudioClipsSet : AudioClipsSetComponent {
		[SerializeField]
		protected List<AudioClip> clips;
		[SerializeField]
		protected bool isLeafComponent;
		private int indexLastItem = -1;

        public static AudioClipsSet Create()
        {
            return CreateInstance<AudioClipsSet>();
        }

		/// <summary>
		/// Create does not call this; it marks the set as a leaf and gives it an empty list.
		/// </summary>
		public void Init() {
			this.isLeafComponent = true;
			this.clips = new List<AudioClip>();
		}

		public int Count {
			get {
				return clips.Count;
			}
		}

		public AudioClip this[int key] {
			get {
				return clips[key];
			}
		}

		public override bool isLeaf() {
			return this.isLeafComponent;
		}

		public override AudioClipsSetComponent[] Children() {
			return null;
		}

		public override AudioClip[] Clips() {
			return this.clips.ToArray();
		}

		public override int ChildCount() {
			return 0;
		}

		public override AudioClip RandomClip() {
			if( clips.Count <= 0 ) return null;
			return clips[Random.Range( 0, clips.Count )];
		}

		/// <summary>
		/// indexLastItem starts at -1 and is incremented before use, so with 3 clips successive
		/// calls return indexes 0, 1, 2, 0.
		/// </summary>
		public override AudioClip NextClip() {
			if( clips.Count <= 0 ) return null;
			return clips[++indexLastItem % clips.Count];
		}
        
        public override void Clear() {
            clips.Clear();
        }
	}
}
