/*
 * Builds a whole stadium in staged tasks on the same scheduler id as the ambient loader. Create
 * requests the stadium info asset at priority 6 and queues a read task (priority 5) and a build
 * coroutine (priority 4). The read task runs a garbage collection and an unused-asset unload, then
 * requests the prefab, each material's main and detail textures, and the stadium audio. The build
 * task instantiates the prefab, combines static meshes, applies the textures, hands the audio set
 * to the ambience manager, and returns an inactive instance that persists across scene loads.
 * Destroy queues a sync task whose unloading depends on the unload option. A static helper gathers
 * the loaded StadiumInfo assets of both stadium and background stadium resources.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;
using ABM;
using RL;
using LoadRequest = RL.LoadRequest;
using Res = RL;

public class StadiumLoader : IResourceLoader
{
    /// <summary>
    /// AmbientLoader requests the same scheduler id, so stadium and ambient tasks are queued on
    /// that scheduler.
    /// </summary>
    private const int _SCHED_ID = 5371;

    private const string _READ_STADIUM_CONFIG_TASK = "_read_stadium_config";
    private const string _BUILD_STADIUM_TASK = "_build_stadium";
    private const string _DESTROY_STADIUM_TASK = "_destroy_stadium";
        
    public StadiumLoader()
    {
    }
    
    public void Create(BaseResourceParams baseParams, Action<object> onCreateComplete)
    {
        StadiumLoaderParams parms = (StadiumLoaderParams) baseParams;
        
        TaskScheduler taskScheduler = TaskSchedulerManager.Instance.GetSchedulerById(_SCHED_ID);
                
        LoadRequest stadiumInfoRequest = ResourceLoaderUtils.BuildResourceRequest(
		    parms.StadiumInfoPath);
        // Priority 6 is above both tasks queued below; both of them fetch this info by uid and
        // cast it without checking for null.
        ResourceLoader.Instance.Load(stadiumInfoRequest, 6);

        ReadStadiumConfigTask readStadiumConfigTask = new ReadStadiumConfigTask(parms);
        readStadiumConfigTask.Priority = 5;

        taskScheduler.Enqueue(readStadiumConfigTask);
        
        BuildStadiumTask buildStadiumTask = new BuildStadiumTask(parms, onCreateComplete);
        buildStadiumTask.Priority = 4;
                
        taskScheduler.Enqueue(buildStadiumTask);
    }

    public void Destroy(BaseResourceParams baseParams,
        object instance, ResourceManager.UnloadOptions unloadOption, Action onDestroyComplete)
    {
        StadiumLoaderParams parms = (StadiumLoaderParams) baseParams;
        
        TaskScheduler taskScheduler = TaskSchedulerManager.Instance.GetSchedulerById(_SCHED_ID);
        
        DestroyStadiumTask destroyStadiumTask = new DestroyStadiumTask(parms, instance, unloadOption, onDestroyComplete);

        taskScheduler.Enqueue(destroyStadiumTask);        
    }
    
    /// <summary>
    /// Collects StadiumInfo assets from all registered STADIUM and BACKGROUND_STADIUM params,
    /// skipping entries whose StadiumId equals excludeStadiumId. When both queries return null the
    /// result is an empty array.
    /// </summary>
    public static StadiumInfo[] GetAllLoadedStadiumInfo(string excludeStadiumId = "")
    {
        BaseResourceParams[] stadiumParams = FootballResourceManager.Instance.GetAllParams(
            (int) ResourceLoadTypes.STADIUM, 
            ResourceManager.SelectOptions.All);
        BaseResourceParams[] backgroundStadiumParams = FootballResourceManager.Instance.GetAllParams(
            (int) ResourceLoadTypes.BACKGROUND_STADIUM, 
            ResourceManager.SelectOptions.All);
        
        List<StadiumInfo> allInfo = new List<StadiumInfo>();

        if (stadiumParams != null)
        {
            for (int i = 0; i < stadiumParams.Length; i++)
            {
                // Each entry is cast to StadiumLoaderParams, so params of any other type would
                // throw here.
                StadiumLoaderParams parms = (StadiumLoaderParams) stadiumParams[i];
                
                if (parms.StadiumId != excludeStadiumId)
                {
                    string infoUid = ResourceLoaderUtils.GetResourceUid(parms.StadiumInfoPath);
                    UnityEngine.Object stadiumInfo = ResourceLoader.Instance.GetResourceByUid(infoUid);
                    // Params whose info is not loaded are skipped, so the result can be shorter
                    // than the number of params.
                    if (stadiumInfo != null)
                    {
                        allInfo.Add((StadiumInfo) stadiumInfo);
                    }
                }
            }
        }

        if (backgroundStadiumParams != null)
        {
            for (int i = 0; i < backgroundStadiumParams.Length; i++)
            {
                // Background stadiums use the same params type and info lookup as regular
                // stadiums.
                StadiumLoaderParams parms = (StadiumLoaderParams) backgroundStadiumParams[i];
                
                if (parms.StadiumId != excludeStadiumId)
                {
                    string infoUid = ResourceLoaderUtils.GetResourceUid(parms.StadiumInfoPath);
                    UnityEngine.Object stadiumInfo = ResourceLoader.Instance.GetResourceByUid(infoUid);
                    if (stadiumInfo != null)
                    {
                        allInfo.Add((StadiumInfo) stadiumInfo);
                    }
                }
            }
        }
        
        return allInfo.ToArray();
    }
        
    /// <summary>
    /// Coroutine task that instantiates the stadium and wires in the textures and audio that the
    /// read task requested.
    /// </summary>
    private class BuildStadiumTask : SchedulerTask
    {        
        private StadiumLoaderParams parms;
        private Action<object> onCreateComplete;
        
        public BuildStadiumTask(StadiumLoaderParams parms, Action<object> onCreateComplete)
            : base(_BUILD_STADIUM_TASK)
        {            
            this.parms = parms;
            this.onCreateComplete = onCreateComplete;

            Priority = 4;
            ExecutionType = TaskExecutionType.TypeCoroutine;
            taskCoroutine = ExecuteTask();            
        }
        
        public override string TaskId
        {
        	// Unlike the ambient tasks, the id contains only StadiumId.
        	get { return _BUILD_STADIUM_TASK + parms.StadiumId; }	
        }
                
        private IEnumerator ExecuteTask()
        {
            yield return null;
            
            string stadiumUid = ResourceLoaderUtils.GetResourceUid(parms.StadiumPrefabPath);
            UnityEngine.Object stadiumResource = ResourceLoader.Instance.GetResourceByUid(stadiumUid);
            GameObject stadiumInstance = (GameObject) GameObject.Instantiate(stadiumResource);
            // Instantiate appends "(Clone)" to the name; for example "Arena(Clone)" becomes
            // "Arena". Replace removes every occurrence of the suffix.
            stadiumInstance.name = stadiumInstance.name.Replace("(Clone)", string.Empty);
						// Combines the static meshes under the new root into batches; after this
						// the combined objects cannot be moved individually.
						StaticBatchingUtility.Combine(stadiumInstance);
						
            string infoUid = ResourceLoaderUtils.GetResourceUid(parms.StadiumInfoPath);
            StadiumInfo stadiumInfo = (StadiumInfo)ResourceLoader.Instance.GetResourceByUid(infoUid);
            
            foreach (StadiumInfo.StadiumMaterialInfo materialInfo in stadiumInfo.stadiumMaterialsInfo)
            {
                string textureUid = ResourceLoaderUtils.GetResourceUid(
                    materialInfo.textureName, parms.AssetBundleId);
                Texture2D texture = (Texture2D) ResourceLoader.Instance.GetResourceByUid(
                    textureUid);
                
                string detailTextureUid = ResourceLoaderUtils.GetResourceUid(
                    materialInfo.detailName, parms.AssetBundleId);
                Texture2D detailTexture = (Texture2D) ResourceLoader.Instance.GetResourceByUid(
                    detailTextureUid);
                
                materialInfo.targetMaterial.mainTexture = texture;
                // The detail texture is optional; the read task skips empty detail names, and a
                // missing detail leaves "_Detail" untouched.
                if (detailTexture != null)
                {
                    materialInfo.targetMaterial.SetTexture("_Detail", detailTexture);
                }
            }
            
            string detailAudioUid = ResourceLoaderUtils.GetResourceUid(
                    parms.AudioResourceName, parms.AudioAssetBundleId);
            UnityEngine.Object soundsResource = ResourceLoader.Instance.GetResourceByUid(
                    detailAudioUid);
            
            // The audio resource is cast to AudioSet.StadiumCollector, so a resource of any other
            // type makes this cast throw.
            AudioSet.StadiumCollector stad = (AudioSet.StadiumCollector)soundsResource;
            StadiumAmbienceManager.Instance.LoadStadiumSounds(stad);
            
            UnityEngine.Object.DontDestroyOnLoad(stadiumInstance);
            stadiumInstance.SetActive(false);
            
            onCreateComplete(stadiumInstance);
        }
        
    }
    
    /// <summary>
    /// Sync task that destroys a stadium instance and, for the last-use options, unloads its prefab
    /// and textures.
    /// </summary>
    private class DestroyStadiumTask : SchedulerTask
    {        
        private StadiumLoaderParams parms;
        private Action onDestroyComplete;
        private object instance;
        private Res.ResourceManager.UnloadOptions unloadOption;
        
        public DestroyStadiumTask(StadiumLoaderParams parms, object instance,
            Res.ResourceManager.UnloadOptions unloadOption, Action onDestroyComplete)
            : base(_DESTROY_STADIUM_TASK)
        {
            this.instance = instance;
            this.parms = parms;
            this.onDestroyComplete = onDestroyComplete;
            
            Priority = 1;
            ExecutionType = TaskExecutionType.TypeSync;
            taskSyncRoutine = ExecuteTask;
            this.unloadOption = unloadOption;
        }
        
        public override string TaskId
        {
        	get { return _DESTROY_STADIUM_TASK + parms.StadiumId; }	
        }
        
        private void ExecuteTask()
        {
            // The info is fetched first because the unload loop below needs its material list.
            string infoUid = ResourceLoaderUtils.GetResourceUid(parms.StadiumInfoPath);
            StadiumInfo stadiumInfo = (StadiumInfo)ResourceLoader.Instance.GetResourceByUid(infoUid);
            
            GameObject.Destroy((UnityEngine.Object)instance);
            instance = null;

            // Both LastInStorage and LastWithParam unload the prefab as well as the textures;
            // every other option only destroys the instance.
            if (unloadOption == Res.ResourceManager.UnloadOptions.LastInStorage ||
                unloadOption == Res.ResourceManager.UnloadOptions.LastWithParam)
            {
                string stadiumUid = ResourceLoaderUtils.GetResourceUid(parms.StadiumPrefabPath);
                ResourceLoader.Instance.Unload(stadiumUid, typeof(GameObject));
                
                foreach (StadiumInfo.StadiumMaterialInfo materialInfo in stadiumInfo.stadiumMaterialsInfo)
                {
                    string textureUid = ResourceLoaderUtils.GetResourceUid(
                        materialInfo.textureName, parms.AssetBundleId);
                    ResourceLoader.Instance.Unload(textureUid, typeof(Texture2D));
                    
                    string detailTextureUid = ResourceLoaderUtils.GetResourceUid(
                        materialInfo.detailName, parms.AssetBundleId);
                    ResourceLoader.Instance.Unload(detailTextureUid, typeof(Texture2D));
                }
            }
            
            onDestroyComplete();
        }
        
    }
    
    /// <summary>
    /// Sync task that frees memory and then requests every resource the build task reads.
    /// </summary>
    private class ReadStadiumConfigTask : SchedulerTask
    {        
        private StadiumLoaderParams parms;
        
        public ReadStadiumConfigTask(StadiumLoaderParams parms)
            : base(_READ_STADIUM_CONFIG_TASK)
        {            
            this.parms = parms;
            
            Priority = 5;
            ExecutionType = TaskExecutionType.TypeSync;
            taskSyncRoutine = ExecuteTask;
        }
        
        public override string TaskId
        {
        	get { return _READ_STADIUM_CONFIG_TASK + parms.StadiumId; }	
        }
        
        private void ExecuteTask()
        {
            // The managed collection runs first, so that objects held only by managed references
            // are released before Unity looks for unused assets.
            System.GC.Collect();
            UnityEngine.Resources.UnloadUnusedAssets();
            
            string infoUid = ResourceLoaderUtils.GetResourceUid(parms.StadiumInfoPath);
            StadiumInfo stadiumInfo = (StadiumInfo)ResourceLoader.Instance.GetResourceByUid(infoUid);

            LoadRequest stadiumPrefabRequest = ResourceLoaderUtils.BuildResourceRequest(
		        parms.StadiumPrefabPath);
            // All requests in this task use its Priority of 5, so they rank below the info request
            // (6) and above the build task (4).
            ResourceLoader.Instance.Load(stadiumPrefabRequest, Priority);

            foreach (StadiumInfo.StadiumMaterialInfo materialInfo in stadiumInfo.stadiumMaterialsInfo)
            {
                LoadRequest textureReq = ResourceLoaderUtils.BuildResourceRequest(materialInfo.textureName,
		            typeof(Texture2D),
                    parms.AssetBundleId, 
                    parms.StadiumAssetBundlePath,
                    parms.AssetBundleVersion);
                ResourceLoader.Instance.Load(textureReq, Priority);
                
                // An empty detail name means the material has no detail texture, and no request is
                // made.
                if (materialInfo.detailName != string.Empty)
                {
                    LoadRequest detailReq = ResourceLoaderUtils.BuildResourceRequest(materialInfo.detailName,
                    typeof(Texture2D),
                    parms.AssetBundleId, 
                    parms.StadiumAssetBundlePath,
                    parms.AssetBundleVersion);
                    ResourceLoader.Instance.Load(detailReq, Priority);
                }
            }
            
            // The audio comes from its own bundle, path and version, independent of the stadium
            // texture bundle.
            LoadRequest detailAudioReq = ResourceLoaderUtils.BuildResourceRequest(
		        parms.AudioResourceName, typeof(UnityEngine.Object),
		        parms.AudioAssetBundleId, parms.AudioAssetBundlePath, parms.AudioAssetBundleVersion);
            ResourceLoader.Instance.Load(detailAudioReq, Priority);
            
        }
        
    }
}
