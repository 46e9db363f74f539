using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Owns one storage per registered resource type and runs every create, destroy and flush as a task
/// on a single scheduler, so loader work for these resources happens in queue order by priority.
/// </summary>
public class ResourceManager
{
    public enum BaseRequestType
    {
        Create,
        Destroy,
        Flush
    }

    public enum SelectOptions
    {
        All,
        Oldest,
        Latest
    }

    public enum UnloadOptions
    {
        None,
        LastInStorage,
        LastWithParam,
        FirstInStorage,
        FLUSH,
        DONT_UNLOAD_RESOURCES,
    }

    public const string _RM_CREATE_TASK = "ResourceManager_create_";
    public const string _RM_DESTROY_TASK = "ResourceManager_destroy_";
    public const string _RM_FLUSH_TASK = "ResourceManager_flush_";

    /// <summary>
    /// Lower numbers are assumed to run first, so creates go ahead of flushes and flushes ahead of
    /// destroys when several are queued at once.
    /// </summary>
    protected const int _RM_DEFAULT_CREATE_PRIORITY = 1;
    protected const int _RM_DEFAULT_FLUSH_PRIORITY = 2;
    protected const int _RM_DEFAULT_DESTROY_PRIORITY = 3;

    protected TaskScheduler taskScheduler;
    private Dictionary<int, ResourceStorage> resourceStorage;

    private int internalUidCounter;
    private Dictionary<string, BaseRequest> runningRequests;

    // temporary use vars
    List<object> objectList = new List<object>();
    List<BaseResourceParams> paramsList = new List<BaseResourceParams>();

    #region PUBLIC ABSTRACT AND VIRTUAL METHODS

    public ResourceManager()
    {
        this.resourceStorage = new Dictionary<int, ResourceStorage>();
        this.runningRequests = new Dictionary<string, BaseRequest>();
        this.taskScheduler = TaskSchedulerManager.Instance.GetSchedulerById(999, true, false);
    }

    /// <summary>
    /// Builds a unique identifier to use internally in the RM implementation of storage, to that every time a request is made internal resources can differenciate
    /// bettwen them even if both have the same type and public key
    /// </summary>
    /// <param name="baseParam"> the param request use to generate the unique identifier</param>
    /// <returns>thge unique identifier</returns>
    private string GenerateInternalUID(BaseResourceParams baseParam)
    {
        string publicKey = baseParam.GetUniqueId();
        // The counter only grows, so two requests with the same public key still get distinct ids,
        // e.g. key "ball_red" gives "ball_red#1" and then "ball_red#2".
        return publicKey + "#" + ++internalUidCounter;
    }

    /// <summary>
    /// Registers a new type of internal resource to be stored, this enables the public methods to build the destroy and create requests that this RM will enqueue to its scheduler
    /// </summary>
    /// <param name="resourceType">a unique process agnostic resource type identifier</param>
    /// <param name="loader">a resource loader in charge of the building and destruction of the resource</param>
    /// <param name="maxAmount">the maximum amount of instances of this resource that can be in storage at the same time</param>
    public void RegisterStorage(int resourceType, IResourceLoader loader, int maxAmount)
    {
        // Zero or a negative limit means unlimited, so RecycleStorage never triggers for that
        // type. Registering the same type twice throws from Dictionary.Add.
        ResourceStorage stor = new ResourceStorage(resourceType, loader, maxAmount <= 0 ? int.MaxValue : maxAmount);
        this.resourceStorage.Add(resourceType, stor);
    }


    #region request and task builders

    /// <summary>
    /// Creates a CreateTask object with a specific priority that can be scheduled to this RM's scheduler
    /// </summary>
    /// <param name="request"> a CreateRequest object with all the info need to build the task</param>
    /// <returns>A CreateTask object schedulable in a scheduler manager</returns>
    private CreateTask BuildCreateTask(CreateRequest request)
    {
        CreateTask task = CreateTask.Create();
        task.Priority = _RM_DEFAULT_CREATE_PRIORITY;
        task.Request = request;
        return task;
    }

    /// <summary>
    /// Creates a DestroyTask object with a specific priority that can be scheduled to this RM's scheduler
    /// </summary>
    /// <param name="request"> a DestroyRequest object with all the info need to build the task</param>
    /// <returns>A DestroyTask object schedulable in a scheduler manager</returns>
    private DestroyTask BuildDestroyTask(DestroyRequest request)
    {
        DestroyTask task = DestroyTask.Create();
        task.Priority = _RM_DEFAULT_DESTROY_PRIORITY;
        task.Request = request;
        return task;
    }

    /// <summary>
    /// Creates a FlushTask object with a specific priority that can be scheduled to this RM's scheduler
    /// </summary>
    /// <param name="request"> a FlushRequest object with all the info need to build the task</param>
    /// <returns>A FlushTask object schedulable in a scheduler manager</returns>
    private FlushTask BuildFlushTask(FlushRequest request)
    {
        FlushTask task = FlushTask.Create();
        task.Priority = _RM_DEFAULT_FLUSH_PRIORITY;
        task.Request = request;
        return task;
    }

    #endregion

    #endregion


    #region public methods

    /// <summary>
    /// Request the creation of a new resource to this RM, the resource built will be associated to the baseParam variable the method recieves and registered in a storage for future refrence
    /// </summary>
    /// <param name="baseParams">The espicification of the type of resource wanted to build</param>
    /// <param name="onFinish">An action delegate to be called once the resource has finishing building</param>
    public void Create(BaseResourceParams baseParams, Action<BaseResourceParams> onFinish)
    {
        ScheduleCreate(baseParams, onFinish);
    }

    /// <summary>
    /// Destroys an existing resource accordingly to the current selectiong option
    /// </summary>
    /// <param name="baseParams">The resource params that should be unregistered from the specified storage</param>
    /// <param name="options">The selecting option for otait the resource selecting option available are 
    ///     - All (all of the resources with that speceifc param) 
    ///     - Oldest (the one that was first loaded with that speceifc param) 
    ///     - Latest (the one lastest loaded with that speceifc param</param>
    /// <param name="onFinish">An action delegate to be called once the resource has finishing Destroying</param>
    public void Destroy(BaseResourceParams baseParams, SelectOptions options, Action<BaseResourceParams> onFinish)
    {
        // Victims are chosen now, when Destroy is called, not when the task runs, so a resource
        // created in between is never included.
        ResourceStorage stor = resourceStorage[baseParams.resourceType];
        StoredResource[] resources = stor.Get(baseParams, options);
        for (int i = 0; i < resources.Length; ++i) ScheduleDestroy(baseParams, resources[i], onFinish);
    }

    /// <summary>
    /// Request the destruction of all the resources stored for the given resource type
    /// </summary>
    public void Flush(int resourceType, Action<int> onFinish)
    {
        ScheduleFlush(resourceType, onFinish);
    }

    /// <summary>
    /// Tells the loader how much shared data it may release: LastInStorage when this is the only
    /// entry of the type, LastWithParam when it is the only entry with this public key. The counts
    /// include the resource being destroyed, hence the check against 1 rather than 0.
    /// </summary>
    private UnloadOptions GetUnloadOptions(BaseResourceParams baseParams)
    {
        if (StorageSize(baseParams.resourceType) <= 1) return UnloadOptions.LastInStorage;
        if (Get(baseParams, SelectOptions.All).Length <= 1) return UnloadOptions.LastWithParam;
        return UnloadOptions.None;
    }
    public object[] Get(int resourceType, SelectOptions selectOption = SelectOptions.All)
    {
        objectList.Clear();
        var resources = resourceStorage[resourceType].Get(selectOption);
        for(int i=0; i<resources.Length; ++i)
        {
            objectList.Add(resources[i].Instance);
        }
        return objectList.ToArray();
    }

    public object[] Get(BaseResourceParams baseParams, SelectOptions selectOption = SelectOptions.All)
    {
        objectList.Clear();
        var resources = resourceStorage[baseParams.resourceType].Get(baseParams, selectOption);
        for (int i = 0; i < resources.Length; ++i)
        {
            objectList.Add(resources[i].Instance);
        }
        return objectList.ToArray();
    }

    /// <summary>
    /// The objectList.Clear calls in the single-result getters have no effect on the result; only
    /// the storage lookup matters.
    /// </summary>
    public object GetOldest(int resourceType)
    {
        objectList.Clear();
        var resources = resourceStorage[resourceType].Get(SelectOptions.Oldest);
        if (resources.Length > 0) return resources[0].Instance;
        return null;
    }

    public object GetOldest(BaseResourceParams baseParams)
    {
        objectList.Clear();
        var resources = resourceStorage[baseParams.resourceType].Get(baseParams, SelectOptions.Oldest);
        if (resources.Length > 0) return resources[0].Instance;
        return null;
    }

    public object GetLatest(int resourceType)
    {
        objectList.Clear();
        var resources = resourceStorage[resourceType].Get(SelectOptions.Latest);
        if (resources.Length > 0) return resources[resources.Length - 1].Instance;
        return null;
    }

    public object GetLatest(BaseResourceParams baseParams)
    {
        objectList.Clear();
        var resources = resourceStorage[baseParams.resourceType].Get(baseParams, SelectOptions.Latest);
        if (resources.Length > 0) return resources[resources.Length -1].Instance;
        return null;
    }

    public object GetLatestParam(BaseResourceParams baseParams)
    {
        objectList.Clear();
        var resources = resourceStorage[baseParams.resourceType].Get(baseParams, SelectOptions.Latest);
        if (resources.Length > 0) return resources[resources.Length -1].ResourceParam;
        return null;
    }

    public BaseResourceParams[] GetAllParams(int resourceType, SelectOptions selectOption = SelectOptions.All)
    {
        paramsList.Clear();
        var resources = resourceStorage[resourceType].Get(selectOption);
        for (int i = 0; i < resources.Length; ++i)
        {
            paramsList.Add(resources[i].ResourceParam);
        }
        return paramsList.ToArray();
    }

    public BaseResourceParams GetLatestParams(int resourceType)
    {
        objectList.Clear();
        var resources = resourceStorage[resourceType].Get(SelectOptions.Latest);
        if (resources.Length > 0) return resources[resources.Length - 1].ResourceParam;
        return null;
    }

    public bool Contains(BaseResourceParams baseParams)
    {
        return resourceStorage[baseParams.resourceType].Contains(baseParams);
    }

    public int ResourceCount(BaseResourceParams baseParams)
    {
        return resourceStorage[baseParams.resourceType].ResourceCount(baseParams);
    }

    public int StorageSize(int resourceType)
    {
        return this.resourceStorage[resourceType].StorageSize;
    }

    /// <summary>
    /// Matches pending requests by type and public key, so a queued destroy for the same key also
    /// counts as loading.
    /// </summary>
    public bool Loading(BaseResourceParams baseParams)
    {
        bool loading = false;
        foreach (var req in runningRequests)
        {
            int resourceTYpe = req.Value.Params.resourceType;
            string publicUID = req.Value.Params.GetUniqueId();
            if (resourceTYpe == baseParams.resourceType && publicUID == baseParams.GetUniqueId())
            {
                loading = true;
                break;
            }
        }
        return loading;
	}
	
	#endregion
	
	#region TASK REQUEST RESULT

	/// <summary>
    /// This method is called once a create task has been executed by this RM's scheduler. It registers the resulting resource in a resource storage for future references
    /// </summary>
    /// <param name="internalUid">an internal Uid for the CreateRequest this task was assigned and is identified by</param>
    /// <param name="baseParams">the resource parameters with which the resource was built</param>
    /// <param name="resourceInstance">the actual resource object that resulted from the build operation</param>
    private void OnCreateComplete(string internalUid, BaseResourceParams baseParams, object resourceInstance)
    {
        // Registration happens before the callback so onFinish can already find the new instance
        // through Get.
        RegisterResource(baseParams, resourceInstance);
        runningRequests[internalUid].OnFinished?.Invoke(baseParams);
        runningRequests[internalUid] = null;
        runningRequests.Remove(internalUid);

        var storage = resourceStorage[baseParams.resourceType];
        // The limit is checked only after a create finishes, so storage may briefly exceed
        // MaxAmount by one until the scheduled destroys for the oldest entries complete.
        if (storage.StorageSize > storage.MaxAmount)
        {
            RecycleStorage(baseParams.resourceType);
        }
    }

    /// <summary>
    /// This method is called once a destroy task has been executed by this RM's scheduler. It unregisters the resulting resource in a resource storage for future references
    /// </summary>
    /// <param name="internalUid">an internal Uid for the DestroyRequest this task was assigned and is identified by</param>
    /// <param name="baseParams">the resource parameters with which the resource was built (to trace its type and reference)</param>
    /// <param name="resource">the StoredResource instance that is removed from storage</param>
    private void OnDestroyComplete(string internalUid, BaseResourceParams baseParams, StoredResource resource)
    {
        DeleteResource(baseParams , resource);
        runningRequests[internalUid].OnFinished?.Invoke(baseParams);

        runningRequests[internalUid] = null;
        runningRequests.Remove(internalUid);
    }
    #endregion

    #region Task Management

    /// <summary>
    /// Prepare the information for a CreateTask instance (CreateRequest) and enqueues to its scheduler
    /// </summary>
    /// <param name="baseParams">the resource parameters with which the resource was built (to trace its type and reference)</param>
    /// <param name="onFinish">An action delegate to be called once the resource has finishing building</param>
    private void ScheduleCreate(BaseResourceParams baseParams, Action<BaseResourceParams> onFinish)
    {
        ResourceStorage stor = resourceStorage[baseParams.resourceType];
        CreateRequest createReq = new CreateRequest();
        createReq.Loader = stor.Loader;
        createReq.OnCreateComplete = OnCreateComplete;
        createReq.Params = baseParams;
        createReq.PublicUid = baseParams.GetUniqueId();
        // This id keys the pending request only; RegisterResource later generates a different id
        // for the stored entry, so the two never match.
        createReq.InternalUid = GenerateInternalUID(baseParams);
        createReq.OnFinished = onFinish;
        runningRequests.Add(createReq.InternalUid, createReq);
        CreateTask task = BuildCreateTask(createReq);
        taskScheduler.Enqueue(task);
    }

    /// <summary>
    /// Prepare the information for a DestroyTask instance (DestroyRequest) and enqueues to its scheduler
    /// </summary>
    /// <param name="baseParams">the resource parameters with which the resource was built (to trace its type and reference)</param>
    /// <param name="storedResource">the StoredResource object that wa used to find a full StoredResource instance</param>
    /// <param name="onFinish">An action delegate to be called once the resource has finishing destroyed</param>
    private void ScheduleDestroy(BaseResourceParams baseParams, StoredResource storedResource, Action<BaseResourceParams> onFinish)
    {
        ResourceStorage stor = resourceStorage[baseParams.resourceType];
        DestroyRequest dstrctReq = new DestroyRequest();
        dstrctReq.Loader = stor.Loader;
        dstrctReq.OnDestroyComplete = OnDestroyComplete;
        dstrctReq.Params = baseParams;
        dstrctReq.PublicUid = storedResource.PublicUID;
        dstrctReq.InternalUid = storedResource.InternalUID;
        dstrctReq.Resource = storedResource;
        dstrctReq.OnFinished = onFinish;
        // Unload options are computed when the task runs, so entries already destroyed are no
        // longer counted.
        dstrctReq.GetUnloadOptions = GetUnloadOptions;
        // Recycling and an explicit Destroy can target the same stored entry; only the first
        // request is tracked and enqueued, later callers are added to its callback.
        if (runningRequests.ContainsKey(dstrctReq.InternalUid))
        {
            runningRequests[dstrctReq.InternalUid].OnFinished += onFinish;
            return;
        }
        runningRequests.Add(dstrctReq.InternalUid, dstrctReq);

        DestroyTask task = BuildDestroyTask(dstrctReq);
        taskScheduler.Enqueue(task);
    }

    private void ScheduleFlush(int resourceType, Action<int> onFinish)
    {
        ResourceStorage stor = resourceStorage[resourceType];
        FlushRequest rqst = new FlushRequest();
        rqst.Loader = stor.Loader;
        rqst.resourceType = resourceType;
        rqst.OnFlushComplete = onFinish;
        // The flush reads storage live on every step instead of taking a snapshot, so entries
        // added while it runs are flushed too.
        rqst.GetStoredResources = stor.Get;
        rqst.RemoveFromStorage = DeleteResource;
        rqst.GetUnloadOptions = GetUnloadOptions;
        FlushTask task = BuildFlushTask(rqst);
        taskScheduler.Enqueue(task);
    }
    #endregion

    #region resource storage managment

    /// <summary>
    /// Adds a resource to the storage registration dictionary
    /// </summary>
    /// <param name="baseParams">the resource parameters with which the resource was built (to trace its type and reference)</param>
    /// <param name="resourceInstance">the resource that resulted in building, it is the actual resource and will be in storage</param>
    private void RegisterResource(BaseResourceParams baseParams, object resourceInstance)
    {
        string internalUid = GenerateInternalUID(baseParams);
        resourceStorage[baseParams.resourceType].Add(internalUid, baseParams, resourceInstance);
    }


    /// <summary>
    /// Removes a resource from the storage registration dictionary
    /// </summary>
    /// <param name="baseParams">the resource parameters with which the resource was built (to trace its type and reference)</param>
    /// <param name="resource">The storedResource instance linked to the actual resource in the storage dictionary, the actual resource instance</param>
    private void DeleteResource(BaseResourceParams baseParams, StoredResource resource)
    {
        resourceStorage[baseParams.resourceType].Remove(resource.InternalUID);
    }

    /// <summary>
    /// This method is for debugging purpose and responsible of count the total existing/running requests by request type (CREATE OR DESTROY)
    /// </summary>
    /// <param name="resourceType">the resource type corresponding to the requests of interest</param>
    /// <param name="runningCreateReqs">a reference to an int where the total amount of CREATE requests will be stored</param>
    /// <param name="runningDestroyReqs">a reference to an int where the total amount of DESTROY requests will be stored</param>
    private void GetRunningRequestCountByType(int resourceType, ref int runningCreateReqs, ref int runningDestroyReqs)
    {
        foreach (var req in runningRequests)
        {
            if (req.Value.Params.resourceType == resourceType)
            {
                if (req.Value.RequestType == BaseRequestType.Create) runningCreateReqs++;
                else runningDestroyReqs++;
            }
        }
    }

    /// <summary>
    /// Looks in a resource storage for reference, and destroys them. Only the Oldest option is handled, All and Latest only log a warning
    /// </summary>
    /// <param name="resourceType">The type of resource storage this should operate on</param>
    /// <param name="select">
    ///     the select options for the specified storage, available options are 
    ///     - All (all of them)
    ///     - Oldest (first ones in the list) 
    ///     - Latest (lastest ones in the list)
    /// </param>
    /// <param name="slot">the amount of instances to destroy</param>
    public void FreeStorageSpace(int resourceType, SelectOptions select, int slot = 0)
    {
        ResourceStorage resStorage = resourceStorage[resourceType];
        StoredResource[] resources = resStorage.Get(SelectOptions.All);

        if(select == SelectOptions.All)
        {
            Debug.LogWarning("Resourcemanager.FreeStorageSpace [All]: not yet implemented!");
        }
        else if (select == SelectOptions.Latest)
        {
            Debug.LogWarning("Resourcemanager.FreeStorageSpace [Latest]: not yet implemented!");
        }
        else
        {
            // Entries come in creation order, so indexing from the start picks the oldest entries,
            // up to slot of them; a slot of 0 schedules nothing.
            int end = Mathf.Min(slot, resources.Length);
            for (int i = 0; i < end ; ++i)
            {
                ScheduleDestroy(resources[i].ResourceParam, resources[i], null);
            }
        }
    }

    /// <summary>
    /// Looks in a resource storage for references over the maximum number of instances allowed, selects the first inserted and schedules their destruction
    /// </summary>
    /// <param name="resourceType">The type of resource storage this should operate on</param>

    private void RecycleStorage(int resourceType)
    {
        ResourceStorage resStorage = resourceStorage[resourceType];
        // Creation order is kept, so the entries returned are the first ones created, exactly
        // StorageSize minus MaxAmount of them.
        StoredResource[] resources = resStorage.GetOverLimitResources();

        for(int i=0; i<resources.Length; ++i)
        {
            ScheduleDestroy(resources[i].ResourceParam, resources[i], null);
        }
    }

    #endregion
    #region AUXILIAR CLASSES
    public class CreateTask : SchedulerTask
    {
        public CreateRequest Request;
        private Action endExecution;

        /// <summary>
        /// Every task shares this base name, while TaskId appends the request id to keep each task
        /// distinct.
        /// </summary>
        private CreateTask(string taskName) : base(taskName)
        {
            ExecutionType = TaskExecutionType.TypeAsync;
            taskAsyncRoutine = ExecuteCreate;
        }

        public static CreateTask Create()
        {
            return new CreateTask(_RM_CREATE_TASK);
        }

        public override string TaskId
        {
            get
            {
                return _RM_CREATE_TASK + Request.InternalUid;
            }
        }

        private void ExecuteCreate(Action endExecution)
        {
            this.endExecution = endExecution;
            Request.Loader.Create(Request.Params, OnComplete);
        }

        /// <summary>
        /// Storage is updated before endExecution so the next queued task sees the new entry.
        /// </summary>
        private void OnComplete(object instance)
        {
            Request.OnCreateComplete(Request.InternalUid, Request.Params, instance);
            endExecution();
        }
    }

    public class DestroyTask : SchedulerTask
    {
        public DestroyRequest Request;
        private Action endExecution;

        private DestroyTask(string taskName) : base(taskName)
        {
            ExecutionType = TaskExecutionType.TypeAsync;
            taskAsyncRoutine = ExecuteDestroy;
        }

        public static DestroyTask Create()
        {
            return new DestroyTask(_RM_DESTROY_TASK);
        }

        public override string TaskId
        {
            get
            {
                return _RM_DESTROY_TASK + Request.InternalUid;
            }

        }

        private void ExecuteDestroy(Action endExecution)
        {
            this.endExecution = endExecution;
            Request.UnloadOpt = Request.GetUnloadOptions(Request.Params);
            Request.Loader.Destroy(Request.Params, Request.Resource.Instance, Request.UnloadOpt, OnComplete);
        }

        private void OnComplete()
        {
            // The stored entry is emptied first and then removed by its internal id, which Dispose
            // keeps.
            Request.Resource.Dispose();
            Request.OnDestroyComplete(Request.InternalUid, Request.Params, Request.Resource);
            endExecution();
        }
    }

    public class FlushTask : SchedulerTask
    {
        public FlushRequest Request;
        private Action endExecution;

        private FlushTask(string taskName) : base(taskName)
        {
            ExecutionType = TaskExecutionType.TypeAsync;
            taskAsyncRoutine = ExecuteFlush;
        }

        public static FlushTask Create()
        {
            return new FlushTask(_RM_FLUSH_TASK);
        }

        public override string TaskId
        {
            get
            {
                // Flush tasks are identified by type alone, so two flushes of the same type share
                // one TaskId.
                return _RM_FLUSH_TASK + Request.resourceType.ToString();
            }

        }

        private void ExecuteFlush(Action endExecution)
        {
            this.endExecution = endExecution;
            Flush();
        }

        /// <summary>
        /// Destroys one entry at a time, always the first in creation order, and starts again from
        /// the loader callback until storage is empty, which keeps each unload option matched to
        /// what remains.
        /// </summary>
        private void Flush()
        {
            StoredResource[] resources = Request.GetStoredResources(SelectOptions.All);
            if(resources != null && resources.Length > 0)
            {
                UnloadOptions unlaodOption = Request.GetUnloadOptions(resources[0].ResourceParam);
                Request.Loader.Destroy(resources[0].ResourceParam, resources[0].Instance, unlaodOption, OnDestroyComplete);
            }
            else
            {
                OnComplete();
            }
        }

        private void OnDestroyComplete()
        {
            StoredResource[] resources = Request.GetStoredResources(SelectOptions.All);
            // Assumes nothing changed storage during the loader call; the entry removed is
            // whatever is first now.
            var param = resources[0].ResourceParam;
            resources[0].Dispose();
            Request.RemoveFromStorage(param, resources[0]);
            Flush();
        }

        private void OnComplete()
        {
            Request.OnFlushComplete?.Invoke(Request.resourceType);
            // Asset unload and a full GC run only once, after the last entry is gone, rather than
            // per resource.
            Resources.UnloadUnusedAssets();
            GC.Collect();
            endExecution();
        }
    }

    public class BaseRequest
    {
        public readonly BaseRequestType RequestType;
        public string InternalUid;
        public string PublicUid;
        public IResourceLoader Loader;
        public BaseResourceParams Params;
        public Action<BaseResourceParams> OnFinished;

        public BaseRequest(BaseRequestType requestType)
        {
            this.RequestType = requestType;
        }

        /// <summary>
        /// These finalizers only clear fields; they run on the GC thread and release nothing on
        /// their own.
        /// </summary>
        ~BaseRequest()
        {
            Loader = null;
            Params = null;
            OnFinished = null;
        }
    }


    public class CreateRequest : BaseRequest
    {
        public Action<string, BaseResourceParams, object> OnCreateComplete;

        public CreateRequest() : base(BaseRequestType.Create)
        {
        }

        ~CreateRequest()
        {
            OnCreateComplete = null;
        }
    }


    public class DestroyRequest : BaseRequest
    {
        public StoredResource Resource;
        public Action<string, BaseResourceParams, StoredResource> OnDestroyComplete;
        public UnloadOptions UnloadOpt;
        public Func<BaseResourceParams, UnloadOptions> GetUnloadOptions;
        public DestroyRequest() : base(BaseRequestType.Destroy)
        {
        }

        ~DestroyRequest()
        {
            Resource = null;
            OnDestroyComplete = null;
        }
    }

    public class FlushRequest : BaseRequest
    {
        public Action<int> OnFlushComplete;
        public Func<SelectOptions, StoredResource[]> GetStoredResources;
        public Action<BaseResourceParams, StoredResource> RemoveFromStorage;
        public Func<BaseResourceParams, UnloadOptions> GetUnloadOptions;
        public int resourceType;



        public FlushRequest() : base(BaseRequestType.Flush)
        {

        }

        ~FlushRequest()
        {
            OnFlushComplete = null;
        }
    }

    public class StoredResource
    {
        public readonly string InternalUID;
        BaseResourceParams resourceParam;
        object ObjectInstance;

        public StoredResource(string internalUid, BaseResourceParams baseParams , object instance)
        {
            this.InternalUID = internalUid;
            // The params are cloned so later changes to the caller's object cannot change this
            // entry's public key.
            this.resourceParam = baseParams.Clone();
            this.ObjectInstance = instance;
        }

        public string PublicUID { get { return resourceParam.GetUniqueId(); } }
        public object Instance { get { return ObjectInstance; } }
        public BaseResourceParams ResourceParam { get { return resourceParam; } }

        public void Dispose()
        {
            ObjectInstance = null;
            resourceParam = null;
        }

        ~StoredResource()
        {
            Dispose();
        }
    }

    private class ResourceStorage
    {
        public readonly int ResourceType;
        public readonly IResourceLoader Loader;
        public readonly int MaxAmount;
        /// <summary>
        /// creationList keeps insertion order for Oldest and Latest, while storage gives lookup by
        /// id; Add and Remove must change both together.
        /// </summary>
        public List<string> creationList;
        public Dictionary<string, StoredResource> storage;

        List<StoredResource> resourceList = new List<StoredResource>();

        public ResourceStorage(int resourceType, IResourceLoader loader, int maxAmount)
        {
            this.ResourceType = resourceType;
            this.Loader = loader;
            this.MaxAmount = maxAmount;
            this.creationList = new List<string>();
            this.storage = new Dictionary<string, StoredResource>();
        }

        public void Add(string internalUid, BaseResourceParams baseParams, object instance)
        {
            StoredResource instAndParams = new StoredResource(internalUid, baseParams, instance);
            this.creationList.Add(internalUid);
            this.storage.Add(internalUid, instAndParams);
        }

        public void Remove(BaseResourceParams baseParams, SelectOptions options)
        {
            if(options == SelectOptions.Oldest)
            {
                Remove(creationList[0]);
            }
            else if(options == SelectOptions.Latest)
            {
                Remove(creationList[creationList.Count - 1]);
            }
            else if (options == SelectOptions.All)
            {
                Debug.LogWarning("RemoveOptions.All not yet implemented");
            }
        }

        public void Remove(string internalUid)
        {
            int indx = creationList.IndexOf(internalUid);
            // An id not present gives index -1 and RemoveAt throws, so each entry can be removed
            // only once.
            creationList.RemoveAt(indx);
            this.storage[internalUid] = null;
            this.storage.Remove(internalUid);
        }

        public string[] GetInternalUid(BaseResourceParams baseParams)
        {
            return null;
        }

        public StoredResource[] Get(SelectOptions options)
        {
            resourceList.Clear();
            if(options == SelectOptions.Oldest)
            {
                if (creationList.Count > 0)
                {
                    string oldest = creationList[0];
                    resourceList.Add(storage[oldest]);
                }
            }
            else if(options == SelectOptions.Latest)
            {
                if (creationList.Count > 0)
                {
                    string latest = creationList[creationList.Count-1];
                    resourceList.Add(storage[latest]);
                }
            }
            else if(options == SelectOptions.All)
            {
                for(int i=0; i<creationList.Count; ++i)
                {
                    string uid = creationList[i];
                    resourceList.Add(storage[uid]);
                }
            }
            return resourceList.ToArray();
        }

        public StoredResource[] Get(BaseResourceParams baseParams, SelectOptions options)
        {
            resourceList.Clear();

            // Scanning from the end and overwriting on each match leaves the first match in
            // creation order, so the result holds at most one item, the oldest.
            if (options == SelectOptions.Oldest)
            {
                for (int i = creationList.Count -1; i >=0 ; --i)
                {
                    string uid = creationList[i];
                    if(storage[uid].PublicUID == baseParams.GetUniqueId())
                    {
                        resourceList.Clear();
                        resourceList.Add(storage[uid]);
                    }
                }
            }
            else if (options == SelectOptions.Latest)
            {
                // Scanning forward and overwriting leaves the last match, the newest entry with
                // this key.
                for (int i = 0; i < creationList.Count; ++i)
                {
                    string uid = creationList[i];
                    if (storage[uid].PublicUID == baseParams.GetUniqueId())
                    {
                        resourceList.Clear();
                        resourceList.Add(storage[uid]);
                    }
                }
            }
            else if (options == SelectOptions.All)
            {
                for (int i = 0; i < creationList.Count; ++i)
                {
                    string uid = creationList[i];
                    if (storage[uid].PublicUID == baseParams.GetUniqueId())
                    {
                        resourceList.Add(storage[uid]);
                    }
                }
            }
            return resourceList.ToArray();
        }

        public bool Contains(BaseResourceParams baseParams)
        {
            for (int i = 0; i < creationList.Count; ++i)
            {
                string uid = creationList[i];
                if (storage[uid].PublicUID == baseParams.GetUniqueId())
                {
                    return true;
                }
            }
            return false;
        }

        public int ResourceCount(BaseResourceParams baseParams)
        {
            int amount = 0;
            for (int i = 0; i < creationList.Count; ++i)
            {
                string uid = creationList[i];
                if (storage[uid].PublicUID == baseParams.GetUniqueId())
                {
                    amount++;
                }
            }
            return amount;
        }

        public StoredResource[] GetOverLimitResources()
        {
            resourceList.Clear();
            if (creationList.Count > MaxAmount)
            {
                for(int i=0; i<(creationList.Count - MaxAmount); ++i)
                {
                    string uid = creationList[i];
                    resourceList.Add(storage[uid]);
                }
            }
            return resourceList.ToArray();
        }

        public int StorageSize
        {
            get { return storage.Count; }
        }
    }

    #endregion
}
