/*
 * Records a GameObject's position and rotation once per recording step and, when reading, poses it
 * from the sample that matches the current time.
 */
using UnityEngine;
using System.Collections.Generic;

public class PhysicTimeline: IReplayable
{
	private float timeStep;
	private List<Vector3> positionHistory;
	private List<Quaternion> rotationHistory;
	private float currentTime;
	public GameObject physicTarget;

	public PhysicTimeline(GameObject physicTarget)
	{
		timeStep = Time.fixedDeltaTime;
		positionHistory = new List<Vector3>();
		rotationHistory = new List<Quaternion>();
		this.physicTarget = physicTarget;		
	}

	~PhysicTimeline()
	{
		positionHistory = null;
		rotationHistory = null;
		physicTarget = null;				
	}

	/// <summary>
	/// Making the body kinematic and disabling the collider keeps physics from moving the object
	/// while replayed poses are applied.
	/// </summary>
	protected override void InitReader_Internal ()				
	{
		if( physicTarget.gameObject.rigidbody != null )
		{
			physicTarget.rigidbody.isKinematic = true;
		}

		if( physicTarget.collider != null )
		{
			physicTarget.collider.enabled = false;
		}
	}
	
	/// <summary>
	/// Undoes InitReader and drops all samples, so a later recording starts at index 0.
	/// </summary>
	protected override void ResetReader_Internal ()				
	{
		if( physicTarget.rigidbody != null )
		{
			physicTarget.rigidbody.isKinematic = false;
		}
		
		if( physicTarget.collider != null )
		{
			physicTarget.collider.enabled = true;
		}

		positionHistory.Clear();
		rotationHistory.Clear();
		currentTime = 0f;		
	}
	
	protected override void FixedUpdate_Internal(float currentTime)
	{
		this.currentTime = currentTime;
	}

	protected override void Read_Internal ()				
	{		
		ReadInformation( currentTime );		
	}
	
	protected override void Record_Internal(){				
		RecordInformation ( physicTarget ) ;
	}
	
	private void RecordInformation ( GameObject physicTarget){
		
		positionHistory.Add ( physicTarget.transform.position ) ;
		rotationHistory.Add ( physicTarget.transform.rotation ) ;				
	}

	private void ReadInformation ( float time ){
				
		// The index assumes one sample per fixedDeltaTime as read at construction; with a step of
		// 0.02 and time 0.05 it is 2. Past the last sample the object keeps its last pose.
		int currentIndex = (int)( time / timeStep );
								
		if( currentIndex < positionHistory.Count ){			
			physicTarget.transform.position = positionHistory[currentIndex] ;
			physicTarget.transform.rotation = rotationHistory[currentIndex] ;
		}		
	}
}
