/*
 * A composite node holding named child components, each a leaf set or another collector, in the
 * same parallel name, hash and component lists as AudioClipsList. Its clip queries flatten the
 * whole subtree into one array and then choose from it, so random and sequential picks span every
 * leaf below. Clear walks down the tree, clearing each child before emptying its own lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AudioSet {
	//This component is a Composite group that can be set with components and generate random audioClips recursively. 
	public class AudioClipsSetCollector : AudioClipsSetComponent {
		[SerializeField]
		protected List<string> keyNames;
		[SerializeField]
		protected List<int> keyHashes;
		[SerializeField]
		protected List<AudioClipsSetComponent> components;
		[SerializeField]
		protected bool isLeafComponent;

		private int indexLastItem = -1;

		public AudioClipsSetCollector() {
			isLeafComponent = false;
			this.keyHashes = new List<int>();
			this.keyNames = new List<string>();
			this.components = new List<AudioClipsSetComponent>();
		}

        public static AudioClipsSetCollector Create()
        {
            return CreateInstance<AudioClipsSetCollector>();
        }

		public override bool isLeaf() {
			return isLeafComponent;
		}

		public AudioClipsSetComponent this[int key] {
			get {
				if( components.Count > 0 && keyHashes.Contains( key ) ) {
					return components[keyHashes.IndexOf( key )];
				} else {
					return null;
				}
			}
		}

		public AudioClipsSetComponent this[string keyStr] {
			get {
				if( components.Count > 0 && keyNames.Contains( keyStr ) ) {
					return components[keyNames.IndexOf( keyStr )];
				} else {
					return null;
				}
			}
		}
		public List<int> Keys {
			get {
				return this.keyHashes;
			}
		}

		public List<string> KeysStr {
			get {
				return this.keyNames;
			}
		}

		/// <summary>
		/// Collects depth-first in child order; a null child, as left by AddKey, makes this throw,
		/// and so do RandomClip and NextClip, which call it.
		/// </summary>
		public override AudioClip[] Clips() {
			List<AudioClip> clips = new List<AudioClip>();
			for( int i = 0; i < ChildCount(); i++ ) {
				clips.AddRange( components[i].Clips() );
			}
			return clips.ToArray();
		}

		public override AudioClipsSetComponent[] Children() {
			return components.ToArray();
		}

		public override int ChildCount() {
			return components.Count;
		}

		/// <summary>
		/// Chooses uniformly over all flattened clips, not over children: with one child of 1 clip
		/// and one of 3, the first child's clip comes up a quarter of the time.
		/// </summary>
		public override AudioClip RandomClip() {
			AudioClip[] clips = this.Clips();
			if( clips == null || clips.Length <= 0 ) return null;
			return clips[Random.Range( 0, clips.Length )];
		}

		/// <summary>
		/// The position persists across calls on the flattened array, so adding or removing clips
		/// anywhere below shifts which clip comes next.
		/// </summary>
		public override AudioClip NextClip() {
			AudioClip[] clips = this.Clips();
			if( clips == null || clips.Length <= 0 ) return null;
			return clips[++indexLastItem % clips.Length];
		}

		public void Add(string nKeyStr, AudioClipsSetComponent nAudioSet ) {
			if( keyNames.AddIfNew<string>( nKeyStr ) ) {
				this.keyHashes.Add( nKeyStr.GetHashCode() );
				components.Add( nAudioSet );
			}
		}

		/// <summary>
		/// An unknown key leads to RemoveAt(-1), which throws ArgumentOutOfRangeException.
		/// </summary>
		public void Remove(string nKeyStr) {
			int i = keyNames.IndexOf( nKeyStr );
			this.components.RemoveAt( i );
			this.keyHashes.RemoveAt( i );
			this.keyNames.RemoveAt( i );
		}

		public void Remove(int nKey) {
			int i = keyHashes.IndexOf( nKey );
			this.components.RemoveAt( i );
			this.keyHashes.RemoveAt( i );
			this.keyNames.RemoveAt( i );
		}

		public void ReplaceValue(int nKey, AudioClipsSetComponent nAudioComp) {
			components[keyHashes.IndexOf( nKey )] = nAudioComp;
		}

		public void ReplaceValue(string nKeyStr, AudioClipsSetComponent nAudioComp) {
			components[keyNames.IndexOf( nKeyStr )] = nAudioComp;
		}

        /// <summary>
        /// Children are cleared too, so a component shared with another collector is emptied there
        /// as well.
        /// </summary>
        public override void Clear()
        {
            keyNames.Clear();
            keyHashes.Clear();
            for( int i = 0; i < components.Count; i++ )
            {
                if( components[i] != null ) components[i].Clear();
            }
            components.Clear();
        }

		public void AddKey(string nKeyStr) {
			if( keyNames.AddIfNew<string>( nKeyStr ) ) {
				this.keyHashes.Add( nKeyStr.GetHashCode() );
				components.Add( null );
			}
		}

		/// <summary>
		/// With an unknown oldKey this adds newKey with a null child; otherwise it renames in place
		/// and keeps the child.
		/// </summary>
		public void ReplaceKey(string oldKey, string newKey) {
			int i = keyNames.IndexOf( oldKey );
			if( i == -1 ) {
				AddKey( newKey );
			} else {
				keyNames[i] = newKey;
				keyHashes[i] = keyNames[i].GetHashCode();
			}
		}
	}
}
