/*
 * Abstract unit of work for TaskScheduler. A subclass fills one of the three routine fields, and
 * ExecutionType tells the scheduler which one to call. Priority and SchedulerEnqueueTime decide
 * the queue order.
 */
using System;
using System.Collections;
public abstract class SchedulerTask : IComparable<SchedulerTask>
{
	public abstract string TaskId { get; }
	
	public readonly string TaskType;
	
	protected Action taskSyncRoutine;
	protected Action<Action> taskAsyncRoutine;
	protected IEnumerator taskCoroutine;
	
	public int Priority;
	public TaskExecutionType ExecutionType;
	public bool Enabled = true;
	
	public Action<int> onEnd;
	public Action<int> onCancel;
	public Action<int> onInterrupt;
	public Action<int> onDead;
	
	public int SchedulerEnqueueTime;
	
	public SchedulerTask(string taskType){
		TaskType = taskType;
	}
	
	public Action TaskSyncRoutine{
		get{
			return taskSyncRoutine;	
		}
	}

	public Action<Action> TaskAsyncRoutine{
		get{
			return taskAsyncRoutine;	
		}
	}

	public IEnumerator TaskCoroutine{
		get{
			return taskCoroutine;	
		}
	}
	
	/// <summary>
	/// List.Sort uses this, so a negative result puts this task earlier. Higher Priority comes
	/// first, and on a tie the larger SchedulerEnqueueTime comes first; e.g. priorities 5 against 2
	/// give -1. other must not be null.
	/// </summary>
	public int CompareTo(SchedulerTask other){
		if(Priority > other.Priority){
			return -1; //this wins!
		}else if(Priority < other.Priority){
			return 1; //other wins!
		}else{// equal priority!
			if(SchedulerEnqueueTime > other.SchedulerEnqueueTime){
				return -1; // this wins!
			}else if (SchedulerEnqueueTime < other.SchedulerEnqueueTime){
				return 1; // other wins!
			}
		}
		return 0; // equal!
	}
}
