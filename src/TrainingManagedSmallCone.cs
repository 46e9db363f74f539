/*
 * A pooled small cone that Start numbers from its own static counter, separate from the poles'
 * counter.
 */
using UnityEngine;
using ObjectsPool;

public class TrainingManagedSmallCone : TrainingManagedObject
{
	public int position = -1;
	static int countPosition = 0;
	
	public override void OnPrewarm()
	{
		DontDestroyOnLoad (gameObject);
	}
	
	void Start ()
	{
		position = countPosition++;
	}
	
	void OnDestroy()
	{
	}
}
