/*
 * Runs queued SchedulerTasks one at a time in priority order. Enqueue adds and sorts a task and
 * raises the enabled flag. Each Update that sees the flag clears it and, if nothing is running,
 * starts the front task as a sync call, a coroutine or an async routine. When the task finishes,
 * OnRunFinished raises the flag again, so the next task starts on a later Update. Coroutine and
 * async tasks need SetCoroutineInvokeMethod to have been called first. Cancelling only clears a
 * task's Enabled flag; disabled entries stay in the list until DequeueWork skips them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TaskScheduler
{
	#region STATIC
	public const int _DEFAULT_TASK_PRIORITY = 0;
	#endregion

	#region ENUM
	public enum SchedulerError{
		NoError,
		TaskAlreadyEnqueued,
		TaskNotExists
	}
	
	public enum PriorityOption{
		Set,
		Raise,
		Lower
	}
	#endregion
	
	#region MEMBER
	public readonly int ID;
	
	SchedulerTask currentlyRunningWork;
	
	/// <summary>
	/// One-shot trigger for Update, separate from running, which says whether new tasks may start.
	/// </summary>
	bool enabled;
	bool running;
	bool waitingAsyncRoutine;
	
	bool verbose;
	
	Func<IEnumerator, Coroutine> coroutineInvoker;
	
	List<SchedulerTask> worksQueue = new List<SchedulerTask>();
	
	bool sortingEnabled = true;
	#endregion

	public TaskScheduler(int id, bool sortingEnabled = true){
		ID = id;
		this.sortingEnabled = sortingEnabled;
	}
	
	#region PUBLIC API
	/// <summary>
	/// Only enabled queue entries count, so a cancelled entry with the same TaskId does not block a
	/// new one. This also restarts processing after StopProcessingQueue.
	/// </summary>
	public TaskScheduler.SchedulerError Enqueue(SchedulerTask work){
		if(!IsEnqueued(work.TaskId) && !IsProcessing(work.TaskId)){
			EnqueueWork(work);
			StartProcessingQueue();
			return TaskScheduler.SchedulerError.NoError;
		}
		
		return TaskScheduler.SchedulerError.TaskAlreadyEnqueued;
	}
	
	public TaskScheduler.SchedulerError Dequeue(string id){
		if(IsEnqueued(id)){
			CancelEnqueuedWork(id);
			return TaskScheduler.SchedulerError.NoError;
		}
		
		// Only marks the running task as disabled. Its routine is not stopped here, and the next
		// task still waits for it to finish.
		if(IsProcessing(id)){
			CancelCurrentWork();
			return TaskScheduler.SchedulerError.NoError;
		}
		
		return TaskScheduler.SchedulerError.TaskNotExists;
	}
	
	/// <summary>
	/// Also returns TaskNotExists when the option would not change the value, e.g. Raise to 3 on a
	/// task at 5. The queue is resorted before the next task is picked, not here.
	/// </summary>
	public TaskScheduler.SchedulerError SetTaskPriority(string id, int priority, PriorityOption option){
		if(IsEnqueued(id) && !IsProcessing(id)){
			
			SchedulerTask foundWork = GetWorkById(id);
			
			if(option == PriorityOption.Set && foundWork.Priority!=priority){
				foundWork.Priority = priority;
				return TaskScheduler.SchedulerError.NoError;
			}else if(option == PriorityOption.Raise && foundWork.Priority < priority){
				foundWork.Priority = priority;
				return TaskScheduler.SchedulerError.NoError;
			}else if(option == PriorityOption.Lower && foundWork.Priority > priority){
				foundWork.Priority = priority;
				return TaskScheduler.SchedulerError.NoError;
			}
		}
		
		return TaskScheduler.SchedulerError.TaskNotExists;
	}
	
	public bool IsEnqueued(string id){
		return GetWorkById(id) != null;
	}
	
	public bool IsProcessing(string id){
		if(currentlyRunningWork != null && id == currentlyRunningWork.TaskId){
			return true;
		}
		
		return false;
	}
	
	public bool Processing {
		get {
			return currentlyRunningWork != null;
		}
	}
	
	public bool Running {
		get {
			return running;
		}
	}
	
	public bool Enabled {
		get {
			return enabled;
		}
	}
	
	public bool Verbose {
		set {
			verbose = value;
		}
		get {
			return verbose;
		}
	}
	
	public void StartProcessingQueue(){
		running = true;
		enabled = true;
	}
	
	/// <summary>
	/// The current task still runs to its end, and any later Enqueue turns processing back on.
	/// </summary>
	public void StopProcessingQueue(){
		running = false;
		enabled = false;
	}
	
	public void FlushQueue(){
		CancelCurrentWork();
		CleanWorkQueue();	
	}
	
	public int WorksQueueCount {
		get {
			return worksQueue.Count;
		}
	}
	#endregion
	
	public void SetCoroutineInvokeMethod(Func<IEnumerator, Coroutine> coroutineInvoke){
		coroutineInvoker = coroutineInvoke;
	}
	
	public void Update(){
		if(enabled){
			enabled = false;
		
			// Because enabled is cleared first, at most one task starts per call.
			if(running && !Processing){
				ProcessQueue();
			}
		}
	}
	
	#region PRIVATE METHODS
	void ProcessQueue(){
		SortQueue();
		
		currentlyRunningWork = DequeueWork();
		
		if(currentlyRunningWork!=null){

			if(verbose){
				UnityEngine.Debug.Log("TaskScheduler "+ID+" running: "+currentlyRunningWork.TaskId);
			}
			
			if(currentlyRunningWork.ExecutionType == TaskExecutionType.TypeCoroutine){
				// coroutineInvoker must be set by this point, or invoking it throws.
				coroutineInvoker(RunTaskCoroutine());
			}else if(currentlyRunningWork.ExecutionType == TaskExecutionType.TypeAsync){
				coroutineInvoker(RunTaskAsyncRoutine());
			}else if(currentlyRunningWork.ExecutionType == TaskExecutionType.TypeSync){
				RunTaskSyncRoutine();
			}
		}
	}
	
	IEnumerator RunTaskCoroutine(){
		// Yielding the Coroutine returned for the task's enumerator waits until that coroutine
		// completes.
		yield return coroutineInvoker(currentlyRunningWork.TaskCoroutine);
		OnRunFinished();
	}
	
	IEnumerator RunTaskAsyncRoutine(){
		// Set before the routine starts, so a routine that calls back at once does not get its
		// signal overwritten and wait forever.
		waitingAsyncRoutine = true;
		
		currentlyRunningWork.TaskAsyncRoutine(AsyncRoutineCallback);
		
		// Polls once per frame until AsyncRoutineCallback clears the flag.
		while(waitingAsyncRoutine){
			yield return null;
		}
		
		OnRunFinished();
	}
	
	/// <summary>
	/// Runs inside Update, so a long routine holds up that frame.
	/// </summary>
	void RunTaskSyncRoutine(){
		currentlyRunningWork.TaskSyncRoutine();
		OnRunFinished();
	}
	
	void AsyncRoutineCallback(){
		waitingAsyncRoutine = false;
	}
	
	void OnRunFinished(){
		currentlyRunningWork = null;
		enabled = true;
	}
	
	SchedulerTask DequeueWork(){
		while(worksQueue.Count > 0){
			SchedulerTask foundWork = worksQueue[0];
			
			worksQueue.RemoveAt(0);
			
			if(foundWork.Enabled){
				return foundWork;
			}
		}
		
		return null;
	}
	
	void EnqueueWork(SchedulerTask workData){
		// Stamp that CompareTo uses to break ties between equal priorities.
		workData.SchedulerEnqueueTime = (int)(DateTime.Now.Ticks);
		
		worksQueue.Add(workData);
		
		SortQueue();
	}
	
	void CleanWorkQueue(){
		for(int i=0; i<worksQueue.Count; ++i){
			CancelEnqueuedWork(worksQueue[i].TaskId);
		}
		worksQueue.Clear();
	}
	
	void CancelEnqueuedWork(string id){
		SchedulerTask foundWork = GetWorkById(id);
		
		if(foundWork!=null){
			foundWork.Enabled = false;
		}
	}
	
	void CancelCurrentWork(){
		if(currentlyRunningWork!=null){
			
			currentlyRunningWork.Enabled = false;
		}
	}
	
	/// <summary>
	/// Disabled entries are ignored, so cancelled tasks look absent to IsEnqueued, Dequeue and
	/// SetTaskPriority.
	/// </summary>
	SchedulerTask GetWorkById(string id){
		for(int i=0; i<worksQueue.Count; ++i){
			if(id == worksQueue[i].TaskId && worksQueue[i].Enabled){
				return worksQueue[i];
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// List.Sort uses SchedulerTask.CompareTo; with sorting off, the queue stays in the order tasks
	/// were added.
	/// </summary>
	void SortQueue(){
		if(sortingEnabled){
			worksQueue.Sort();	
		}
	}
	#endregion

	~TaskScheduler(){
		coroutineInvoker = null;
	}
}
