/*
 * Stores named AudioClips in a ScriptableObject as three parallel lists, where index i of
 * keyNames, keyHashes and components describes one entry. Clips are found by name or by the name's
 * string hash, and every add, remove and rename edits all three lists at the same index to keep
 * them aligned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AudioSet {
	//This component is a simple collection of AudioClips not a Composite Set.

	public class AudioClipsList : ScriptableObject {
		[SerializeField]
		protected List<string> keyNames;
		[SerializeField]
		protected List<int> keyHashes;
		[SerializeField]
		protected List<AudioClip> components;

		public AudioClipsList() {
			this.keyHashes = new List<int>();
			this.keyNames = new List<string>();
			this.components = new List<AudioClip>();
		}

        public static AudioClipsList Create()
        {
            return CreateInstance<AudioClipsList>();
        }

		/// <summary>
		/// Returns null when the hash is unknown; if two names share a hash, the first entry wins.
		/// </summary>
		public AudioClip this[int key] {
			get {
				if( components.Count > 0 && keyHashes.Contains( key ) ) {
					return components[keyHashes.IndexOf( key )];
				} else {
					return null;
				}
			}
		}

		public AudioClip this[string keyStr] {
			get {
				if( components.Count > 0 && keyNames.Contains( keyStr ) ) {
					return components[keyNames.IndexOf( keyStr )];
				} else {
					return null;
				}
			}
		}
		/// <summary>
		/// Returns the live list, so changing it directly breaks its alignment with components.
		/// </summary>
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

		public AudioClip[] Children() {
			return components.ToArray();
		}

		public int ChildCount() {
			return components.Count;
		}

		public void Add(string nKeyStr, AudioClip nAudioSet ) {
			if( keyNames.AddIfNew<string>( nKeyStr ) ) {
				this.keyHashes.Add( nKeyStr.GetHashCode() );
				components.Add( nAudioSet );
			}
		}

		/// <summary>
		/// An unknown key gives index -1, and RemoveAt then throws ArgumentOutOfRangeException;
		/// ReplaceValue fails the same way.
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

		public void ReplaceValue(int nKey, AudioClip nAudioComp) {
			components[keyHashes.IndexOf( nKey )] = nAudioComp;
		}

		public void ReplaceValue(string nKeyStr, AudioClip nAudioComp) {
			components[keyNames.IndexOf( nKeyStr )] = nAudioComp;
		}

        
		public void AddKey(string nKeyStr) {
			if( keyNames.AddIfNew<string>( nKeyStr ) ) {
				this.keyHashes.Add( nKeyStr.GetHashCode() );
				components.Add( null );
			}
		}

		/// <summary>
		/// An unknown oldKey adds newKey with a null clip instead; a known one is renamed in place,
		/// its hash recomputed and its clip kept.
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
