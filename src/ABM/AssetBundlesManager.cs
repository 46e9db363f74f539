using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace ABM {

    /// <summary>
    /// Asset bundles manager. Use this class to manage everything about asset bundle, such as download and load resources and caching the assetbundle.
    /// </summary>
    public class AssetBundlesManager {
        // private const
        private const int _ABM_SCHEDULER_ID = 1337;

        /// <summary>
        /// Bundles are kept in a dictionary keyed by id; this is only its starting capacity and
        /// does not limit how many bundles can be cached.
        /// </summary>
        private const int _BUNDLE_CACHE_INITIAL_CAPACITY = 32;

        /// <summary>
        /// Priorities order the queue: download (400) is higher than load (200), which is higher
        /// than unload and clear cache (100). A load queued with auto-download therefore runs after
        /// its download, and an auto-unload runs after its loads.
        /// </summary>
        private const int _ABM_LOW_ENQUEUE_PRIORITY = 100;

        private const int _ABM_DEFAULT_ENQUEUE_PRIORITY = 200;

        private const int _ABM_HIGH_ENQUEUE_PRIORITY = 300;

        private const int _ABM_VERYHIGH_ENQUEUE_PRIORITY = 400;

        // public const
        public const string _ABM_TASK_DOWNLOAD = "abm_download";

        public const string _ABM_TASK_LOAD = "abm_load";

        public const string _ABM_TASK_UNLOAD = "abm_unload";

        public const string _ABM_TASK_CLEAR_CACHE = "abm_clear_cache";

        // ENUM
        public enum ABMError {
            /// <summary>
            /// Returned by the scheduling calls, so a caller can tell a freshly queued request from
            /// one that was skipped.
            /// </summary>
            NoError,
            AssetBundleAlreadyCached,
            RequestAlreadyEnqueued
        }

        /// <summary>
        /// AutoUnloadCompressed frees only the bundle's compressed data. AutoUnloadAllObjects also
        /// destroys the objects already loaded from it.
        /// </summary>
        public enum UnloadOptions {
            AutoUnloadCompressed,
            AutoUnloadAllObjects
        }

        // Callbacks declaration
        public event Action<int> OnDownloadComplete;

        public event Action<int, string> OnDownloadError;

        public event Action<int, float> OnDownloadProgress;

        public event Action OnCleanSystemCache;

        public event Action<int, bool> OnUnload;

        public event Action<int, string, UnityEngine.Object> OnLoadComplete;

        public event Action<int, string, string> OnLoadError;

        // Singleton instance
        private static AssetBundlesManager instance;

        // Factory per gestire le schedulazioni
        private InternalTaskFactory taskFactory = new InternalTaskFactory();

        // scheduler dei task
        private TaskScheduler taskScheduler;

        // cache dei bundle in memoria
        private Dictionary<int, AssetBundle> assetBundles;

        // Cache per i callback di load. Da analizzare.
        private Dictionary<string, CallbackSet> resourceLoadCallbackSet = new Dictionary<string, CallbackSet>();


        /// <summary>
        /// Initializes a new instance of the <see cref="AssetBundlesManager"/> class.
        /// </summary>
        /// <param name="cacheInitialCapacity">Cache initial capacity.</param>
        private AssetBundlesManager(int cacheInitialCapacity) {
            // The in-memory bundle cache. A bundle gets an entry only after a successful download
            // and loses it only through an unload task.
            assetBundles = new Dictionary<int, AssetBundle>(cacheInitialCapacity);

            if (!TaskSchedulerManager.Instance.SchedulerExists(_ABM_SCHEDULER_ID)) {
                taskScheduler = TaskSchedulerManager.Instance.GetSchedulerById(_ABM_SCHEDULER_ID, true);
            }
        }

        #region Singleton Instance
        /// <summary>
        /// Created lazily on first access. The getter has no locking, so it is meant to be used
        /// from the main thread.
        /// </summary>
        public static AssetBundlesManager Instance {
            get {
                if (instance == null) {
                    instance = new AssetBundlesManager(_BUNDLE_CACHE_INITIAL_CAPACITY);
                }
                return instance;
            }
        }
        #endregion

        #region Schedulers
        /// <summary>
        /// Use the scheduler to download an asset bundle. This can be an async call and the result is an AssetBundle.
        /// </summary>
        /// <param name="request">Download request to enqueue.</param>
        /// <returns>NoError if no error occurred, otherwise see ABMError.</returns>
        public ABMError Download(DownloadRequest request) {
            return ScheduleAssetBundleDownload(request);
        }

        /// <summary>
        /// Use this method to load a resource from an AssetBundle using the scheduler. This can be an async call and the result is the object loaded from the bundle.
        /// </summary>
        /// <param name="request">Load request to enqueue.</param>
        /// <returns>NoError if no error occurred, otherwise see ABMError.</returns>
        public ABMError Load(LoadRequest request) {
            return ResourceLoadAsync(request);
        }

        /// <summary>
        /// Use this method to unload an asset bundle using the scheduler.
        /// </summary>
        /// <param name="assetBundleId">Identifier of the asset bundle to unload.</param>
        /// <param name="compressedDataOnly">Unload options: decide if you want to unload only compressed data or both, compressed data and all loaded object loaded from the 'AssetBundle'.
        ///     Use 'true' to free only compressed data or 'false' to free everything.</param>
        public ABMError Unload(int assetBundleId, bool compressedDataOnly) {
            UnloadRequest request = new UnloadRequest();
            request.assetBundleId = assetBundleId;
            // true maps to AutoUnloadCompressed. The unload task id includes this option, so two
            // unloads of one bundle with different options are both queued.
            request.unloadOption = (compressedDataOnly == true) ? UnloadOptions.AutoUnloadCompressed : UnloadOptions.AutoUnloadAllObjects;
            return ScheduleUnload(request);
        }


        /// <summary>
        /// Use this method to clean the system cache.
        /// </summary>
        public ABMError CleanSystemCache() {
            ClearCacheRequest request = new ClearCacheRequest();
            // The public path always uses the coroutine variant, which waits for Caching.ready
            // before cleaning.
            request.immediate = false;
            return ScheduleCleanSystemCache(request);
        }
        #endregion

        #region unload tools
        /// <summary>
        /// Use this method to clean the internal cache of the asset bundle manager.
        /// </summary>
        public void CleanInternalCache() {
            Debug.LogWarning("CleanInternalCache: not yet implemented, please clean internal cache manually using 'Unload'.");
        }
        #endregion

        #region Cache check
        /// <summary>
        /// Use this method to check if an AssetBundle is cached in memory.
        /// </summary>
        /// <param name="assetBundleId">Assetbundle identifier</param>
        /// <returns>True if the AssetBundle is cached.</returns>
        public bool IsAssetBundleCached(int assetBundleId) {
            // True only after a download has completed and until an unload removes the entry. A
            // bundle that is still downloading reports false.
            return assetBundles.ContainsKey(assetBundleId);
        }
        #endregion


        #region Internal Scheduler methods
        /// <summary>
        /// Enqueue a 'clear system cache' request for the given clear cache request.
        /// </summary>
        /// <param name="request">Request data</param>
        /// <returns>An 'ABMerror' value.</returns>
        private ABMError ScheduleCleanSystemCache(ClearCacheRequest request) {
            // Every clear-cache request maps to the same fixed id, so at most one can be queued or
            // running at a time.
            string clearCacheTaskId = taskFactory.GetTaskId(_ABM_TASK_CLEAR_CACHE, request);

            // se il task non e' gia' in corso oppure gia' enqueued -> enqueue
            if (!taskScheduler.IsEnqueued(clearCacheTaskId) && !taskScheduler.IsProcessing(clearCacheTaskId)) {
                ABMClearCacheTask clearCacheTask = BuildClearCacheTask(request);
                taskScheduler.Enqueue(clearCacheTask);
                return ABMError.NoError;
            }
            return ABMError.RequestAlreadyEnqueued;
        }

        /// <summary>
        /// Enqueue a 'download asset bundle' request for the given download request.
        /// </summary>
        /// <param name="request">Request data</param>
        /// <returns>An ABMerror value.</returns>
        private ABMError ScheduleAssetBundleDownload(DownloadRequest request) {
            // se non e' gia' cached
            if (!IsAssetBundleCached(request.assetBundleId)) {
                // The id is "download_" followed by the bundle id. For example, bundle 42 gives
                // "download_42", so repeated downloads of one bundle collapse into one.
                string downloadTaskId = taskFactory.GetTaskId(_ABM_TASK_DOWNLOAD, request);

                // se manca il task dalla coda di scheduling
                if (!taskScheduler.IsEnqueued(downloadTaskId) && !taskScheduler.IsProcessing(downloadTaskId)) {
                    ABMDownloadTask downloadTask = BuildDownloadTask(request);
                    taskScheduler.Enqueue(downloadTask);
                    return ABMError.NoError;
                }
                return ABMError.RequestAlreadyEnqueued;
            }
            return ABMError.AssetBundleAlreadyCached;
        }

        /// <summary>
        /// Enqueue a 'resource load' request for the given load request.
        /// </summary>
        /// <param name="request">Request data</param>
        /// <returns>An ABMerror value.</returns>
        private ABMError ScheduleResourceLoad(LoadRequest request) {
            // The id is "load_" followed by the resource name, with no bundle id. Two bundles
            // holding resources of the same name therefore share one load task and one callback
            // set.
            string loadTaskId = taskFactory.GetTaskId(_ABM_TASK_LOAD, request);
            if (taskScheduler.IsEnqueued(loadTaskId) || taskScheduler.IsProcessing(loadTaskId)) {
                // attach a callback to the enqueued task (if any)
                resourceLoadCallbackSet[request.resourceName].OnLoadComplete += request.onComplete;
                // The extra callbacks are added to the set of the task already pending. They fire
                // together with the first requester's callbacks when that task finishes.
                resourceLoadCallbackSet[request.resourceName].OnLoadError += request.onError;
                resourceLoadCallbackSet[request.resourceName].OnLoadInterrupt += request.onInterrupt;

                return ABMError.RequestAlreadyEnqueued;
            }

            // nuovo CallbackSet. Copio i riferimenti delle callbacks inserite dall'utente.
            CallbackSet cbs = new CallbackSet(request.assetBundleId, request.resourceName);
            cbs.OnLoadComplete += request.onComplete;
            cbs.OnLoadError += request.onError;
            cbs.OnLoadInterrupt += request.onInterrupt;

            // Dictionary.Add throws if the name is already a key, so this relies on the set having
            // been removed when the previous load with this name completed or failed.
            resourceLoadCallbackSet.Add(request.resourceName, cbs);

            // nessun task di load in coda. Creo quindi un nuovo task.
            ABMLoadTask loadTask = BuildLoadTask(request);

            // enqueue the load request
            taskScheduler.Enqueue(loadTask);

            return ABMError.NoError;
        }

        /// <summary>
        /// Enqueue an 'unload asset bundle' request for the given unload request.
        /// </summary>
        /// <param name="request">Request data</param>
        /// <returns>An ABMerror value.</returns>
        private ABMError ScheduleUnload(UnloadRequest request) {
            // The id combines bundle id and unload option, e.g.
            // "AssetBundlesManager.ABMUnloadTask_42_AutoUnloadCompressed".
            string unloadTaskId = taskFactory.GetTaskId(_ABM_TASK_UNLOAD, request);

            // se il task non e' gia' in corso oppure gia' enqueued -> enqueue
            if (!taskScheduler.IsEnqueued(unloadTaskId) && !taskScheduler.IsProcessing(unloadTaskId)) {
                ABMUnloadTask unloadTask = BuildUnloadtask(request);
                taskScheduler.Enqueue(unloadTask);
                return ABMError.NoError;
            }
            return ABMError.RequestAlreadyEnqueued;
        }
        #endregion Scheduler

        #region Private methods
        /// <summary>
        /// Adds the asset bundle to the internal cache.
        /// </summary>
        /// <param name="assetBundleId">AssetBundle identifier</param>
        /// <param name="assetBundle">Unity AssetBundle reference</param>
        private void AddAssetBundleToCache(int assetBundleId, AssetBundle assetBundle) {
            // A bundle that is already cached is kept and the new reference is ignored; the first
            // download wins.
            if (!IsAssetBundleCached(assetBundleId)) {
                assetBundles.Add(assetBundleId, assetBundle);
            }
        }

        /// <summary>
        /// Unloads the asset bundle from internal cache.
        /// </summary>
        /// <param name="assetBundleId">AssetBundle identifier.</param>
        /// <param name="compressedDataOnly">Removal options: decide if you want to unload only compressed data or compressed data and all loaded object.</param>
        private void RemoveAssetBundleFromCache(int assetBundleId, bool compressedDataOnly) {
            // Unity's Unload(true) also destroys objects loaded from the bundle, so the flag is
            // inverted. The key must exist, because the indexer throws otherwise; the unload task
            // checks this first.
            assetBundles[assetBundleId].Unload(!compressedDataOnly);
            assetBundles[assetBundleId] = null;
            assetBundles.Remove(assetBundleId);
        }

        /// <summary>
        /// Load one or more resources from the given asset bundle.
        /// </summary>
        /// <param name="request">Load request to enqueue.</param>
        /// <returns></returns>
        private ABMError ResourceLoadAsync(LoadRequest request) {
            // Names expanded from the request. Only the MultipleResources branch below uses them.
            string[] resourceNames = request.GetResourcesToLoad();

            ABMError instanceError = ABMError.NoError;

            // richiede download se richiesto
            if (request.autoload && !IsAssetBundleCached(request.assetBundleId)) {
                // The download is queued before the loads. Its higher priority makes it run first,
                // and a return of AlreadyCached or AlreadyEnqueued is ignored here.
                DownloadRequest downloadRequest = LoadRequest.ToDownloadRequest(request);
                ScheduleAssetBundleDownload(downloadRequest);
            }

            // check if multiple resources load or single resource load
            if (request.loadRequestType == LoadRequestType.MultipleResources) {
                // per ogni elemento di request.resourcesName enqueue a load request
                for (int i = 0; i < resourceNames.Length; i++) {
                    // Each name becomes its own single load request, so each name gets its own
                    // task id and callback set.
                    LoadRequest currentResourceLoadRequest = LoadRequest.ToSingleLoadRequest(request, i);

                    // enqueue e registro l'errore eventuale
                    ABMError loadError = ScheduleResourceLoad(currentResourceLoadRequest);
                    if (loadError != ABMError.NoError) {
                        // Only the last failing name's error is returned; the earlier ones are
                        // overwritten.
                        instanceError = loadError;
                    }
                }
            } else {
                // enqueue la load request
                instanceError = ScheduleResourceLoad(request);
            }

            // se autounload e' attivo -> enqueue unload request
            if (request.autounload) {
                // Queued after the loads with a lower priority, so it runs once the loads ahead of
                // it are done.
                UnloadRequest unloadRequest = LoadRequest.ToUnloadRequest(request);
                ScheduleUnload(unloadRequest);
            }

            // ritorno l'eventuale errore
            return instanceError;
        }

        /// <summary>
        /// If present in cache provide the bundle for the given identifier, otherwise provide 'null'.
        /// </summary>
        /// <param name="assetBundleId">Asset bundle identifier.</param>
        /// <returns>AssetBundle reference.</returns>
        private AssetBundle GetAssetBundleById(int assetBundleId) {
            // Returns null rather than throwing. The load task checks IsAssetBundleCached before
            // calling this.
            if (assetBundles.ContainsKey(assetBundleId)) {
                return assetBundles[assetBundleId];
            }
            return null;
        }
        #endregion

        #region Callback Methods
        /// <summary>
        /// Performs some operation when the AssetBundle download is complete.
        /// </summary>
        /// <param name="assetBundleId">Asset bundle identifier</param>
        /// <param name="assetBundle">Downloaded AssetBundle reference.</param>
        private void OnAssetBundleDownloadComplete(int assetBundleId, AssetBundle assetBundle) {
            // The cache is filled before listeners are notified, so a handler can start loads
            // straight away.
            AddAssetBundleToCache(assetBundleId, assetBundle);
            if (OnDownloadComplete != null) {
                OnDownloadComplete(assetBundleId);
            }
        }

        /// <summary>
        /// Notify the download progress of the asset bundle.
        /// </summary>
        /// <param name="assetBundleId">Asset bundle identifier.</param>
        /// <param name="progress">Loading progress.</param>
        private void OnAssetBundleDownloadProgress(int assetBundleId, float progress) {
            if (OnDownloadProgress != null) {
                OnDownloadProgress(assetBundleId, progress);
            }
        }

        /// <summary>
        /// Performs some operations when an error occurred during an asset bundle download.
        /// </summary>
        /// <param name="assetBundleId">Asset bundle identifier</param>
        /// <param name="error">The error message.</param>
        private void OnAssetBundleDownloadError(int assetBundleId, string error) {
            if (OnDownloadError != null) {
                OnDownloadError(assetBundleId, error);
            }
        }

        /// <summary>
        /// Performs some operation when the clean system cache procedure has been completed.
        /// </summary>
        private void OnCleanSystemCacheComplete() {
            if (OnCleanSystemCache != null) {
                OnCleanSystemCache();
            }
        }

        /// <summary>
        /// Performs some operation when the resource loading procedure is completed.
        /// </summary>
        /// <param name="assetBundleId">Asset bundle identifier.</param>
        /// <param name="resourceName">Resource name for this operation.</param>
        /// <param name="resourceReference">Object reference of the loaded resource.</param>
        private void OnResourceLoadComplete(int assetBundleId, string resourceName, UnityEngine.Object resourceRef) {
            if (resourceLoadCallbackSet.ContainsKey(resourceName)) {
                // Per-request callbacks fire first, then the set is removed so that a later load
                // of the same name starts a fresh set. The global event fires afterwards for every
                // load, even one with no registered set.
                resourceLoadCallbackSet[resourceName].OnComplete(assetBundleId, resourceName, resourceRef);
                resourceLoadCallbackSet.Remove(resourceName);
            }

            if (OnLoadComplete != null) {
                OnLoadComplete(assetBundleId, resourceName, resourceRef);
            }
        }

        /// <summary>
        /// Performs some operation when the resource loading procedure fails.
        /// </summary>
        /// <param name="assetBundleId">Asset bundle identifier.</param>
        /// <param name="resourceName">Resource name for this operation.</param>
        /// <param name="error">Error associated to this operation.</param>
        private void OnResourceLoadError(int assetBundleId, string resourceName, string error) {
            if (resourceLoadCallbackSet.ContainsKey(resourceName)) {
                // Mirrors the success path: the set is removed after it fires, and the global
                // error event is raised as well.
                resourceLoadCallbackSet[resourceName].OnError(assetBundleId, resourceName, error);
                resourceLoadCallbackSet.Remove(resourceName);
            }

            if (OnLoadError != null) {
                OnLoadError(assetBundleId, resourceName, error);
            }
        }

        /// <summary>
        /// Performs some operation when the unloading procedure is completed.
        /// </summary>
        /// <param name="assetBundleId">Identifier of the asset bundle removed from the internal cache.</param>
        /// <param name="compressedDataOnly">Removal options.</param>
        private void OnUnloadComplete(int assetBundleId, bool compressedDataOnly) {
            if (OnUnload != null) {
                OnUnload(assetBundleId, compressedDataOnly);
            }
        }
        #endregion

        #region Task builders
        /// <summary>
        /// Builds a new download task.
        /// </summary>
        /// <param name="request">Download request.</param>
        /// <returns>New download task with associated callbacks.</returns>
        private ABMDownloadTask BuildDownloadTask(DownloadRequest request) {
            ABMDownloadTask task = (ABMDownloadTask) taskFactory.New(_ABM_TASK_DOWNLOAD, request);
            // The highest priority, so a download queued together with loads runs before them.
            task.Priority = _ABM_VERYHIGH_ENQUEUE_PRIORITY;
            task.OnDownloadComplete = OnAssetBundleDownloadComplete;
            task.OnDownloadProgress = OnAssetBundleDownloadProgress;
            task.OnDownloadError = OnAssetBundleDownloadError;
            return task;
        }

        /// <summary>
        /// Builds a new load task.
        /// </summary>
        /// <param name="request">Load request.</param>
        /// <returns>New load task with associated callbacks.</returns>
        private ABMLoadTask BuildLoadTask(LoadRequest request) {
            ABMLoadTask task = (ABMLoadTask) taskFactory.New(_ABM_TASK_LOAD, request);
            task.Priority = _ABM_DEFAULT_ENQUEUE_PRIORITY;
            task.OnLoadComplete = OnResourceLoadComplete;
            task.OnLoadError = OnResourceLoadError;
            // The manager passes the load task delegates into its cache instead of the bundle
            // itself. The bundle is therefore looked up when the task runs, not when it is queued.
            task.IsAssetBundleCached = IsAssetBundleCached;
            task.GetAssetBundleById = GetAssetBundleById;
            return task;
        }

        /// <summary>
        /// Builds a new clear cache task.
        /// </summary>
        /// <param name="request">Clear cache request.</param>
        /// <returns>New clear cache task with associated callbacks.</returns>
        private ABMClearCacheTask BuildClearCacheTask(ClearCacheRequest request) {
            ABMClearCacheTask task = (ABMClearCacheTask) taskFactory.New(_ABM_TASK_CLEAR_CACHE, request);
            task.Priority = _ABM_LOW_ENQUEUE_PRIORITY;
            task.OnCleanSystemCacheComplete = OnCleanSystemCacheComplete;
            return task;
        }

        /// <summary>
        /// Builds a new unload task.
        /// </summary>
        /// <param name="request">Unload cache request.</param>
        /// <returns>New unload task with associated callbacks.</returns>
        private ABMUnloadTask BuildUnloadtask(UnloadRequest request) {
            ABMUnloadTask task = (ABMUnloadTask) taskFactory.New(_ABM_TASK_UNLOAD, request);
            // Shares the lowest priority with clear cache, so an unload runs after pending
            // downloads and loads.
            task.Priority = _ABM_LOW_ENQUEUE_PRIORITY;
            task.IsAssetBundleCached = IsAssetBundleCached;
            task.RemoveAssetBundleFromCache = RemoveAssetBundleFromCache;
            task.OnUnloadComplete = OnUnloadComplete;
            return task;
        }
        #endregion

        #region InternalCacheSet
        /// <summary>
        /// Registra una 'chiamata' di resource load.
        /// Questa classe permette di raggruppare tutte le callbacks collegate allo stesso
        /// resource load quando si utilizza il suo resourceName come identificativo.
        /// </summary>
        private class CallbackSet {
            /// <summary>
            /// Identificativo dell'asset bundle per il quale e' stata richiesta una resource load
            /// </summary>
            public readonly int AssetBundleID;

            /// <summary>
            /// Resource name di riferimento per questo callback set.
            /// </summary>
            public readonly string ResourceName;

            /// <summary>
            /// Create a new callback set.
            /// </summary>
            /// <param name="assetBundleId">Asset bundle identifier</param>
            /// <param name="resourceName">Name of the resource for this callback set.</param>
            public CallbackSet(int assetBundleId, string resourceName) {
                // Groups every callback attached to one pending load of a resource name. The set
                // lives in resourceLoadCallbackSet until that load completes or fails.
                AssetBundleID = assetBundleId;
                ResourceName = resourceName;
            }

            #region Callback Methods
            /// <summary>
            /// Performs some operation when the resource loading procedure is completed.
            /// </summary>
            /// <param name="assetBundleId">Asset bundle identifier.</param>
            /// <param name="resourceName">Resource name for this operation.</param>
            /// <param name="resourceReference">Object reference of the loaded resource.</param>
            public void OnComplete(int assetBundleId, string resourceName, UnityEngine.Object resourceRef) {
                if (OnLoadComplete != null) {
                    OnLoadComplete(assetBundleId, resourceName, resourceRef);
                }
            }

            /// <summary>
            /// Performs some operation when the resource loading procedure had somewhat an error.
            /// </summary>
            /// <param name="assetBundleId">Asset bundle identifier.</param>
            /// <param name="resourceName">Resource name for this operation.</param>
            /// <param name="error">Error associated to this operation.</param>
            public void OnError(int assetBundleId, string resourceName, string error) {
                if (OnLoadError != null) {
                    OnLoadError(assetBundleId, resourceName, error);
                }
            }

            /// <summary>
            /// Performs some operation when the resource loading procedure is terminated without load or error.
            /// </summary>
            /// <param name="assetBundleId">Asset bundle identifier.</param>
            /// <param name="resourceName">Resource name for this operation.</param>
            public void OnInterrupt(int assetBundleId, string resourceName) {
                // No code in the manager calls this, so interrupt handlers are stored but never
                // invoked here.
                if (OnLoadInterrupt != null) {
                    OnLoadInterrupt(assetBundleId, resourceName);
                }
            }
            #endregion

            #region Destructor
            /// <summary>
            /// Finalizes an instance of the <see cref="ABM.AssetBundlesManager+CallbackSet"/> class.
            /// </summary>
            ~CallbackSet() {
                OnLoadComplete = null;
                OnLoadError = null;
                OnLoadInterrupt = null;
            }
            #endregion

            #region Callbacks
            /// <summary>
            /// Performs some operation when the resource loading procedure is completed.
            /// </summary>
            /// <param name="assetBundleId">Asset bundle identifier.</param>
            /// <param name="resourceName">Resource name for this operation.</param>
            /// <param name="resourceReference">Object reference of the loaded resource.</param>
            public event Action<int, string, UnityEngine.Object> OnLoadComplete;

            /// <summary>
            /// Performs some operation when the resource loading procedure is had somewhat an error.
            /// </summary>
            /// <param name="assetBundleId">Asset bundle identifier.</param>
            /// <param name="resourceName">Resource name for this operation.</param>
            /// <param name="error">Error associated to this operation.</param>
            public event Action<int, string, string> OnLoadError;

            /// <summary>
            /// Performs some operation when the resource loading procedure is terminated without load or error.
            /// </summary>
            /// <param name="assetBundleId">Asset bundle identifier.</param>
            /// <param name="resourceName">Resource name for this operation.</param>
            public event Action<int, string> OnLoadInterrupt;
            #endregion
        }
        #endregion InternalCacheSet

        #region TaskFactory
        /// <summary>
        /// Internal implementation of the TaskFactory class.
        /// Madatory for the current implementation of the task scheduler.
        /// </summary>
        private class InternalTaskFactory {
            /// <summary>
            /// Maps each task type string to a constructor and an id builder. A type must be
            /// registered before New or GetTaskId is used, or the dictionary indexer throws.
            /// </summary>
            private const int _INITIAL_REGISTER_CAPACITY = 16;

            // register per i nuovi task
            private Dictionary<string, Func<string, BaseRequest, SchedulerTask>> register;

            // register per i converter dei task di schedulazione
            private Dictionary<string, Func<BaseRequest, string>> converters;

            public InternalTaskFactory() {
                register = new Dictionary<string, Func<string, BaseRequest, SchedulerTask>>(_INITIAL_REGISTER_CAPACITY);
                converters = new Dictionary<string, Func<BaseRequest, string>>(_INITIAL_REGISTER_CAPACITY);

                // registro i task e converters di default
                Register(_ABM_TASK_DOWNLOAD, ABMDownloadTask.Create, ABMDownloadTask.GetUniqueId);
                Register(_ABM_TASK_LOAD, ABMLoadTask.Create, ABMLoadTask.GetUniqueId);
                Register(_ABM_TASK_UNLOAD, ABMUnloadTask.Create, ABMUnloadTask.GetUniqueId);
                // Each task type registers its static Create and GetUniqueId, so the dedup ids and
                // the TaskId properties come from the same function.
                Register(_ABM_TASK_CLEAR_CACHE, ABMClearCacheTask.Create, ABMClearCacheTask.GetUniqueId);
            }

            /// <summary>
            /// Registra una nuova tipologia di <c>SchedulerTask</c>. La sua enqueue necessita di un converter di 'Request' per ottenere un task id univoco ed evitare il duplicarsi delle requests di schedulazione.
            /// </summary>
            /// <param name="taskType">Definizione del task in fase di registrazione.</param>
            /// <param name="createFunction">Create function. Estrae e converte i dati dalla request per creare un nuovo task.</param>
            /// <param name="convertFunction">Convert function. Estrae e converte i dati dalla request per generare un task id unico.</param>
            public void Register(string taskType, Func<string, BaseRequest, SchedulerTask> createFunction, Func<BaseRequest, string> convertFunction) {
                // Registering a type a second time throws, because Dictionary.Add rejects
                // duplicate keys.
                register.Add(taskType, createFunction);
                converters.Add(taskType, convertFunction);
            }

            public SchedulerTask New(string taskType, BaseRequest request) {
                return register[taskType](taskType, request);
            }

            public string GetTaskId(string taskType, BaseRequest request) {
                return converters[taskType](request);
            }
        }
        #endregion


        #region Internal Task classes
        /// <summary>
        /// Implementazione di SchedulerTask per la pulizia della cache degli AssetBundle.
        /// </summary>
        private class ABMClearCacheTask : SchedulerTask {
            // request data
            private ClearCacheRequest request;

            // callbacks
            public Action OnCleanSystemCacheComplete;

            // private constructor
            private ABMClearCacheTask(string taskName, BaseRequest baseRequest) : base(taskName) {
                request = (ClearCacheRequest) baseRequest;
                // Sync runs cleanup at once and does not wait for Caching.ready. The coroutine
                // path waits for it.
                if (request.immediate) {
                    this.ExecutionType = TaskExecutionType.TypeSync;
                    taskSyncRoutine = RunImmediateClearCache;
                } else {
                    this.ExecutionType = TaskExecutionType.TypeCoroutine;
                    taskCoroutine = RunAsyncClearCache();
                }
            }

            // static factory method
            public static ABMClearCacheTask Create(string taskName, BaseRequest request) {
                return new ABMClearCacheTask(taskName, request);
            }

            /// <summary>
            /// A seconda della classe rappresentata ritona un id univoco per il rispettivo task.
            /// </summary>
            /// <param name="request">Request data.</param>
            /// <returns>An id.</returns>
            public static string GetUniqueId(BaseRequest request) {
                // A constant, because only one system cache exists; the request contents are
                // ignored.
                return "AssetBundlesManager.ABMClearCacheTask_clearcache";
            }

            /// <summary>
            /// A seconda della classe implementata rappresenta l'id univoco del relativo task.
            /// </summary>
            public override string TaskId {
                get {
                    return GetUniqueId(request);
                }
            }

            // clear cache execution
            private void RunImmediateClearCache() {
                if (Caching.enabled) {
                    Caching.CleanCache();
                }
                // The completion callback runs even when caching is disabled and nothing was
                // cleaned.
                OnCleanSystemCacheComplete();
            }

            // clear cache execution
            private IEnumerator RunAsyncClearCache() {
                if (Caching.enabled) {
                    // Waits one frame at a time until Unity's cache system is ready, because
                    // cleaning before that point is not reliable.
                    while (!Caching.ready) {
                        yield return null;
                    }
                    Caching.CleanCache();
                }
                OnCleanSystemCacheComplete();
            }

        }

        /// <summary>
        /// Implementazione di SchedulerTask per il download degli AssetBundle.
        /// </summary>
        private class ABMDownloadTask : SchedulerTask {
            // request data
            private DownloadRequest request;

            // callbacks
            public Action<int, AssetBundle> OnDownloadComplete;

            public Action<int, float> OnDownloadProgress;

            public Action<int, string> OnDownloadError;

            // private constructor
            private ABMDownloadTask(string taskName, BaseRequest baseRequest) : base(taskName) {
                // do changes and get data from here
                request = (DownloadRequest) baseRequest;
                // The coroutine object is created here, but no code runs until the scheduler
                // starts iterating it.
                this.ExecutionType = TaskExecutionType.TypeCoroutine;
                taskCoroutine = RunAssetBundleDownload();
            }

            // Static factory method
            public static ABMDownloadTask Create(string taskName, BaseRequest baseRequest) {
                return new ABMDownloadTask(taskName, baseRequest);
            }

            /// <summary>
            /// A seconda della classe rappresentata ritona un id univoco per il rispettivo task.
            /// </summary>
            /// <param name="request">Request data.</param>
            /// <returns>An id.</returns>
            public static string GetUniqueId(BaseRequest request) {
                // parametro della request
                DownloadRequest downloadRequest = (DownloadRequest) request;

                // id univoco in base ad assetBundleId
                return "download_" + downloadRequest.assetBundleId;
            }

            /// <summary>
            /// A seconda della classe implementata rappresenta l'id univoco del relativo task.
            /// </summary>
            public override string TaskId {
                get {
                    return GetUniqueId(request);
                }
            }

            // download execution
            private IEnumerator RunAssetBundleDownload() {
                WWW www;
                // Unity keeps the bundle on disk keyed by URL and version. An equal version reuses
                // the cached copy, and a higher one downloads again.
                www = WWW.LoadFromCacheOrDownload(request.downloadPath, request.assetBundleVersion);

                while (!www.isDone) {
                    OnDownloadProgress(request.assetBundleId, www.progress);
                    yield return null;
                }

                if (www.assetBundle != null) {
                    // The bundle is renamed to its numeric id in string form, e.g. "42".
                    www.assetBundle.name = request.assetBundleId.ToString();
                    OnDownloadComplete(request.assetBundleId, www.assetBundle);
                } else {
                    OnDownloadError(request.assetBundleId, www.error);
                }

                // Disposing releases the WWW, but the bundle reference has already been handed to
                // the cache.
                www.Dispose();
            }
        }

        /// <summary>
        /// Implementazione di SchedulerTask per il caricamento delle risorse dagli AssetBundle.
        /// </summary>
        private class ABMLoadTask : SchedulerTask {
            // request data
            private LoadRequest request;

            // callbacks
            public Action<int, string, UnityEngine.Object> OnLoadComplete;

            public Action<int, string, string> OnLoadError;

            public Func<int, bool> IsAssetBundleCached;

            public Func<int, AssetBundle> GetAssetBundleById;

            // private constructor
            private ABMLoadTask(string taskName, BaseRequest baseRequest) : base(taskName) {
                // do changes and get data from here
                request = (LoadRequest) baseRequest;
                this.ExecutionType = TaskExecutionType.TypeCoroutine;
                taskCoroutine = RunResourceLoad();
            }

            // Static factory method
            public static ABMLoadTask Create(string taskName, BaseRequest baseRequest) {
                return new ABMLoadTask(taskName, baseRequest);
            }

            /// <summary>
            /// A seconda della classe rappresentata ritona un id univoco per il rispettivo task.
            /// </summary>
            /// <param name="request">Request data.</param>
            /// <returns>An id.</returns>
            public static string GetUniqueId(BaseRequest request) {
                LoadRequest loadRequest = (LoadRequest) request;
                return "load_" + loadRequest.resourceName;
            }

            /// <summary>
            /// A seconda della classe implementata rappresenta l'id univoco del relativo task.
            /// </summary>
            public override string TaskId {
                get {
                    return GetUniqueId(request);
                }
            }

            // Performs the proper loading procedure.
            private IEnumerator RunResourceLoad() {
                // The check happens when the task runs, not when it is queued, so a download
                // queued earlier with higher priority has had the chance to finish.
                if (IsAssetBundleCached(request.assetBundleId)) {
                    // load
                    AssetBundle assetBundle = GetAssetBundleById(request.assetBundleId);

                    AssetBundleRequest abRequest = assetBundle.LoadAsync(request.resourceName, request.resourceType);

                    yield return abRequest;

                    // A missing resource or a type mismatch both end up as a null asset and are
                    // reported as an error.
                    if ((abRequest != null) && (abRequest.asset != null)) {
                        OnLoadComplete(request.assetBundleId, request.resourceName, abRequest.asset);
                    } else {
                        OnLoadError(request.assetBundleId, request.resourceName, "res not found in ab");
                    }
                } else {
                    OnLoadError(request.assetBundleId, request.resourceName, "no ab to load from");
                }
            }
        }

        /// <summary>
        /// Implementazione di SchedulerTask per lo scaricamento dalla cache in memoria degli AssetBundle.
        /// </summary>
        class ABMUnloadTask : SchedulerTask {
            // request data
            private UnloadRequest request;

            // callbacks
            public Action<int, bool> OnUnloadComplete;

            public Action<int, bool> RemoveAssetBundleFromCache;

            public Func<int, bool> IsAssetBundleCached;

            // private constructor
            private ABMUnloadTask(string taskName, BaseRequest baseRequest) : base(taskName) {
                // do changes and get data from here
                request = (UnloadRequest) baseRequest;
                this.ExecutionType = TaskExecutionType.TypeCoroutine;
                taskCoroutine = RunUnload();
            }

            // Static factory method
            public static ABMUnloadTask Create(string taskName, BaseRequest baseRequest) {
                return new ABMUnloadTask(taskName, baseRequest);
            }

            /// <summary>
            /// A seconda della classe rappresentata ritona un id univoco per il rispettivo task.
            /// </summary>
            /// <param name="request">Request data.</param>
            /// <returns>An id.</returns>
            public static string GetUniqueId(BaseRequest request) {
                // parametro della request
                UnloadRequest unloadRequest = (UnloadRequest) request;

                // id univoco in base a assetBundleId e unloadOption
                return ("AssetBundlesManager.ABMUnloadTask_" + unloadRequest.assetBundleId + "_" + unloadRequest.unloadOption.ToString());
            }

            /// <summary>
            /// A seconda della classe implementata rappresenta l'id univoco del relativo task.
            /// </summary>
            public override string TaskId {
                get {
                    return GetUniqueId(request);
                }
            }

            // Run the unload routine
            private IEnumerator RunUnload() {
                // Waits one frame before unloading, so the unload does not run in the same frame
                // it starts.
                yield return null; //workaround

                // If the bundle is not cached, nothing happens and no callback fires.
                if (IsAssetBundleCached(request.assetBundleId)) {
                    RemoveAssetBundleFromCache(request.assetBundleId, request.CompressedDataOnly);
                    OnUnloadComplete(request.assetBundleId, request.CompressedDataOnly);
                }
            }
        }
        #endregion
    }
}
