/*
 * Creates inactive prefab instances through a task scheduler. Create starts loading the prefab
 * asset silently and queues a coroutine task on scheduler 5371; one frame later the task fetches
 * the loaded asset by uid, instantiates it, marks it to survive scene loads, deactivates it and
 * passes it to the callback. Destroy destroys the instance and, unless told not to, unloads the
 * prefab asset.
 */
using UnityEngine;
using System;
using System.Collections;

public class PrefabLoader : IResourceLoader {

	private const int _SCHED_ID = 5371;
	private const string _CREATE_PREFAB_TASK = "_create_prefab";
	private const string _DESTROY_PREFAB_TASK = "_destroy_prefab";

	public PrefabLoader() {
	}

	public void Create (BaseResourceParams baseParams, Action<object> onCreateComplete) {
		PrefabLoaderParams parms = (PrefabLoaderParams)baseParams;

		// All prefab tasks share this one scheduler id, so prefab creation is serialised through
		// the same queue.
		TaskScheduler scheduler = TaskSchedulerManager.Instance.GetSchedulerById(_SCHED_ID, true);

		// The load is started here, before the task is queued, so the asset can be looked up by
		// uid when the task runs.
		RL.LoadRequest loadRequest = RL.ResourceLoaderUtils.BuildResourceRequest(parms.PrefabPath, null);
		RL.ResourceLoader.Instance.Load(loadRequest, RL.ResourceLoader.LoadOptions.LoadSilently);

		CreatePrefabTask task = new CreatePrefabTask(parms, onCreateComplete);
		scheduler.Enqueue(task);
	}

	public void Destroy (BaseResourceParams baseParams, object instance, ResourceManager.UnloadOptions unloadOption, Action onDestroyComplete) {
		// The instance is destroyed in every case; the unload option only decides whether the
		// underlying asset is released too.
		UnityEngine.Object.Destroy(instance as GameObject);
		if (unloadOption != ResourceManager.UnloadOptions.DONT_UNLOAD_RESOURCES) {
			PrefabLoaderParams parms = (PrefabLoaderParams)baseParams;
			string uid = RL.ResourceLoaderUtils.GetResourceUid(parms.PrefabPath, RL.ResourceLoader.LoadOptions.None);
			RL.ResourceLoader.Instance.Unload(uid, typeof(GameObject));
		}

		onDestroyComplete.Invoke();
	}


	/// <summary>
	/// Coroutine task that turns the loaded prefab asset into a scene object.
	/// </summary>
	private class CreatePrefabTask : SchedulerTask {

		private PrefabLoaderParams parms;
		System.Action<object> onCreateComplete;

		/// <summary>
		/// Appends the prefab path to the task name, e.g. path "UI/Menu" gives
		/// "_create_prefabUI/Menu", so tasks for different prefabs get distinct ids.
		/// </summary>
		public override string TaskId {
			get { return _CREATE_PREFAB_TASK + parms.PrefabPath; }
		}

		public CreatePrefabTask(PrefabLoaderParams parms, System.Action<object> onCreateComplete) : base(_CREATE_PREFAB_TASK) {
			this.parms = parms;
			Priority = 1;
			this.onCreateComplete = onCreateComplete;
			ExecutionType = TaskExecutionType.TypeCoroutine;
			// The coroutine object is created here but only runs when the scheduler executes the
			// task.
			this.taskCoroutine = ExecuteTask();
		}

		IEnumerator ExecuteTask() {
			// Waits one frame before touching the asset that Create started loading.
			yield return null;

			// The asset must be retrievable by its uid at this point; Instantiate then works on
			// whatever GetResourceByUid returns.
			UnityEngine.Object prefabResource = RL.ResourceLoader.Instance.GetResourceByUid(RL.ResourceLoaderUtils.GetResourceUid(parms.PrefabPath));
			GameObject prefabInstance = (GameObject)UnityEngine.Object.Instantiate(prefabResource);
			UnityEngine.Object.DontDestroyOnLoad(prefabInstance);
			// The instance is handed over inactive and kept across scene loads; activating and
			// parenting it is up to the caller.
			prefabInstance.SetActive(false);
			onCreateComplete(prefabInstance);
		}
	}
		



}
