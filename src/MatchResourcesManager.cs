using UnityEngine;
using System.Collections.Generic;
using ObjectsPool;
using Schema;

/// <summary>
/// Keeps the match objects named in the TagBag: each tag id gets Amount copies of its prefab, made
/// once (LoadAll, LoadGroup) and lent out by GetObjectByID until ReleaseObject gives them back.
/// Objects handed in with Set (the stadium) are not copied: every get lends the same object.
/// </summary>
public class MatchResourcesManager {

	private class TagPool {
		public string group;
		public List<GameObject> all = new List<GameObject>();
		public Queue<GameObject> free = new Queue<GameObject>();
	}

	private static MatchResourcesManager instance = null;

	public static MatchResourcesManager Instance {
		get {
			if (instance == null) {
				instance = new MatchResourcesManager();
			}
			return instance;
		}
	}

	// The bag's tags: its scene object goes with the first scene, and the modes load their groups later.
	private List<TagDefinitions> tags = null;
	private Dictionary<string, TagPool> pools = new Dictionary<string, TagPool>();
	private Dictionary<string, GameObject> setObjects = new Dictionary<string, GameObject>();
	private Dictionary<GameObject, string> owners = new Dictionary<GameObject, string>();

	private MatchResourcesManager() {
	}

	public void SetTagBag(TagBag bag) {
		tags = bag == null ? null : bag.tags;
	}

	/// <summary>
	/// Makes the copies of every tag marked for prewarm; tags already loaded are kept as they are.
	/// </summary>
	public void LoadAll() {
		if (tags == null) return;
		for (int i = 0; i < tags.Count; i++) {
			if (tags[i].Prewarm) {
				Load(tags[i]);
			}
		}
	}

	public void LoadGroup(string group) {
		if (tags == null) return;
		for (int i = 0; i < tags.Count; i++) {
			if (tags[i].Group == group) {
				Load(tags[i]);
			}
		}
	}

	/// <summary>
	/// Destroys every copy of the group's tags, lent out or not.
	/// </summary>
	public void FlushGroup(string group) {
		List<string> ids = new List<string>();
		foreach (KeyValuePair<string, TagPool> pool in pools) {
			if (pool.Value.group == group) {
				ids.Add(pool.Key);
			}
		}
		for (int i = 0; i < ids.Count; i++) {
			List<GameObject> all = pools[ids[i]].all;
			for (int j = 0; j < all.Count; j++) {
				owners.Remove(all[j]);
				Object.Destroy(all[j]);
			}
			pools.Remove(ids[i]);
		}
	}

	private void Load(TagDefinitions tag) {
		if (pools.ContainsKey(tag.ID)) return;
		GameObject prefab = tag.Obj;
		if (prefab == null) {
			prefab = Resources.Load(tag.PrefabNameFromResourcesFolder()) as GameObject;
		}
		if (prefab == null) {
			Debug.LogWarning("MatchResourcesManager: no prefab for tag " + tag.ID);
			return;
		}
		TagPool pool = new TagPool();
		pool.group = tag.Group;
		for (int i = 0; i < tag.Amount; i++) {
			GameObject copy = (GameObject)Object.Instantiate(prefab);
			copy.name = prefab.name;
			copy.SetActive(false);
			Object.DontDestroyOnLoad(copy);
			ManagedObject managed = copy.GetComponent<ManagedObject>();
			if (managed != null) managed.OnPrewarm();
			pool.all.Add(copy);
			pool.free.Enqueue(copy);
			owners[copy] = tag.ID;
		}
		pools[tag.ID] = pool;
	}

	/// <summary>
	/// Stores an object built elsewhere under an id, replacing the one stored before.
	/// </summary>
	public void Set(string id, GameObject obj) {
		setObjects[id] = obj;
	}

	/// <summary>
	/// Lends an active copy of the tag (its only copy to every asker), or null when the tag is not loaded or all its copies are out.
	/// </summary>
	public GameObject GetObjectByID(string id) {
		GameObject obj;
		if (setObjects.TryGetValue(id, out obj)) {
			ManagedObject.SetActive(obj, true);
			return obj;
		}
		TagPool pool;
		if (!pools.TryGetValue(id, out pool)) {
			return null;
		}
		// A tag's only copy (the ball) is shared: the components that keep it and the commands that look it up
		// each get the same object.
		if (pool.free.Count == 0) {
			return pool.all.Count == 1 ? pool.all[0] : null;
		}
		obj = pool.free.Dequeue();
		obj.transform.parent = null;
		ManagedObject managed = obj.GetComponent<ManagedObject>();
		if (managed != null) managed.OnInstantiate();
		ManagedObject.SetActive(obj, true);
		return obj;
	}

	public GameObject GetObjectByID(string id, Vector3 position, Quaternion rotation) {
		GameObject obj = GetObjectByID(id);
		if (obj != null) {
			obj.transform.position = position;
			obj.transform.rotation = rotation;
		}
		return obj;
	}

	/// <summary>
	/// Gives the object back to its tag, as it stands (the callers go on using what they hand back: the ball's
	/// position, the active poles; the clean commands deactivate what a schema placed); a copy already given back is
	/// not queued twice.
	/// </summary>
	public void ReleaseObject(GameObject obj) {
		if (obj == null) return;
		string id;
		if (!owners.TryGetValue(obj, out id)) return;
		TagPool pool = pools[id];
		if (pool.free.Contains(obj)) return;
		ManagedObject managed = obj.GetComponent<ManagedObject>();
		if (managed != null) managed.OnDestroy();
		obj.transform.parent = null;
		pool.free.Enqueue(obj);
	}

	public void ReleaseObject(GameObject[] objs) {
		for (int i = 0; i < objs.Length; i++) {
			ReleaseObject(objs[i]);
		}
	}

	/// <summary>
	/// Every copy the tag made, lent out or not.
	/// </summary>
	public List<GameObject> GetAllObjectsByTag(string id) {
		TagPool pool;
		if (!pools.TryGetValue(id, out pool)) return new List<GameObject>();
		return new List<GameObject>(pool.all);
	}

	/// <summary>
	/// The copies of the tag that are active (placed on the pitch), lent out or given back.
	/// </summary>
	public List<GameObject> GetActiveObjectsByTag(string id) {
		List<GameObject> active = new List<GameObject>();
		TagPool pool;
		if (!pools.TryGetValue(id, out pool)) return active;
		for (int i = 0; i < pool.all.Count; i++) {
			if (pool.all[i].activeSelf) {
				active.Add(pool.all[i]);
			}
		}
		return active;
	}

	public GameObject GetActiveObjectByTag(string id) {
		List<GameObject> active = GetActiveObjectsByTag(id);
		return active.Count > 0 ? active[0] : null;
	}

	public int GetCountObjectByTagID(string id) {
		TagPool pool;
		return pools.TryGetValue(id, out pool) ? pool.all.Count : 0;
	}
}
