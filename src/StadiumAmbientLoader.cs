/*
 * Builds one stadium ambient variant in stages on a shared task scheduler. Create requests the
 * stadium info asset and then queues two tasks. The read task looks the info up, requests the
 * ambient prefab, swaps default material textures for the ambient's custom ones, and requests the
 * lightmaps. The build coroutine then instantiates the prefab, assigns the textures and lightmaps,
 * and returns an inactive instance that survives scene loads. The tasks pass nothing to each other
 * directly: each rebuilds the same uids from the params and reads the ResourceLoader cache, and
 * the build step reads without waiting, so it depends on the earlier loads having finished.
 * Destroy queues a sync task that destroys the instance and unloads resources according to the
 * unload option.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;
using ABM;
using RL;
using LoadRequest = RL.LoadRequest;
using Res = RL;

public class StadiumAmbientLoader : IResourceLoader
{
    /// <summary>
    /// StadiumLoader requests the same scheduler id, so the tasks of both loaders are queued on
    /// that scheduler.
    /// </summary>
    private const int _SCHED_ID = 5371;

    /// <summary>
    /// Task name prefixes; each TaskId appends StadiumId and AmbientId, so "_build_stadium_ambient"
    /// with StadiumId "7" and AmbientId "2" gives "_build_stadium_ambient72".
    /// </summary>
    private const string _READ_STADIUM_AMBIENT_CONFIG_TASK = "_read_stadium_ambient_config";
    private const string _BUILD_STADIUM_AMBIENT_TASK = "_build_stadium_ambient";
    private const string _DESTROY_STADIUM_AMBIENT_TASK = "_destroy_stadium_ambient";
    
    public StadiumAmbientLoader()
    {
    }
    
    public void Create(BaseResourceParams baseParams, Action<object> onCreateComplete)
    {
        StadiumAmbientParams parms = (StadiumAmbientParams) baseParams;        
        
        TaskScheduler taskScheduler = TaskSchedulerManager.Instance.GetSchedulerById(_SCHED_ID);
                
        LoadRequest stadiumInfoRequest = ResourceLoaderUtils.BuildResourceRequest(
		    parms.StadiumInfoPath);
        // The info asset is requested with priority 3, higher than either task, because both tasks
        // fetch it by uid and cast it without a null check.
        ResourceLoader.Instance.Load(stadiumInfoRequest, 3);

        ReadStadiumAmbientConfigTask readStadiumAmbientConfigTask = 
            new ReadStadiumAmbientConfigTask(parms);
        readStadiumAmbientConfigTask.Priority = 2;

        taskScheduler.Enqueue(readStadiumAmbientConfigTask);
                
        BuildStadiumAmbientTask buildStadiumAmbientTask =
            new BuildStadiumAmbientTask(parms, onCreateComplete);
        buildStadiumAmbientTask.Priority = 1;

        taskScheduler.Enqueue(buildStadiumAmbientTask);
    }

    public void Destroy(BaseResourceParams baseParams,
        object instance, ResourceManager.UnloadOptions unloadOption, Action onDestroyComplete)
    {
		StadiumAmbientParams parms = (StadiumAmbientParams) baseParams;
        
		TaskScheduler taskScheduler = TaskSchedulerManager.Instance.GetSchedulerById(_SCHED_ID);
        
        DestroyStadiumAmbientTask destroyStadiumAmbientTask = 
            new DestroyStadiumAmbientTask(parms, instance, unloadOption, onDestroyComplete);

        taskScheduler.Enqueue(destroyStadiumAmbientTask);        
    }    
    
    /// <summary>
    /// Coroutine task that assembles the ambient GameObject from resources that the read task has
    /// already requested.
    /// </summary>
    private class BuildStadiumAmbientTask : SchedulerTask
    {        
        private StadiumAmbientParams parms;
        private Action<object> onCreateComplete;
                
        public BuildStadiumAmbientTask(StadiumAmbientParams parms, Action<object> onCreateComplete)
            : base(_BUILD_STADIUM_AMBIENT_TASK)
        {            
            this.parms = parms;
            this.onCreateComplete = onCreateComplete;
            
            Priority = 1;
            ExecutionType = TaskExecutionType.TypeCoroutine;
            // Calling the iterator method only creates the enumerator; none of its body runs until
            // the scheduler advances it.
            taskCoroutine = ExecuteTask();            
        }
        
        public override string TaskId
        {
        	get { return _BUILD_STADIUM_AMBIENT_TASK + parms.StadiumId + parms.AmbientId; }	
        }
                
        private IEnumerator ExecuteTask()
        {
            // The first step only yields, which defers all the real work to a later step of the
            // iterator.
            yield return null;
            
            string stadiumAmbientUid = ResourceLoaderUtils.GetResourceUid(parms.StadiumAmbientPrefabPath);
            UnityEngine.Object stadiumAmbientResource = ResourceLoader.Instance.GetResourceByUid(
		    stadiumAmbientUid);
            GameObject stadiumAmbientInstance = (GameObject) GameObject.Instantiate(stadiumAmbientResource);

            string infoUid = ResourceLoaderUtils.GetResourceUid(parms.StadiumInfoPath);
            StadiumInfo stadiumInfo = (StadiumInfo)ResourceLoader.Instance.GetResourceByUid(infoUid);

            List<StadiumInfo.StadiumMaterialInfo> customMaterials = 
                stadiumInfo.GetCustomMaterialsInfoForAmbient(parms.AmbientId);
            // A null or empty list skips the texture assignment entirely.
            if (customMaterials != null && customMaterials.Count > 0)
            {
                for (int i = 0; i < customMaterials.Count; i++)
                {
                    string textureUid = ResourceLoaderUtils.GetResourceUid(
                        customMaterials[i].textureName, parms.AssetBundleId);            
                    Texture2D texture = (Texture2D) ResourceLoader.Instance.GetResourceByUid(
                        textureUid);
                
                    // targetMaterial is the Material object referenced from the stadium info, so
                    // this changes that object itself rather than a copy made for this instance.
                    customMaterials[i].targetMaterial.mainTexture = texture;
                }                
            }
            
            string[] lightmaps = stadiumInfo.GetLightmapsForAmbient(parms.AmbientId);
            // The array matches the lightmap name list in length and order, so index i holds the
            // texture for lightmaps[i].
            Texture2D[] lightmapsTextures = new Texture2D[lightmaps.Length];
            for (int i = 0; i < lightmaps.Length; i++)
            {
                string textureUid = ResourceLoaderUtils.GetResourceUid(
                        lightmaps[i], parms.AssetBundleId);            
                lightmapsTextures[i] = (Texture2D) ResourceLoader.Instance.GetResourceByUid(
                        textureUid);
            }
            
            StadiumAmbient stadiumAmbient = stadiumAmbientInstance.GetComponent<StadiumAmbient>();
            stadiumAmbient.lightmapsTextures = lightmapsTextures;
            stadiumAmbient.AmbientId = parms.AmbientId;

            Vector3 lightPosition = Vector3.zero;
		    Vector3 lightRotation = Vector3.zero;
            // Light position and rotation are overwritten only when the info reports a light for
            // this ambient; otherwise the component keeps the values from the prefab.
            if (stadiumInfo.GetLightForAmbient(parms.AmbientId, ref lightPosition, ref lightRotation))
            {
                stadiumAmbient.lightPosition = lightPosition;
                stadiumAmbient.lightRotation = lightRotation;
            }
                                    
            // The instance persists across scene loads and stays inactive until some caller
            // activates it.
            UnityEngine.Object.DontDestroyOnLoad(stadiumAmbientInstance);
            stadiumAmbientInstance.SetActive(false);
            
            onCreateComplete(stadiumAmbientInstance);
        }
    }
    
    /// <summary>
    /// Sync task that destroys an ambient instance and releases its resources depending on the
    /// unload option.
    /// </summary>
    private class DestroyStadiumAmbientTask : SchedulerTask
    {        
        private StadiumAmbientParams parms;
        private Action onDestroyComplete;
        private object instance;
        private Res.ResourceManager.UnloadOptions unloadOption;
        
        public DestroyStadiumAmbientTask(StadiumAmbientParams parms, object instance,
            Res.ResourceManager.UnloadOptions unloadOption, Action onDestroyComplete) : 
            base(_DESTROY_STADIUM_AMBIENT_TASK)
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
        	get { return _DESTROY_STADIUM_AMBIENT_TASK + parms.StadiumId + parms.AmbientId; }	
        }
        
        private void ExecuteTask()
        {
            // Unity's Destroy is deferred to the end of the frame, so the object still exists for
            // the rest of this step.
            GameObject.Destroy((UnityEngine.Object)instance);
            instance = null;

            string infoUid = ResourceLoaderUtils.GetResourceUid(parms.StadiumInfoPath);
            StadiumInfo stadiumInfo = (StadiumInfo)ResourceLoader.Instance.GetResourceByUid(infoUid);
            
            // Only LastInStorage unloads the prefab; LastWithParam keeps the prefab but still
            // unloads the textures below, and any other option only destroys the instance.
            if (unloadOption == Res.ResourceManager.UnloadOptions.LastInStorage)
            {
                string prefabUid = ResourceLoaderUtils.GetResourceUid(
                    parms.StadiumAmbientPrefabPath);
                ResourceLoader.Instance.Unload(prefabUid, typeof(GameObject));
            }
            
            if (unloadOption == Res.ResourceManager.UnloadOptions.LastInStorage ||
                unloadOption == Res.ResourceManager.UnloadOptions.LastWithParam)
            {
                List<StadiumInfo.StadiumMaterialInfo> customMaterials = 
                    stadiumInfo.GetCustomMaterialsInfoForAmbient(parms.AmbientId);
                if (customMaterials != null && customMaterials.Count > 0)
                {                
                    for (int i = 0; i < customMaterials.Count; i++)
                    {
                        string customTexUid = ResourceLoaderUtils.GetResourceUid(
                            customMaterials[i].textureName, parms.AssetBundleId);
                        // Custom textures are unloaded only if loaded; the lightmaps below are
                        // unloaded without that check.
                        if (ResourceLoader.Instance.IsLoaded(customTexUid))
                        {
                            ResourceLoader.Instance.Unload(customTexUid, typeof(Texture2D));
                        }
                    }
                }
                
                string[] lightmaps = stadiumInfo.GetLightmapsForAmbient(parms.AmbientId);
                for (int i = 0; i < lightmaps.Length; i++)
                {
                    string lightmapUid = ResourceLoaderUtils.GetResourceUid(
                        lightmaps[i], parms.AssetBundleId);
                    ResourceLoader.Instance.Unload(lightmapUid, typeof(Texture2D));
                }
            }

            onDestroyComplete();
        }
    }
    
    /// <summary>
    /// Sync task that requests everything the build task will read: the prefab, the custom material
    /// textures and the lightmaps.
    /// </summary>
    private class ReadStadiumAmbientConfigTask : SchedulerTask
    {        
        private StadiumAmbientParams parms;
        
        public ReadStadiumAmbientConfigTask(StadiumAmbientParams parms)
            : base(_READ_STADIUM_AMBIENT_CONFIG_TASK)
        {            
            this.parms = parms;                        
            Priority = 2;
            ExecutionType = TaskExecutionType.TypeSync;
            taskSyncRoutine = ExecuteTask;
        }
        
        public override string TaskId
        {
        	get { return _READ_STADIUM_AMBIENT_CONFIG_TASK + parms.StadiumId + parms.AmbientId; }	
        }
        
        private void ExecuteTask()
        {
            string infoUid = ResourceLoaderUtils.GetResourceUid(parms.StadiumInfoPath);
            StadiumInfo stadiumInfo = (StadiumInfo)ResourceLoader.Instance.GetResourceByUid(infoUid);

            LoadRequest stadiumPrefabRequest = ResourceLoaderUtils.BuildResourceRequest(
		        parms.StadiumAmbientPrefabPath);
            // The prefab and all textures are requested at this task's own Priority, which is 2.
            ResourceLoader.Instance.Load(stadiumPrefabRequest, Priority);

            List<StadiumInfo.StadiumMaterialInfo> customMaterials = 
                stadiumInfo.GetCustomMaterialsInfoForAmbient(parms.AmbientId);
            if (customMaterials != null && customMaterials.Count > 0)
            {                
                for (int i = 0; i < customMaterials.Count; i++)
                {      
                    // Texture swap: with default "A" and custom "B", mainTexture is cleared and
                    // "A" unloaded before "B" is requested. When the default equals the custom
                    // name, nothing is unloaded.
                    string defaultTexName = stadiumInfo.GetDefaultTextureForMaterial(
		                customMaterials[i].targetMaterial.name);
		            // An empty default name means the material has no default texture to release.
		            if (defaultTexName != string.Empty && defaultTexName != 
		                customMaterials[i].textureName)
                    {
                        customMaterials[i].targetMaterial.mainTexture = null;
		                EnqueueTextureUnload(defaultTexName);
                    }
                    
                    EnqueueTextureLoad(customMaterials[i].textureName);
                }                
            }
            
            string[] lightmaps = stadiumInfo.GetLightmapsForAmbient(parms.AmbientId);
            for (int i = 0; i < lightmaps.Length; i++)
            {
                EnqueueTextureLoad(lightmaps[i]);
            }
        }
        
        /// <summary>
        /// Issues the load request immediately, and only when the texture is not already loaded, so
        /// textures shared by several materials are requested once.
        /// </summary>
        private void EnqueueTextureLoad(string textureName)
        {
            string textureUid = ResourceLoaderUtils.GetResourceUid(
		        textureName, parms.AssetBundleId);

            if (!ResourceLoader.Instance.IsLoaded(textureUid))
            {
                LoadRequest req = ResourceLoaderUtils.BuildResourceRequest(textureName,
		            typeof(Texture2D),
                    parms.AssetBundleId, 
                    parms.StadiumAssetBundlePath,
                    parms.AssetBundleVersion);
                ResourceLoader.Instance.Load(req, Priority);
            }
			
        }
        
        /// <summary>
        /// Unloads only when the texture is loaded, so a default texture that was never loaded
        /// causes no Unload call.
        /// </summary>
        private void EnqueueTextureUnload(string textureName)
        {
            string textureUid = ResourceLoaderUtils.GetResourceUid(
		        textureName, parms.AssetBundleId);

            if (ResourceLoader.Instance.IsLoaded(textureUid))
            {
                ResourceLoader.Instance.Unload(textureUid, typeof(Texture2D));            
            }
        }
    }
}
