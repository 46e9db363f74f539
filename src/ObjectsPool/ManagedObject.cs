/*
 * Pools GameObjects by category: the single shared ObjectsPoolManager maps the hash of each
 * category string to a QueueManagedObjects, which clones a prefab a fixed number of times up front
 * and hands the clones out from a queue. Instantiate dequeues a clone, places it and calls its
 * OnInstantiate; Destroy calls OnDestroy and re-queues the clone instead of destroying it.
 * ManagedObject supplies the virtual hooks called at each stage, and each clone needs one because
 * the queue calls GetComponent without a null check. A category must be prewarmed before any other
 * call on it, since lookups index the dictionary directly.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace ObjectsPool
{
	public class ManagedObject : MonoBehaviour
	{
	    public ManagedObject()
	    { }

	    public virtual void OnPrewarm()
	    {
	    }

	    public virtual void OnInstantiate()
	    {
	    }

	    public virtual void OnDestroy()
	    {
	    }

	    public virtual void OnActivate()
	    {
	    }

	    public virtual void OnDeactivate()
	    {
	    }

		/// <summary>
		/// This is for objects outside any pool. It returns early when the state already matches,
		/// so hooks never fire twice. The object is activated before OnActivate and OnDeactivate
		/// runs before it is deactivated, so hooks always run on an active object.
		/// </summary>
		public static void SetActive(GameObject obj, bool activate)
		{
			if(obj.activeSelf == activate) return;
			ManagedObject manObject = obj.GetComponent<ManagedObject>();
			if(activate)
			{
				obj.SetActive(true);
				if(manObject != null) manObject.OnActivate();
			}
			else
			{
				if(manObject != null) manObject.OnDeactivate();
				obj.SetActive(false);
			}
		}
	}

	public sealed class ObjectsPoolManager
	{
		#region Singleton
		private static readonly ObjectsPoolManager instance = new ObjectsPoolManager();
		public static ObjectsPoolManager Instance
		{
		    get 
		    { 
		        return instance; 
		    }
		}
		#endregion
		/// <summary>
		/// Keyed by the category string's hash, not the string itself. Prewarm uses Add, so
		/// prewarming a category again before flushing it throws.
		/// </summary>
		Dictionary<int, QueueManagedObjects> objectsPool;
		
		const string defaultCategory = "miscellaneous";
		#region Constructor
		private ObjectsPoolManager()
		{
			objectsPool = new Dictionary<int, QueueManagedObjects>();
		}
		#endregion
		#region Prewarm
		public void Prewarm(string category, int amount, GameObject prefab)
		{
			QueueManagedObjects poolObject = new QueueManagedObjects(prefab, amount);
			poolObject.Prewarm();
			objectsPool.Add(category.GetHashCode(), poolObject);
		}
		public void Prewarm(int amount, GameObject prefab)
		{
			Prewarm(defaultCategory, amount, prefab);
		}
		#endregion
		
		#region Instantiate
		public GameObject Instantiate(string category, Vector3 position, Quaternion rotation)
		{
			// Throws for a category that was never prewarmed, and returns null once all its clones
			// are out.
			return objectsPool[category.GetHashCode()].Instantiate(position,rotation);
		}
		public GameObject Instantiate(Vector3 position, Quaternion rotation)
		{
			return Instantiate(defaultCategory, position, rotation);
		}
		
		public GameObject Instantiate(string category)
		{
			return objectsPool[category.GetHashCode()].Instantiate();
		}
		
		public GameObject[] InstantiateAll(string category)
		{
			return objectsPool[category.GetHashCode()].InstantiateAll();
		}
		
		public GameObject Instantiate()
		{
			return Instantiate(defaultCategory);
		}
		#endregion
		
		#region Contains
		public bool ContainsCategory(string category)
		{
			return objectsPool.ContainsKey (category.GetHashCode ());
		}
		/// <summary>
		/// Searches each queue's full clone list, so a clone counts whether it is handed out or
		/// waiting.
		/// </summary>
		public bool ContainsObject(GameObject obj)
		{
			bool ret = false;
			foreach(QueueManagedObjects queue in objectsPool.Values)
			{
				if(queue.ContainsInQueue(obj))
				{
					ret = true;
					break;
				}else ret = false;
			}
			return ret;
		}
		/// <summary>
		/// requestedQueue is reset after each miss, so null means no queue created obj.
		/// </summary>
		private QueueManagedObjects GetQueueManagedObject(GameObject obj)
		{
			QueueManagedObjects requestedQueue = null;
			foreach(QueueManagedObjects queue in objectsPool.Values)
			{
				requestedQueue = queue;
				if(queue.ContainsInQueue(obj))
				{
					break;
				}else requestedQueue = null;
			}
			return requestedQueue;
		}
		public bool ContainsEnqueuedObject(GameObject obj)
		{
			QueueManagedObjects requestedQueue = GetQueueManagedObject(obj);
			if(requestedQueue == null) return false;
			return requestedQueue.Contains(obj);
		}
		#endregion
		#region SetActive
		public void SetActive(GameObject obj, bool activate)
		{
			foreach(QueueManagedObjects queue in objectsPool.Values)
			{
				if(queue.ContainsInQueue(obj))
				{
					queue.SetActive(obj, activate);
					break;
				}
			}
		}
		
		#endregion
		#region Destroy
		public void Destroy(GameObject obj)
		{
			foreach(QueueManagedObjects queue in objectsPool.Values)
			{
				if(queue.ContainsInQueue(obj))
				{
					queue.Destroy(obj);
					break;
				}
			}
		}
		#endregion
		#region Flush
		/// <summary>
		/// Destroys every clone of the category and drops its entry, so the category must be
		/// prewarmed again before reuse.
		/// </summary>
		public void Flush(string category)
		{
			objectsPool[category.GetHashCode()].Flush ();
			objectsPool.Remove (category.GetHashCode ());
		}
		public void Flush()
		{
			Flush(defaultCategory);
		}
		/// <summary>
		/// Flushes each queue before clearing the dictionary, because clearing inside the foreach
		/// would break the enumeration.
		/// </summary>
		public void FlushAll()
		{
			foreach(QueueManagedObjects queue in objectsPool.Values)
			{
				queue.Flush();
			}
			objectsPool.Clear();
		}
		#endregion
	}
	
	public class QueueManagedObjects
	{
		GameObject managedObject;
		Queue<GameObject> queueObjects;
		/// <summary>
		/// Holds every clone Prewarm made, so membership can be tested while a clone is handed out.
		/// It stays null until Prewarm runs.
		/// </summary>
		List<GameObject> copyQueueObjects;
		
		int amount;
		public QueueManagedObjects(GameObject obj, int amount)
		{
			this.amount = amount;
			managedObject = obj;
			queueObjects = new Queue<GameObject>(this.amount);
		}
		public int Count
		{
			get
			{
				return queueObjects.Count;
			}
		}
		public GameObject ManagedObject
		{
			get
			{
				return managedObject;
			}
		}
		public bool Contains(GameObject obj)
		{
			return queueObjects.Contains(obj);
		}
		public bool ContainsInQueue(GameObject obj)
		{
			return copyQueueObjects.Contains (obj);
		}
		#region Prewarm
		/// <summary>
		/// Each clone is deactivated before OnPrewarm, so it starts hidden. For example, amount 3
		/// gives three inactive clones, both queued and listed.
		/// </summary>
		public void Prewarm()
		{
			queueObjects.Clear();
			for(int i = 0; i < amount; ++i)
			{
				GameObject copy = (GameObject)GameObject.Instantiate(managedObject);
				copy.SetActive(false);
				copy.GetComponent<ManagedObject>().OnPrewarm();
				queueObjects.Enqueue(copy);
			}
			copyQueueObjects = new List<GameObject>(queueObjects.ToArray ());
		}
		#endregion
		#region Instantiate
		public GameObject Instantiate()
		{
			return Instantiate(Vector3.zero, Quaternion.identity);
		}
		/// <summary>
		/// The parent is cleared first, so the position and rotation are world values. The clone is
		/// not activated here; callers use SetActive.
		/// </summary>
		public GameObject Instantiate(Vector3 position, Quaternion rotation)
		{
			if(queueObjects.Count == 0) return null;
			GameObject iObj = queueObjects.Dequeue();
			iObj.transform.parent = null;
			iObj.transform.position = position;
			iObj.transform.rotation = rotation;
			iObj.GetComponent<ManagedObject>().OnInstantiate();
			return iObj;
		}
		public GameObject[] InstantiateAll()
		{
			GameObject[] instances = new GameObject[queueObjects.Count];
			int i = 0;
			while(queueObjects.Count > 0)
			{
			    instances[i] = queueObjects.Dequeue();
			    if(instances[i] != null)
			    {
			        ManagedObject mo = instances[i].GetComponent<ManagedObject>();
			        if(mo != null) mo.OnInstantiate();
			    }
			    ++i;
			}			
			return instances;
		}
		#endregion
		#region SetActive
		public void SetActive(GameObject obj, bool activate)
		{
			if(obj.activeSelf == activate) 
				return;
			if(activate)
			{
				obj.SetActive(true);
				obj.GetComponent<ManagedObject>().OnActivate();
			}
			else
			{
				obj.GetComponent<ManagedObject>().OnDeactivate();
				obj.SetActive(false);
			}
		}
		#endregion
		#region Destroy
		public void Destroy(GameObject obj)
		{
			if(obj != null)
				obj.GetComponent<ManagedObject>().OnDestroy();
			queueObjects.Enqueue(obj);
		}
		#endregion
		#region Flush
		/// <summary>
		/// Destroys the queued clones, then every clone in the list, including those still handed
		/// out. It then nulls all fields, so this instance cannot be reused.
		/// </summary>
		public void Flush()
		{
			while(queueObjects.Count > 0)
			{
				GameObject objDestroy = queueObjects.Dequeue();
                GameObject.Destroy(objDestroy);
			}
			queueObjects.Clear ();
			queueObjects = null;
			for(int i = 0; i < copyQueueObjects.Count; ++i)
			{
				GameObject.Destroy(copyQueueObjects[i]);
			}
			copyQueueObjects.Clear ();
			copyQueueObjects = null;
			managedObject = null;
		}
		#endregion
	}
}
