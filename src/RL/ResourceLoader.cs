/*
 * Loads and caches Unity resources by uid, either from local Resources or from asset bundles.
 * Asynchronous loads become tasks on a shared scheduler, built by an internal factory and tracked
 * in runningRequests. A second request for the same uid therefore joins the first instead of
 * loading twice. When a task ends it calls OnLoadComplete, which caches a non-null result, runs
 * the collected callbacks and drops the running request. Unload removes a cached entry and asks
 * Unity to free unused assets.
 */
namespace RL
{
  using ABM;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using UnityEngine;

  public class ResourceLoader
  {
    #region Singleton
    private static ResourceLoader instance = null;
    /// <summary>
    /// Created on first access. The constructor fetches the load scheduler at that point, so
    /// TaskSchedulerManager must already be usable.
    /// </summary>
    public static ResourceLoader Instance
    {
      get
      {
        if (instance == null)
        {
          instance = new ResourceLoader();
        }
        return instance;
      }
    }

    private ResourceLoader()
    {
      resources = new Dictionary<string, UnityEngine.Object>(_RL_INITIAL_RESOURCE_CAPACITY);
      runningRequests = new Dictionary<string, ResourceRequest>(_RL_INITIAL_REQUESTS_CAPACITY);

      loadScheduler = TaskSchedulerManager.Instance.GetSchedulerById(_RL_SCHEDULER_ID, true);
      taskFactory = new InternalTaskFactory();
    }
    #endregion

    #region Constantes
    /// <summary>
    /// Fixed id under which the constructor fetches the load scheduler.
    /// </summary>
    private const int _RL_SCHEDULER_ID = 5371;
    private const int _RL_INITIAL_RESOURCE_CAPACITY = 256;
    private const int _RL_INITIAL_REQUESTS_CAPACITY = 64;
    /// <summary>
    /// Task type keys for the factory; each key is also the prefix of its task ids.
    /// </summary>
    public const string _RL_TASK_LOAD_LOCAL = "rl_loadlocal";
    public const string _RL_TASK_LOAD_BUNDLE = "rl_loadbundle";
    #endregion

    #region Load errors
    /// <summary>
    /// Result of an asynchronous Load: joined a running request, queued a new task, or found the
    /// resource already cached.
    /// </summary>
    public enum LoadError
    {
      LoadAppend = 0,
      LoadScheduled = 1,
      AlreadyLoaded = 2,
    }
    #endregion

    #region Load options
    /// <summary>
    /// Values the loaders pass where a priority or a bundle id goes. None is 0, the default priority
    /// and the bundle id of local resources. LoadSilently is a load with no callback whose resource a
    /// task of priority 1 on the same scheduler reads afterwards, so the load is queued ahead of it.
    /// </summary>
    public static class LoadOptions
    {
      public const int None = 0;
      public const int LoadSilently = 2;
    }
    #endregion

    #region States vars
    /// <summary>
    /// Finished resources keyed by uid; it never holds null values.
    /// </summary>
    private Dictionary<string, UnityEngine.Object> resources;
    /// <summary>
    /// Requests whose task is still running, keyed by uid. An entry lives from scheduling until
    /// OnLoadComplete.
    /// </summary>
    private Dictionary<string, ResourceRequest> runningRequests;
    private TaskScheduler loadScheduler;
    private InternalTaskFactory taskFactory;
    #endregion

    #region Public load/unload methods
    /// <summary>
    /// A cached uid returns AlreadyLoaded without invoking the request's callback, so the caller
    /// then reads it with GetResourceByUid. A uid that is still loading gets its task raised to the
    /// new priority and the callback appended. Otherwise a new task is queued. Example: two calls
    /// for the same bundle resource before it finishes return LoadScheduled and then LoadAppend,
    /// and both callbacks run once with the same object.
    /// </summary>
    public LoadError Load(LoadRequest request, int priority = 0)
    {
      if (IsLoaded(request.ResourceUid))
      {
        return LoadError.AlreadyLoaded;
      }
      else if (LoadRequestExists(request.ResourceUid))
      {
        RaiseRequestPriority(request, priority);
        LoadRequestAppend(request);
        return LoadError.LoadAppend;
      }

      ScheduleLoadRequest(request, priority);
      return LoadError.LoadScheduled;
    }

    /// <summary>
    /// Loads synchronously from Resources. Going through OnLoadComplete also finishes any running
    /// asynchronous request for the same uid, so its callbacks fire now; when that task ends later,
    /// its result is not cached again because the uid is present. Returns null when nothing is
    /// found or the object is not a TResource.
    /// </summary>
    public TResource Load<TResource>(string localResourceName)
      where TResource : class
    {
      string resourceUid = ResourceLoaderUtils.GetResourceUid(localResourceName);

      if (!IsLoaded(resourceUid))
      {
        UnityEngine.Object resource = Resources.Load(localResourceName);
        if (resource != null)
        {
          OnLoadComplete(resourceUid, resource);
        }
      }

      return GetResourceByUid(resourceUid) as TResource;
    }

    public bool IsLoaded(string resourceUid)
    {
      return resources.ContainsKey(resourceUid);
    }

    public UnityEngine.Object GetResourceByUid(string resourceUid)
    {
      if (resources.ContainsKey(resourceUid))
      {
        return resources[resourceUid];
      }
      return null;
    }

    public void UnloadByName(string resourceName, Type resourceType)
    {
      Unload(ResourceLoaderUtils.GetResourceUid(resourceName), resourceType);
    }

    public void UnloadByName(string resourceName, int assetBundleId, Type resourceType)
    {
      Unload(ResourceLoaderUtils.GetResourceUid(resourceName, assetBundleId), resourceType);
    }

    public void Unload(LoadRequest request, Type resourceType)
    {
      Unload(request.ResourceUid, resourceType);
    }

    /// <summary>
    /// Does nothing for uids that are not cached, including ones still loading.
    /// </summary>
    public void Unload(string resourceUid, Type resourceType)
    {
      if (IsLoaded(resourceUid))
      {
        RemoveResourceFromCache(resourceUid, resourceType);
      }
    }
    #endregion

    #region Core
    private RLLoadLocalTask BuildLoadLocalTask(ResourceRequest request)
    {
      RLLoadLocalTask task = (RLLoadLocalTask)taskFactory.New(_RL_TASK_LOAD_LOCAL, request);
      task.OnLoadComplete = OnLoadComplete;
      return task;
    }

    private RLLoadBundleTask BuildLoadBundleTask(ResourceRequest request)
    {
      RLLoadBundleTask task = (RLLoadBundleTask)taskFactory.New(_RL_TASK_LOAD_BUNDLE, request);
      task.OnLoadComplete = OnLoadComplete;
      return task;
    }

    /// <summary>
    /// The request is registered before its task is queued, so a repeat Load during loading finds
    /// it and appends instead of scheduling again.
    /// </summary>
    private void ScheduleLoadRequest(LoadRequest loadRequest, int priority = 0)
    {
      ResourceRequest request = new ResourceRequest(loadRequest);
      runningRequests.Add(request.ResourceUid, request);

      SchedulerTask loadTask = null;
      if (request.RequestType == ReqType.Local) {
        loadTask = BuildLoadLocalTask(request);
      } else if (request.RequestType == ReqType.Bundle) {
        loadTask = BuildLoadBundleTask(request);
      }
            
      if (loadTask != null)
      {
        loadTask.Priority = priority;
        loadScheduler.Enqueue(loadTask);
      }
    }

    /// <summary>
    /// Null results are not cached, so a failed load can be requested again. An already cached uid
    /// keeps its resource.
    /// </summary>
    private void AddResourceToCache(string resourceUid, UnityEngine.Object resource)
    {
      if(resource != null && !resources.ContainsKey(resourceUid))
      {
        resources.Add(resourceUid, resource);
      }
    }

    /// <summary>
    /// Only assets other than GameObjects and ScriptableObjects go through Resources.UnloadAsset,
    /// which Unity does not accept for GameObjects. Every entry is then removed, and
    /// Resources.UnloadUnusedAssets frees whatever nothing references.
    /// </summary>
    private void RemoveResourceFromCache(string resourceUid, Type resourceType)
    {
      // By default unload all assets from app
      // GameObjects / Default prefabs should not be destroy
      if(resources[resourceUid] is GameObject || resources[resourceUid] is ScriptableObject)
      {
        // Do nothing
      }
      else
      {
        Resources.UnloadAsset(resources[resourceUid]);
      }
      
      resources[resourceUid] = null;
      resources.Remove(resourceUid);      
      Resources.UnloadUnusedAssets();
    }

    private bool LoadRequestExists(string resourceUid)
    {
      return runningRequests.ContainsKey(resourceUid);
    }

    private void LoadRequestAppend(LoadRequest request)
    {
      runningRequests[request.ResourceUid].OnLoadComplete += request.OnLoadComplete;
    }

    /// <summary>
    /// Finds the running task by the id its factory converter rebuilds, the type prefix plus the
    /// resource name, and applies the new priority with the Raise option.
    /// </summary>
    private void RaiseRequestPriority(LoadRequest request, int priority)
    {
      ResourceRequest resourceRequest = runningRequests[request.ResourceUid];
      string taskUid = taskFactory.GetTaskId(request.RequestType == ReqType.Local ? _RL_TASK_LOAD_LOCAL : _RL_TASK_LOAD_BUNDLE, resourceRequest);
      loadScheduler.SetTaskPriority(taskUid, priority, TaskScheduler.PriorityOption.Raise);
    }
    #endregion

    #region Behavior callbacks
    /// <summary>
    /// Caches before running the callbacks, so they can read the resource by uid. A null result is
    /// passed to the callbacks but not cached. The running request is removed either way, so the
    /// uid can be requested again.
    /// </summary>
    private void OnLoadComplete(string resourceUid, UnityEngine.Object resource)
    {
      AddResourceToCache(resourceUid, resource);

      if (LoadRequestExists(resourceUid))
      {
        ResourceRequest resourceRequest = runningRequests[resourceUid];
        resourceRequest.OnComplete(resource);
        runningRequests.Remove(resourceUid);
      }
    }
    #endregion

    #region Factory
    /// <summary>
    /// Maps a task type key to a create function and to a function that rebuilds the same task's id
    /// from a request. Register throws on a repeated key; New and GetTaskId throw on an unknown
    /// one.
    /// </summary>
    private class InternalTaskFactory
    {
      private Dictionary<string, Func<string, ResourceRequest, SchedulerTask>> register;
      private Dictionary<string, Func<ResourceRequest, string>> converters;
      private const int _INITIAL_REGISTER_CAPACITY = 16;

      public InternalTaskFactory()
      {
        register = new Dictionary<string, Func<string, ResourceRequest, SchedulerTask>>(_INITIAL_REGISTER_CAPACITY);
        converters = new Dictionary<string, Func<ResourceRequest, string>>(_INITIAL_REGISTER_CAPACITY);

        Register(_RL_TASK_LOAD_LOCAL, RLLoadLocalTask.Create, RLLoadLocalTask.GetUniqueId);
        Register(_RL_TASK_LOAD_BUNDLE, RLLoadBundleTask.Create, RLLoadBundleTask.GetUniqueId);
      }

      public void Register(string taskType, Func<string, ResourceRequest, SchedulerTask> createFunction, Func<ResourceRequest, string> convertFunction)
      {
        register.Add(taskType, createFunction);
        converters.Add(taskType, convertFunction);
      }

      public SchedulerTask New(string taskType, ResourceRequest request)
      {
        return register[taskType](taskType, request);
      }

      public string GetTaskId(string taskType, ResourceRequest request)
      {
        return converters[taskType](request);
      }
    }
    #endregion

    #region LoadFromLocalResource Task
    /// <summary>
    /// Loads from Resources as a coroutine that yields once before calling Resources.Load, so the
    /// load does not happen in the step where the task starts.
    /// </summary>
    public class RLLoadLocalTask : SchedulerTask
    {
      private ResourceRequest request;
      /// <summary>
      /// Set by BuildLoadLocalTask and must be assigned before the coroutine reaches its load.
      /// </summary>
      public System.Action<string, UnityEngine.Object> OnLoadComplete;

      private RLLoadLocalTask(string taskName, ResourceRequest request)
        : base(taskName)
      {
        this.request = request;

        ExecutionType = TaskExecutionType.TypeCoroutine;
        taskCoroutine = Run_LoadFromLocalResources();
      }

      public static RLLoadLocalTask Create(string taskName, ResourceRequest request)
      {
        return new RLLoadLocalTask(taskName, request);
      }

      /// <summary>
      /// The id is the type prefix plus the resource name, so RaiseRequestPriority can find the
      /// queued task from a request alone.
      /// </summary>
      public static string GetUniqueId(ResourceRequest request)
      {
        return _RL_TASK_LOAD_LOCAL + request.ResourceName;
      }

      public override string TaskId
      {
        get { return GetUniqueId(request); }
      }

      private System.Collections.IEnumerator Run_LoadFromLocalResources()
      {
        yield return null;

        UnityEngine.Object resource = Resources.Load(request.ResourceName);

        OnLoadComplete(request.ResourceUid, resource);
      }
    }
    #endregion

    #region LoadFromAssetBundle Task
    /// <summary>
    /// Loads through AssetBundlesManager as an async task that finishes only when the bundle
    /// manager calls back with a result or an error.
    /// </summary>
    public class RLLoadBundleTask : SchedulerTask
    {
      private ResourceRequest request;
      public System.Action<string, UnityEngine.Object> OnLoadComplete;
      System.Action endExecution;

      private RLLoadBundleTask(string taskName, ResourceRequest request)
        : base(taskName)
      {
        this.request = request;

        ExecutionType = TaskExecutionType.TypeAsync;
        taskAsyncRoutine = Run_LoadFromAssetBundle;
      }

      public static RLLoadBundleTask Create(string taskName, ResourceRequest request)
      {
        return new RLLoadBundleTask(taskName, request);
      }

      public static string GetUniqueId(ResourceRequest request)
      {
        return _RL_TASK_LOAD_BUNDLE + request.ResourceName;
      }

      public override string TaskId
      {
        get { return GetUniqueId(request); }
      }

      private void Run_LoadFromAssetBundle(System.Action endExecution)
      {
        ABM.LoadRequest loadRequest;

        this.endExecution = endExecution;

        // A null or empty path selects the request built from bundle id, name and type only;
        // otherwise the path and version are passed too.
        if (string.IsNullOrEmpty(request.AssetBundlePath))
        {
          loadRequest = AssetBundlesUtils.BuildLoadRequest
                        (
                            request.AssetBundleID,
                            request.ResourceName,
                            request.ResourceType,
                            OnLoadResourceComplete,
                            OnLoadResourceError
                        );
        }
        else
        {
          loadRequest = AssetBundlesUtils.BuildLoadRequest
                      (
                          request.AssetBundleID,
                          request.ResourceName,
                          request.ResourceType,
                          request.AssetBundlePath,
                          request.AssetBundleVersion,
                          OnLoadResourceComplete,
                          OnLoadResourceError
                      );
        }

        AssetBundlesManager.Instance.Load(loadRequest);
      }

      private void OnLoadResourceComplete(int assetBundleId, string resourceName, UnityEngine.Object resource)
      {
        OnLoadEnd(resource);
      }

      /// <summary>
      /// An error is reported as a null resource, which the loader passes to the callbacks without
      /// caching.
      /// </summary>
      private void OnLoadResourceError(int assetBundleId, string resourceName, string error)
      {
        OnLoadEnd(null);
      }

      /// <summary>
      /// Reports the result before calling endExecution, so the callbacks have run by the time the
      /// scheduler sees the task finish.
      /// </summary>
      private void OnLoadEnd(UnityEngine.Object resource)
      {
        OnLoadComplete(request.ResourceUid, resource);
        endExecution();
      }
    }
    #endregion
  }
}
