using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The engine, like Unity's, is one per process (objects, frame loop, time): tests that drive it must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game's own MonoBehaviours run through the engine stand-in's frame loop (Host.Frame).
public class EngineLifecycleTests
{
	class RoutineTask : SchedulerTask
	{
		readonly string id;

		public RoutineTask(string id, int priority, IEnumerator routine) : base("test")
		{
			this.id = id;
			Priority = priority;
			ExecutionType = TaskExecutionType.TypeCoroutine;
			taskCoroutine = routine;
		}

		public override string TaskId
		{
			get { return id; }
		}
	}

	/// <summary>
	/// Logs the name with the frame it finished on, so the log's order is the order in which the
	/// tasks ran.
	/// </summary>
	static IEnumerator Step(List<string> log, string name, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		log.Add(name + "@" + Time.frameCount);
	}

	[Fact]
	public void SchedulerRunsCoroutineTasksOneByOneHighestPriorityFirst()
	{
		Host.Reset();
		var log = new List<string>();
		TaskScheduler scheduler = TaskSchedulerManager.Instance.GetSchedulerById(4101, 4101, true, true);
		scheduler.Enqueue(new RoutineTask("low", 0, Step(log, "low", 0f)));
		// Enqueued second but with higher priority, so it runs first; its 0.5 s wait also delays
		// the low task, which the elapsed-time check shows.
		scheduler.Enqueue(new RoutineTask("high", 5, Step(log, "high", 0.5f)));
		float start = Time.time;

		Assert.True(Host.RunUntil(() => log.Count == 2, 100));

		Assert.StartsWith("high@", log[0]);
		Assert.StartsWith("low@", log[1]);
		Assert.True(Time.time - start >= 0.5f);
	}

	[Fact]
	public void DestroyingTheControllerObjectDropsItsSchedulers()
	{
		Host.Reset();
		TaskSchedulerManager manager = TaskSchedulerManager.Instance;
		manager.GetSchedulerById(4102, 4102, true, true);
		TaskSchedulerController controller = manager.GetControllerById(4102, false);

		// Destruction lands at the frame's end, so the scheduler still exists until Host.Frame
		// runs.
		Object.Destroy(controller.gameObject);
		Assert.True(manager.SchedulerExists(4102));
		Host.Frame();

		Assert.False(manager.ControllerExists(4102));
		Assert.False(manager.SchedulerExists(4102));
		// The engine's overloaded equality makes a destroyed object compare equal to null.
		Assert.True(controller == null);
	}

	[Fact]
	public void EndOfFrameWaiterCallsBackOnceAfterItsFirstFrameAndDisablesItself()
	{
		Host.Reset();
		int calls = 0;
		EndOfFrameWaiter waiter = new GameObject("waiter").AddComponent<EndOfFrameWaiter>();
		waiter.EndOfFrameCallback = () => calls++;
		Assert.Equal(0, calls);

		// A second frame would show a second callback if the waiter fired again.
		Host.Frame();
		Host.Frame();

		Assert.Equal(1, calls);
		Assert.False(waiter.enabled);
	}
}
