/*
 * Finds the colliders under rootBone whose physic material matches a configured list and switches
 * them to triggers for a limited time. Start gathers them and disables the component. Either Set
 * method sets the trigger state, resets the countdown and enables the component. FixedUpdate then
 * counts down and clears the triggers.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkeletonColliderUtils : MonoBehaviour
{
	public PhysicMaterial[] physicMaterial;
	
	private List<string> physicMaterialNames = new List<string> ();
	public GameObject rootBone;
	private List<Collider> colliders = new List<Collider>();
	private List<Rigidbody> rigidBodies = new List<Rigidbody>();
	public float timeColliderDisabled = 5;
	public float currentTimeColliderDisabled = 0;
	
	// Use this for initialization
	void Start ()
	{
		InitPhysicMaterialNames ();
		RetrieveCollidersAndRigidBody (rootBone);
		
		this.enabled = false;
	}
	
	// Init the array containing the names of target material
	void InitPhysicMaterialNames ()
	{
		for(int i = 0; i < physicMaterial.Length; i++)
		{
			// Matching compares against these suffixed names, so a collider material named exactly
			// as in the array, without " (Instance)", does not match.
			physicMaterialNames.Add (physicMaterial[i].name + " (Instance)");
		}		
	}
	
	// Navigate the children recursively looking for collider with material in list
	void RetrieveCollidersAndRigidBody (GameObject currentNode)
	{
		// The loop body runs once, since currentNode is cleared at its end; the recursion into the
		// children walks the whole hierarchy depth-first.
		while(currentNode != null)
		{
			RetrieveColliderAndRigidBody (currentNode);
			
			int countChild = currentNode.transform.childCount;
			for(int i = 0; i < countChild; i++)
			{
				GameObject child = currentNode.transform.GetChild (i).gameObject;
				RetrieveCollidersAndRigidBody (child);
			}
			
			currentNode = null;
		}
	}
	
	void RetrieveColliderAndRigidBody (GameObject currentObj)
	{
		
		Collider currentCollider = currentObj.GetComponent<Collider>();
		if(currentCollider)
		{
			bool isInMaterialArray = CheckForMaterial (currentCollider.material);
			Rigidbody currentRigidBody = currentObj.GetComponent<Rigidbody>();
			
			if (isInMaterialArray)
			{
				colliders.Add (currentCollider);
				// The Rigidbody is added even when the object has none, so rigidBodies can hold
				// nulls but stays index-aligned with colliders.
				rigidBodies.Add (currentRigidBody);
			}
		}		
	}
	
	
	
	bool CheckForMaterial (PhysicMaterial currentMaterial)
	{
		for(int i = 0; i < physicMaterialNames.Count; i++)
		{
			if (currentMaterial.name == physicMaterialNames[i])
			{
				return true;
			}
		}
		return false;
	}
	
	public void SetColliderTrigger()
	{
		for(int i = 0; i < colliders.Count; i++)
		{
			colliders[i].isTrigger = true;
		}
		
		currentTimeColliderDisabled = timeColliderDisabled;
		this.enabled = true;
	}
	
	public void SetColliderNotTrigger()
	{
		for(int i = 0; i < colliders.Count; i++)
		{
			colliders[i].isTrigger = false;
		}
		
		currentTimeColliderDisabled = timeColliderDisabled;
		this.enabled = true;
	}
	
	
	void FixedUpdate ()
	{
		// Runs only while enabled. With the default 5 seconds and a 0.02 fixed step, the triggers
		// are cleared after roughly 250 steps, whichever Set method started the countdown.
		currentTimeColliderDisabled -= Time.fixedDeltaTime;
		if (currentTimeColliderDisabled < 0)
		{
			for(int i = 0; i < colliders.Count; i++)
			{
				colliders[i].isTrigger = false;
			}
			
			this.enabled = false;
			
		}
	}
}
