/*
 * Keeps vertex data keyed by integer id under a size limit, evicting the entry least recently
 * added or read, with Time.time as the recency stamp.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Blendshape
{
	public class BlendshapesCache
	{
		private class CachedBlendshape
		{
			public float timestamp;
			public MeshVerticesData meshData;

			public CachedBlendshape (MeshVerticesData meshData, float timestamp)
			{
				this.meshData = meshData;
				this.timestamp = timestamp;
			}
		}

		private int maxCachedBlendshapes;
		private Dictionary<int, CachedBlendshape> blendShapes = new Dictionary<int, CachedBlendshape> ();

		public BlendshapesCache (int maxCachedBlendshapes)
		{
			this.maxCachedBlendshapes = maxCachedBlendshapes;
		}

		public MeshVerticesData this [int id] {
			get {
				if (blendShapes.ContainsKey (id)) {
					// Reading refreshes the timestamp, so lookups keep an entry from eviction.
					blendShapes [id].timestamp = Time.time;
					return blendShapes [id].meshData;
				} else {
					return null;
				}
			}
		}

		private int? GetOldestBlendshapeId ()
		{
			float timestamp = Time.time;
			// Starts at the current time so any entry qualifies; an empty cache gives null, and
			// among equal stamps the last one enumerated wins.
			int? lastKey = null;
			foreach (KeyValuePair<int, CachedBlendshape> pair in blendShapes) {
				// <= because the Time.time might be the same in consecutive calls
				if (pair.Value.timestamp <= timestamp) {
					timestamp = pair.Value.timestamp;
					lastKey = pair.Key;
				}
			}
			return lastKey;
		}

		public void AddOrReplaceDisplacement (int iID, MeshVerticesData meshVerticesData)
		{
			// Eviction happens only when the cache is full and the id is new; replacing an
			// existing id keeps the count, and a limit of 0 never evicts.
			if (maxCachedBlendshapes > 0 && blendShapes.Count == maxCachedBlendshapes && !blendShapes.ContainsKey (iID)) {
				int? key = GetOldestBlendshapeId ();
				blendShapes.Remove (key.Value);
			}
			blendShapes [iID] = new CachedBlendshape (meshVerticesData, Time.time);
		}

		/// <summary>
		/// A size of 0 disables the limit
		/// </summary>
		/// <param name="newSize">the size of the cache</param>
		public void SetCacheSize (int newSize)
		{
			this.maxCachedBlendshapes = newSize;
			if (maxCachedBlendshapes > 0) {
				// Shrinking evicts the oldest-stamped entries until the count fits.
				while (blendShapes.Count > maxCachedBlendshapes) {
					int? key = GetOldestBlendshapeId ();
					blendShapes.Remove (key.Value);
				}
			}
		}

		public bool Contains (int iID)
		{
			return blendShapes.ContainsKey (iID);
		}

		public void Remove (int iID)
		{
			blendShapes.Remove (iID);
		}

		public int Count {
			get { return blendShapes.Count; }
		}

		public void Clear ()
		{
			blendShapes.Clear ();
		}

		/// <summary>
		/// Generates and id using the ids of the blendshapes required to generate
		/// the combined blendshape.
		/// </summary>
		/// <returns>The id.</returns>
		/// <param name="ids">Ids.</param>
		public static int GenerateCombinedId (List<int> ids)
		{
			string combinedKey = "BS";
			for (int i = 0; i < ids.Count; i++) {
				if (i > 0) {
					combinedKey += "+";
				}
				combinedKey += ids [i];
			}
			// Ids 3 and 7 give the key BS3+7, so order matters, and the string's hash becomes the
			// id, so different lists can share an id.
			return combinedKey.GetHashCode ();
		}
	}
}
