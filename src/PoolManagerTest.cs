/*
 * Calls the shared pool manager's FlushAll when this component is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManagerTest: MonoBehaviour {

	public List<GameObject> perfabs;

	private void Awake(){
    }

	private void OnDestroy(){
		
		ObjectsPool.ObjectsPoolManager.Instance.FlushAll();
	}
}
