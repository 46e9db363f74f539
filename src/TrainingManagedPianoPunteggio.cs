/*
 * A pooled scoring target. Init turns on the colliders of its success, failure and moving objects
 * and indexes the moving objects by name hash. OnHit reports points plus success, or failure, then
 * turns every collider off, so one hit ends the round. Callbacks fire only while activated, which
 * EnableAllColliders sets and DisableAllColliders clears. Disabling the component clears the
 * callbacks, so subscribers must attach again after each reactivation.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ObjectsPool;

public class TrainingManagedPianoPunteggio : TrainingManagedObject {
	
	public GameObject[] successColliders;
	public GameObject[] failureColliders;
	public GameObject[] movingObjects;
	
	Dictionary<int, EnduranceGameMovingObject> enduranceGameMovingObjectDict;
	
	public System.Action OnFailure;
	public System.Action OnSuccess;
	public System.Action<int> OnPointsUpdate;
	
	public override void OnPrewarm()
	{
		DontDestroyOnLoad (gameObject);
	}
	
	void Start () 
	{
		
	}

	bool activated = false;
	void OnDisable()
	{
		OnFailure = null;
		OnSuccess = null;
		OnPointsUpdate = null;
		Reset ();
	}

	void OnDestroy ()
	{
		OnFailure = null;
		OnSuccess = null;
		OnPointsUpdate = null;
		if(enduranceGameMovingObjectDict != null)
		{
			enduranceGameMovingObjectDict.Clear ();
		}
		enduranceGameMovingObjectDict = null;
	}
	
	public override void OnHit (GameObject sender)
	{
		base.OnHit (sender);
		List<GameObject> successList = new List<GameObject>(successColliders);
		List<GameObject> movingList = new List<GameObject>(movingObjects);
		// A moving object scores like a success collider. The sender must carry a
		// TrainingManagedHitChecker, whose point value goes to OnPointsUpdate before OnSuccess
		// fires.
		if(successList.Contains(sender) || movingList.Contains(sender))
		{
			if(OnPointsUpdate != null && activated)
			{
				OnPointsUpdate(sender.GetComponent<TrainingManagedHitChecker>().point);
			}
			if(OnSuccess != null && activated)
			{
				OnSuccess();
			}
			DisableAllColliders();
		}
		else 
		{
			// A sender found in none of the three arrays fires nothing, but still disables all
			// colliders.
			List<GameObject> failureList = new List<GameObject>(failureColliders);
			if(failureList.Contains(sender))
			{
				if(OnFailure != null && activated)
				{
					OnFailure();
				}
			}
			DisableAllColliders();
		}
	}
	
	public void Init()
	{
		EnableAllColliders();
		enduranceGameMovingObjectDict = new Dictionary<int, EnduranceGameMovingObject>();
		for(int i = 0; i < movingObjects.Length; i++)
		{
			// Keyed by the object's name hash, so two moving objects with the same name make Add
			// throw.
			enduranceGameMovingObjectDict.Add(movingObjects[i].name.GetHashCode(),movingObjects[i].GetComponent<EnduranceGameMovingObject>());
		}
	}
	
	public void Reset()
	{
		DisableAllColliders ();
		OnFailure = null;
		OnSuccess = null;
		OnPointsUpdate = null;
	}
	
	void EnableColliders(ref GameObject[] objects, bool enabling)
	{
		for(int i = 0; i < objects.Length; i++)
		{
			objects[i].collider.enabled = enabling;
		}
	}
	
	public void EnableMovingObjects(bool enabling)
	{
		for(int i = 0; i < movingObjects.Length; i++)
		{
			movingObjects[i].GetComponent<EnduranceGameMovingObject>().enabled = enabling;
		}
	}
	
	void EnableAllColliders()
	{
		activated = true;
		EnableColliders(ref successColliders, true);
		EnableColliders(ref failureColliders, true);
		EnableColliders(ref movingObjects, true);
	}
	
	void DisableAllColliders()
	{
		activated = false;
		EnableColliders(ref successColliders, false);
		EnableColliders(ref failureColliders, false);
		EnableColliders(ref movingObjects, false);
	}
	
	public void SetEnduranceGameMovingObjectInfo(GameboardBehaviourInfoComposite info)
	{
		for(int i = 0; i < info.Components.Count; i++)
		{
			// Lookup uses tagertName's hash, so Init must have run first and each target name must
			// match a moving object's name, or the indexer throws.
			EnduranceGameMovingObject enduranceGameMovingObject = enduranceGameMovingObjectDict[info.Components[i].tagertName.GetHashCode()];
			enduranceGameMovingObject.SetInfo (info.Components[i]);
		}
	}
}
