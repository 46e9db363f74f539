/*
 * Maps task type strings to creator functions and builds tasks by type; each creator receives the
 * type string it was registered under.
 */
using System.Collections.Generic;
using System;

public class TaskFactory{
	public const int _INITIAL_REGISTER_CAPACITY = 16;
	
	Dictionary<string, Func<string, SchedulerTask>> register;
	
	public TaskFactory(){
		register = new Dictionary<string, Func<string, SchedulerTask>>(_INITIAL_REGISTER_CAPACITY);
	}
	
	/// <summary>
	/// Dictionary.Add throws on a type that is already registered.
	/// </summary>
	public void Register(string taskType, Func<string, SchedulerTask> createFunction){
		register.Add(taskType, createFunction);
	}
	
	/// <summary>
	/// Throws KeyNotFoundException for an unregistered type.
	/// </summary>
	public SchedulerTask New(string taskType) {
		return register[taskType].Invoke(taskType);
	}
}
