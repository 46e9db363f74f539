/*
 * Keeps a process-wide registry of TaskScheduler objects and of the TaskSchedulerController
 * components that host them, each keyed by an integer id. Controllers live on GameObjects kept
 * across scene loads, and controllerConnections records which scheduler ids each controller holds,
 * so destroying a controller also destroys its schedulers. Lookups can create a missing controller
 * and scheduler on demand, using controller 0 unless told otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TaskSchedulerManager
{
	private const int _INTIAL_SCHEDULER_CAPACITY = 8;
	private const int _INTIAL_CONTROLLER_CAPACITY = 4;
	private const int _DEFAULT_CONTROLLER_ID = 0;
	private Dictionary<int, TaskScheduler> schedulers;
	private Dictionary<int, TaskSchedulerController> controllers;
	private Dictionary<int, List<int>> controllerConnections;

	public static readonly TaskSchedulerManager Instance = new TaskSchedulerManager();

	private TaskSchedulerManager()
	{
		schedulers = new Dictionary<int, TaskScheduler>(_INTIAL_SCHEDULER_CAPACITY);
		controllers = new Dictionary<int, TaskSchedulerController>(_INTIAL_CONTROLLER_CAPACITY);
		controllerConnections = new Dictionary<int, List<int>>();
	}

	private void CreateController(int controllerId)
	{
		if (!ControllerExists(controllerId))
		{
			GameObject controllerObject = new GameObject("SchedulerCtrl_" + controllerId.ToString());
			UnityEngine.Object.DontDestroyOnLoad(controllerObject); // if a scene is loaded, this scheduler remains intact.
			TaskSchedulerController tsc = controllerObject.AddComponent<TaskSchedulerController>();
			controllers.Add(controllerId, tsc);
			controllerConnections.Add(controllerId, new List<int>());
			// Both dictionaries get an entry here, and DisposeOrphanScheduler relies on that when
			// it indexes controllerConnections.
			tsc.Init(controllerId, OnControllerDestroy);
		}
	}

	private void AttachScheduler(int controllerId, int schedulerId)
	{
		// Does nothing if either side is missing, so a scheduler created for a controller that
		// does not exist yet stays unattached.
		if (ControllerExists(controllerId) && SchedulerExists(schedulerId))
		{
			controllerConnections[controllerId].Add(schedulerId);
			controllers[controllerId].AttachScheduler(schedulerId, GetSchedulerById(schedulerId, false)); 
		}
	}

	private void DetachScheduler(int schedulerId)
	{
		// Checks every registered controller, so a scheduler attached to several is removed from
		// each.
		foreach (int controllerId in controllerConnections.Keys)
		{
			if (ControllerExists(controllerId) && controllers[controllerId].IsSchedulerAttached(schedulerId))
			{
				controllerConnections[controllerId].Remove(schedulerId);
				controllers[controllerId].DetachScheduler(schedulerId);
			}
		}
	}

	public void CreateScheduler(int schedulerId)
	{
		// Uses controller 0 but, unlike GetSchedulerById, does not create it; if controller 0 is
		// absent, the scheduler stays unattached.
		CreateScheduler(schedulerId, _DEFAULT_CONTROLLER_ID, true);
	}

	public void CreateScheduler(int schedulerId, int controllerId, bool enableSorting)
	{
		if (!SchedulerExists(schedulerId))
		{
			TaskScheduler ts = new TaskScheduler(schedulerId, enableSorting);
			schedulers.Add(schedulerId, ts);
			AttachScheduler(controllerId, schedulerId);
		}
	}

	public void DestroyScheduler(int schedulerId)
	{
		if (SchedulerExists(schedulerId))
		{
			TaskScheduler ts = GetSchedulerById(schedulerId, false);
			ts.FlushQueue();
			DetachScheduler(schedulerId);
			schedulers[schedulerId] = null;
			schedulers.Remove(schedulerId);
		}
	}

	public void DestroyController(int controllerId)
	{
		if (ControllerExists(controllerId))
		{
			TaskSchedulerController c = GetControllerById(controllerId, false);
			// Object.Destroy is deferred to the end of the frame, so the registry entry is removed
			// here; if OnControllerDestroy is later called for this id, it finds the entry gone
			// and returns.
			UnityEngine.Object.Destroy(c.gameObject);
			controllers[controllerId] = null;
			controllers.Remove(controllerId);
			DisposeOrphanScheduler(controllerId);
		}
	}

	/// <summary>
	/// Creates the scheduler when it does not exist yet, as the loaders enqueue on it at once.
	/// </summary>
	public TaskScheduler GetSchedulerById(int schedulerId)
	{
		return GetSchedulerById(schedulerId, true);
	}

	public TaskScheduler GetSchedulerById(int schedulerId, bool autocreate)
	{
		return GetSchedulerById(schedulerId, _DEFAULT_CONTROLLER_ID, autocreate, true);
	}

	public TaskScheduler GetSchedulerById(int schedulerId, bool autocreate, bool enableSorting)
	{
		return GetSchedulerById(schedulerId, _DEFAULT_CONTROLLER_ID, autocreate, enableSorting);
	}

	public TaskScheduler GetSchedulerById(int schedulerId, int controllerId, bool autocreate, bool enableSorting)
	{
		// With autocreate, the controller is created even when the scheduler already exists, and a
		// missing scheduler is then created and attached to it. Without autocreate, a missing
		// scheduler gives null.
		if (!ControllerExists(controllerId) && autocreate)
		{
			CreateController(controllerId);
		}
		if (SchedulerExists(schedulerId))
		{
			return schedulers[schedulerId];
		}
		else
		{
			if (autocreate)
			{
				CreateScheduler(schedulerId, controllerId, enableSorting);
				return schedulers[schedulerId];
			}
			else
			{
				return null;
			}
		}
	}

	public TaskSchedulerController GetControllerById(int controllerId, bool autocreate)
	{
		if (ControllerExists(controllerId))
		{
			return controllers[controllerId];
		}
		else
		{
			if (autocreate)
			{
				CreateController(controllerId);
				return controllers[controllerId];
			}
			else
			{
				return null;
			}
		}
	}

	public bool SchedulerExists(int schedulerId)
	{
		return schedulers.ContainsKey(schedulerId);
	}

	public bool ControllerExists(int controllerId)
	{
		return controllers.ContainsKey(controllerId);
	}

	public TaskScheduler this[int schedulerId]
	{
		get
		{
			// The indexer never creates anything; an unknown id returns null.
			return GetSchedulerById(schedulerId, false);
		}
	}	

	private void OnControllerDestroy(int controllerId)
	{
		// Returns early when the id is already gone, as after DestroyController, so the schedulers
		// are not disposed twice.
		if (!ControllerExists(controllerId))
		{
			return;
		}
		controllers[controllerId] = null;
		controllers.Remove(controllerId);
		DisposeOrphanScheduler(controllerId);
	}

	private void DisposeOrphanScheduler(int controllerId)
	{
		// The controller must already be out of controllers when this runs. DetachScheduler then
		// skips this controller, so the list being enumerated is not modified during the loop,
		// which would throw.
		foreach (int schedulerId in controllerConnections[controllerId])
		{
			DestroyScheduler(schedulerId);
		}
		controllerConnections.Remove(controllerId);
	}
}
