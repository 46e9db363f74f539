/*
 * MonoBehaviour host for TaskSchedulers. It gives each attached scheduler its StartCoroutine, for
 * running coroutine and async tasks, and each frame calls Update on those whose Enabled flag is
 * set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TaskSchedulerController : MonoBehaviour {

	int id;
	bool initialized;
	Action<int> destroyCallback;

	/// <summary>
	/// Kept parallel to schedulers: the id at an index belongs to the scheduler at the same index.
	/// </summary>
	List<int> schedulerIds = new List<int>();
	List<TaskScheduler> schedulers = new List<TaskScheduler>();
	
	/// <summary>
	/// Only the first call takes effect.
	/// </summary>
	public void Init(int controllerId, Action<int> onDestroy){
		if(!initialized)
		{
			initialized = true;
			id = controllerId;
			destroyCallback = onDestroy;
		}
	}
	
	public void AttachScheduler(int schedulerId, TaskScheduler scheduler){
		schedulerIds.Add(schedulerId);
		schedulers.Add(scheduler);
		
		scheduler.SetCoroutineInvokeMethod(RunCoroutine);
	}
	
	public void DetachScheduler(int schedulerId){
		// IndexOf gives -1 for an id that is not attached, so the indexing below throws.
		int index = schedulerIds.IndexOf(schedulerId);
		
		schedulers[index].SetCoroutineInvokeMethod(null);
		
		schedulers[index] = null;
		schedulers.RemoveAt(index);
		schedulerIds.RemoveAt(index);
	}
	
	void Update(){
		for(int i=0; i<schedulers.Count; ++i){
			if(schedulers[i].Enabled){
				schedulers[i].Update();
			}
		}
	}
	
	Coroutine RunCoroutine(IEnumerator coroutine){
		return StartCoroutine(coroutine);
	}

	public int AttachedSchedulersCount {
		get {
			return schedulers.Count;
		}
	}
	
	public bool IsSchedulerAttached(int schedulerId){
		return schedulerIds.Contains(schedulerId);
	}
		
	/// <summary>
	/// Drops all schedulers, then reports this controller's id through the callback given to Init.
	/// </summary>
	void OnDestroy(){
		for(int i=0; i<schedulers.Count; ++i){
			schedulers[i] = null;
		}
		
		schedulers.Clear();
		schedulerIds.Clear();
		
		schedulers = null;
		schedulerIds = null;
		
		if(destroyCallback != null){
			destroyCallback(id);
		}
	}
}
