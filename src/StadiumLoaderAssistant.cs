/*
 * A singleton that maps stadium ids to asset bundle ids and resource type numbers, then asks
 * FootballResourceManager to create each stadium as two resources: the stadium itself and its
 * ambient. Load starts both requests. A request is skipped when its resource already exists or
 * when a request with the same GetUniqueId is still pending. Requests flagged with loadingLock
 * hold a Loading.Lock until their completion callback calls Unlock. Once both resources exist,
 * ApplyCustomization pushes level, crowd density, colours and sub-schema onto them. SelectStadium
 * publishes the objects to MatchResourcesManager as "Stadium" and "StadiumAmbient", which Show,
 * Hide and GetActiveStadium later read back.
 */
using UnityEngine;
using System.Collections.Generic;
using RL;
using FootballManagement;

/// <summary>
/// Has only a private constructor; every caller goes through Instance, so the registration tables
/// are built once and shared.
/// </summary>
public class StadiumLoaderAssistant  {
	
	/// <summary>
	/// GetLoadedStadiums turns Primary into resource types 1 (stadium) and 2 (ambient), and
	/// Secondary into 3 and 4; the constructor registers every stadium with 1 and 2.
	/// </summary>
	public enum StadiumPool {Primary, Secondary}
	/// <summary>
	/// LoadStadium and LoadAmbient return NoError when they start a request, AlreadyProcessing when
	/// an identical request is pending, and AlreadyLoaded when the resource exists; Load discards
	/// these results.
	/// </summary>
	public enum StadiumManagerError {NoError, AlreadyProcessing, AlreadyLoaded, NotLoaded}
	
	private static StadiumLoaderAssistant instance = null;
	/// <summary>
	/// Keyed by stadium id; lookups use the indexer, so an id the constructor did not register
	/// throws KeyNotFoundException in GetStadiumBundleId and in the params builders.
	/// </summary>
	private Dictionary<string, int> stadiumIdToBundleId = new Dictionary<string, int>();
	private Dictionary<string, int> stadiumIdToAudioBundleId = new Dictionary<string, int>();
	private Dictionary<string, int> stadiumIdToAudioSharedBundleId = new Dictionary<string, int>();
	/// <summary>
	/// Resource type numbers passed to the StadiumLoaderParams / StadiumAmbientParams constructors,
	/// which decide which FootballResourceManager pool holds the resource.
	/// </summary>
	private Dictionary<string, int> stadiumIdToStadiumResourceType = new Dictionary<string, int>();
	private Dictionary<string, int> stadiumIdToAmbientResourceType = new Dictionary<string, int>();
	/// <summary>
	/// Requests created but not yet reported complete; IsLoading and IsLoadingPending read these
	/// lists.
	/// </summary>
	private List<StadiumLoaderParams> stadiumPendingLoading = new List<StadiumLoaderParams>();
	private List<StadiumAmbientParams> ambientPendingLoading = new List<StadiumAmbientParams>();
	/// <summary>
	/// Subset of the pending lists whose request called Loading.Lock; finding a request here in its
	/// completion callback is what triggers the matching Unlock.
	/// </summary>
	private List<StadiumLoaderParams> stadiumPendingLoadingWithLock = new List<StadiumLoaderParams>();
	private List<StadiumAmbientParams> ambientPendingLoadingWithLock = new List<StadiumAmbientParams>();
	/// <summary>
	/// Raised after the pending lists are updated and customization is applied, with the params
	/// instance handed back by the resource manager.
	/// </summary>
	public event System.Action<StadiumLoaderParams> OnLoadStadiumComplete;
	public event System.Action<StadiumAmbientParams> OnLoadAmbientComplete;
	
	/// <summary>
	/// Every stadium gets resource types 1 and 2. Stadio_cage reuses the street audio bundle rather
	/// than a bundle of its own.
	/// </summary>
	private StadiumLoaderAssistant()
	{
		RegisterStadium("Stadio_olimpico", ABM.AssetBundlesIds.OlimpicStadiumTextures);
		RegisterStadium("Stadio_street", ABM.AssetBundlesIds.StreetStadiumTextures);
		RegisterStadium("New_Stadium", ABM.AssetBundlesIds.InternationalStadiumTextures);
		RegisterStadium("Stadio_favelas", ABM.AssetBundlesIds.FavelasStadiumTextures);
		RegisterStadium("Stadio_indoor", ABM.AssetBundlesIds.IndoorStadiumTextures);
		RegisterStadium("Stadio_cage", ABM.AssetBundlesIds.CageStadiumTextures);

		RegisterStadiumAudio("Stadio_olimpico", ABM.AssetBundlesIds.OlimpicStadiumAudio);
		RegisterStadiumAudio("Stadio_street", ABM.AssetBundlesIds.StreetStadiumAudio);
		RegisterStadiumAudio("New_Stadium", ABM.AssetBundlesIds.InternationalStadiumAudio);
		RegisterStadiumAudio("Stadio_favelas", ABM.AssetBundlesIds.FavelasStadiumAudio);
		RegisterStadiumAudio("Stadio_indoor", ABM.AssetBundlesIds.IndoorStadiumAudio);
		RegisterStadiumAudio("Stadio_cage", ABM.AssetBundlesIds.StreetStadiumAudio);
		
		RegisterStadiumResourceType("Stadio_olimpico", 1, 2);
		RegisterStadiumResourceType("Stadio_street", 1, 2);
		RegisterStadiumResourceType("New_Stadium", 1, 2);
		RegisterStadiumResourceType("Stadio_favelas", 1, 2);
		RegisterStadiumResourceType("Stadio_indoor", 1, 2);
		RegisterStadiumResourceType("Stadio_cage", 1, 2);
	}
		
	/// <summary>
	/// Keeps the first bundle id registered for a stadium and silently ignores later registrations
	/// for the same id; the other Register helpers do the same.
	/// </summary>
	private void RegisterStadium(string stadiumId, int bundleId) {
		if (!stadiumIdToBundleId.ContainsKey(stadiumId) ) {
			stadiumIdToBundleId.Add(stadiumId, bundleId);
		}
	}
	
	private void RegisterStadiumAudio(string stadiumId, int bundleId) {
		if (!stadiumIdToAudioBundleId.ContainsKey(stadiumId) ) {
			stadiumIdToAudioBundleId.Add(stadiumId, bundleId);
		}
	}
	
	private void RegisterStadiumAudioShared(string stadiumId, int bundleId) {
		if (!stadiumIdToAudioSharedBundleId.ContainsKey(stadiumId) ) {
			stadiumIdToAudioSharedBundleId.Add(stadiumId, bundleId);
		}
	}
	
	/// <summary>
	/// The two maps are checked separately, so a stadium already present in one map still receives
	/// its entry in the other.
	/// </summary>
	private void RegisterStadiumResourceType(string stadiumId, int stadiumResourceType, int ambientResourceType) {
		if (!stadiumIdToStadiumResourceType.ContainsKey(stadiumId) ) {
			stadiumIdToStadiumResourceType.Add(stadiumId, stadiumResourceType);
		}
		if (!stadiumIdToAmbientResourceType.ContainsKey(stadiumId) ) {
			stadiumIdToAmbientResourceType.Add(stadiumId, ambientResourceType);
		}		
	}
	public int GetStadiumBundleId(string stadiumId)
	{
		return stadiumIdToBundleId[stadiumId];
	}
	/// <summary>
	/// Created on first access and kept for the rest of the process.
	/// </summary>
	public static StadiumLoaderAssistant Instance {
		get 
		{
			if (instance == null) {
				instance = new StadiumLoaderAssistant();
			}
			return instance;
		}	
	}
	
	/// <summary>
	/// The stadium request is issued before the ambient one; a loadingLock of true adds one Lock
	/// for each request actually started, so between zero and two.
	/// </summary>
	public void Load(StadiumConfiguration stadiumParams, bool loadingLock)
	{
		LoadStadium(stadiumParams,loadingLock);
		LoadAmbient(stadiumParams,loadingLock);
	}
	
	/// <summary>
	/// Builds params from the configuration and starts an asynchronous Create only when no resource
	/// exists yet and no matching request is pending.
	/// </summary>
	private StadiumManagerError LoadStadium(StadiumConfiguration stadiumConf, bool loadingLock)
	{
		StadiumLoaderParams stadiumParams = NewStadiumLoadParams(stadiumConf);
		
		// A count of zero means FootballResourceManager holds no resource for these params yet.
		if (FootballResourceManager.Instance.ResourceCount(stadiumParams) <= 0) {
			if (!IsLoadingPending(stadiumParams)) {	
				if (loadingLock)
				{
					stadiumPendingLoadingWithLock.Add(stadiumParams);
					// Balanced only by loadStadiumComplete; if the callback never runs, the lock
					// stays held.
					Loading.Lock();
				}
				
				stadiumPendingLoading.Add(stadiumParams);
				FootballResourceManager.Instance.Flush(stadiumParams.resourceType, null);
				// loadStadiumComplete runs when creation finishes; the request stays in
				// stadiumPendingLoading until then.
				FootballResourceManager.Instance.Create(stadiumParams, loadStadiumComplete);
				return StadiumManagerError.NoError;
			}
			return StadiumManagerError.AlreadyProcessing;			
		}
		// No callback will run on this path, so the new level, density, colours and sub-schema are
		// applied immediately.
		ApplyCustomization(stadiumConf);
		return StadiumManagerError.AlreadyLoaded;
	}
	
	/// <summary>
	/// Clears the pending state first, so IsLoading and IsLoadingPending are up to date when
	/// subscribers of OnLoadStadiumComplete run.
	/// </summary>
	private void loadStadiumComplete(BaseResourceParams baseLoadParams)
	{
		StadiumLoaderParams stadiumParams = (StadiumLoaderParams)baseLoadParams;
		if (IsLoadingPendingWithLock(stadiumParams))
		{
			stadiumPendingLoadingWithLock.Remove(stadiumParams);
			Loading.Unlock();
		}
		stadiumPendingLoading.Remove(stadiumParams);
		// ApplyCustomization acts only when both stadium and ambient exist. If the ambient is
		// still loading, nothing changes here and loadAmbientComplete applies the same values
		// later.
		ApplyCustomization(NewStadiumConfiguration(stadiumParams));
		if (OnLoadStadiumComplete != null) {
			OnLoadStadiumComplete(stadiumParams);
		}
	}
	
	
	/// <summary>
	/// Same flow as LoadStadium, but with nothing applied on the AlreadyLoaded path; Load has
	/// already run LoadStadium's customization by then.
	/// </summary>
	private StadiumManagerError LoadAmbient(StadiumConfiguration stadiumConf, bool loadingLock)
	{
		StadiumAmbientParams ambientParams = NewAmbientLoadParams(stadiumConf);
		if (FootballResourceManager.Instance.ResourceCount(ambientParams) <= 0) {
			if (!IsLoadingPending(ambientParams)) {
				if (loadingLock)
				{
					ambientPendingLoadingWithLock.Add(ambientParams);
					Loading.Lock();
				}
				ambientPendingLoading.Add(ambientParams);
				FootballResourceManager.Instance.Flush(ambientParams.resourceType, null);
				FootballResourceManager.Instance.Create(ambientParams, loadAmbientComplete);
				return StadiumManagerError.NoError;
			}
			return StadiumManagerError.AlreadyProcessing;			
		}
		
		return StadiumManagerError.AlreadyLoaded;		
	}
	
	private void loadAmbientComplete(BaseResourceParams baseLoadParams)
	{
		StadiumAmbientParams ambientParams = (StadiumAmbientParams)baseLoadParams;
		if (IsLoadingPendingWithLock(ambientParams))
		{
			ambientPendingLoadingWithLock.Remove(ambientParams);
			Loading.Unlock();
		}
		ambientPendingLoading.Remove(ambientParams);
		// The configuration is rebuilt from the ambient params, which carry the same stadium-level
		// fields as the stadium params. Whichever of the two callbacks finishes second applies the
		// customization.
		ApplyCustomization(NewStadiumConfiguration(ambientParams));
		if (OnLoadAmbientComplete != null) {
			OnLoadAmbientComplete(ambientParams);
		}
	}
	
	private StadiumLoaderParams NewStadiumLoadParams(StadiumConfiguration stadiumConf)
	{
		
		// Resource type comes from the stadium map; the three dictionary lookups throw for an
		// unregistered StadiumId.
		return new StadiumLoaderParams(stadiumIdToStadiumResourceType[stadiumConf.StadiumId])
		{
			StadiumId = stadiumConf.StadiumId,
			AssetBundleId = stadiumIdToBundleId[stadiumConf.StadiumId],
			AudioAssetBundleId = stadiumIdToAudioBundleId[stadiumConf.StadiumId],
			SubSchema = stadiumConf.SubSchema,
			StadiumLevel = stadiumConf.StadiumLevel,
			CrowdDensity = stadiumConf.CrowdDensity,
			AmbientId = stadiumConf.AmbientId,
			TeamColor = stadiumConf.TeamColor,
			OpponentColor = stadiumConf.OpponentColor
		};
	}
	
	private StadiumAmbientParams NewAmbientLoadParams(StadiumConfiguration stadiumConf)
	{
		// Ambient params reuse the stadium's texture bundle id and carry no audio bundle id.
		return new StadiumAmbientParams(stadiumIdToAmbientResourceType[stadiumConf.StadiumId])
		{
			StadiumId = stadiumConf.StadiumId,
			AssetBundleId = stadiumIdToBundleId[stadiumConf.StadiumId],
			SubSchema = stadiumConf.SubSchema,
			StadiumLevel = stadiumConf.StadiumLevel,
			CrowdDensity = stadiumConf.CrowdDensity,
			AmbientId = stadiumConf.AmbientId,
			TeamColor = stadiumConf.TeamColor,
			OpponentColor = stadiumConf.OpponentColor
		};
	}	
		
	/// <summary>
	/// Argument order is id, ambient, level, density, sub-schema, team colour, opponent colour,
	/// matching the constructor calls in GetLoadedStadiums and GetActiveStadium.
	/// </summary>
	private StadiumConfiguration NewStadiumConfiguration(StadiumAmbientParams ambientParams)
	{
		return new StadiumConfiguration(
			ambientParams.StadiumId,
			ambientParams.AmbientId,
			ambientParams.StadiumLevel,
			ambientParams.CrowdDensity,
			ambientParams.SubSchema,
			ambientParams.TeamColor,
			ambientParams.OpponentColor);
	}
	
	private StadiumConfiguration NewStadiumConfiguration(StadiumLoaderParams stadiumParams)
	{
		return new StadiumConfiguration(
			stadiumParams.StadiumId,
			stadiumParams.AmbientId,
			stadiumParams.StadiumLevel,
			stadiumParams.CrowdDensity,
			stadiumParams.SubSchema,
			stadiumParams.TeamColor,
			stadiumParams.OpponentColor);		
	}
	
	/// <summary>
	/// Called with both stadium and ambient params, and searches both pending lists by GetUniqueId.
	/// A match in either list counts, so two different instances describing the same request are
	/// treated as one.
	/// </summary>
	private bool IsLoadingPending(StadiumLoaderParams loadParams)
	{
		for (int i = 0; i < stadiumPendingLoading.Count; i++)
		{
			if ( stadiumPendingLoading[i].GetUniqueId() == loadParams.GetUniqueId() )
			{
				return true;
			}
		}
		for (int i = 0; i < ambientPendingLoading.Count; i++)
		{
			if ( ambientPendingLoading[i].GetUniqueId() == loadParams.GetUniqueId() )
			{
				return true;
			}
		}
		return false;
	}

	
	private bool IsLoadingPendingWithLock(StadiumLoaderParams loadParams)
	{
		for (int i = 0; i < stadiumPendingLoadingWithLock.Count; i++)
		{
			if ( stadiumPendingLoadingWithLock[i].GetUniqueId() == loadParams.GetUniqueId() )
			{
				return true;
			}
		}
		for (int i = 0; i < ambientPendingLoadingWithLock.Count; i++)
		{
			if ( ambientPendingLoadingWithLock[i].GetUniqueId() == loadParams.GetUniqueId() )
			{
				return true;
			}
		}		
		return false;
	}
	
	/// <summary>
	/// True while any request, locked or not, is waiting for its completion callback.
	/// </summary>
	public bool IsLoading
	{
		get
		{
			return (stadiumPendingLoading.Count > 0) || (ambientPendingLoading.Count > 0);
		}
	}
	
	/// <summary>
	/// Both halves must exist. For example, a stadium count of 1 with an ambient count of 0 returns
	/// false.
	/// </summary>
	public bool IsLoaded(StadiumConfiguration stadiumConf)
	{
		StadiumLoaderParams stadiumParams = NewStadiumLoadParams(stadiumConf);
		StadiumAmbientParams ambientParams = NewAmbientLoadParams(stadiumConf);
		
		int stadiumCount = FootballResourceManager.Instance.ResourceCount(stadiumParams);
		int ambientCount = FootballResourceManager.Instance.ResourceCount(ambientParams);
		
		return ( (stadiumCount > 0) && (ambientCount > 0) );

	}
	
	/// <summary>
	/// `stadiumPool == 0` selects Primary. Every loaded stadium is paired with every loaded ambient
	/// that has the same StadiumId, so one stadium with two matching ambients yields two
	/// configurations. A stadium with no matching ambient yields none.
	/// </summary>
	public StadiumConfiguration[] GetLoadedStadiums(StadiumPool stadiumPool)
	{
		int loaderType = (stadiumPool == 0)? 1 : 3;
		int ambientType = (stadiumPool == 0)? 2 : 4;
		
		List<StadiumConfiguration> loadedStadiumConf = new List<StadiumConfiguration>();
		BaseResourceParams[] loadedStadiumParams = FootballResourceManager.Instance.GetAllParams(loaderType, ResourceManager.SelectOptions.All);
		BaseResourceParams[] loadedAmbientParams = FootballResourceManager.Instance.GetAllParams(ambientType, ResourceManager.SelectOptions.All);		
		
		for (int i=0; i < loadedStadiumParams.Length; i++)
		{
			StadiumLoaderParams stadiumParams = (StadiumLoaderParams)loadedStadiumParams[i];
			
			GameObject stadium = (GameObject )FootballResourceManager.Instance.GetLatest(stadiumParams);
			string stadiumId = stadiumParams.StadiumId;
			string subSchema = stadiumParams.SubSchema;
			// Colours come from the current shirts in PlayerManager, not from the stored params,
			// so every returned configuration carries the same pair.
			Color teamColor = PlayerManager.Instance.Shirt.GetCurrentTeamColor();
			Color opponentColor = PlayerManager.Instance.Shirt.GetCurrentOpponentColor();
			// Level and density are read from the live Stadium component of the latest created
			// object, not from the params.
			int level = stadium.GetComponent<Stadium>().CurrentStadiumLevel;
			int density = stadium.GetComponent<Stadium>().CurrentCrowdDensity;		
			for (int j=0; j < loadedAmbientParams.Length; j++)
			{
				StadiumAmbientParams ambientParams = (StadiumAmbientParams)loadedAmbientParams[j];
				string ambientId = ambientParams.AmbientId;
				if (ambientParams.StadiumId  == stadiumParams.StadiumId) {
					StadiumConfiguration stadiumConf = new StadiumConfiguration(
						stadiumId,
						ambientId,
						level,
						density,
						subSchema,
						teamColor,
						opponentColor);
					
					loadedStadiumConf.Add(stadiumConf);
				}
			}
		}
		
		return loadedStadiumConf.ToArray();
	}

	
	/// <summary>
	/// Primary entries come first in the result, followed by Secondary.
	/// </summary>
	public StadiumConfiguration[] GetLoadedStadiums()
	{
		StadiumConfiguration[] primarryPool = GetLoadedStadiums(StadiumPool.Primary);
		StadiumConfiguration[] secondayPool = GetLoadedStadiums(StadiumPool.Secondary);
		
		StadiumConfiguration[] stadiums = new StadiumConfiguration[primarryPool.Length + secondayPool.Length];
		primarryPool.CopyTo(stadiums, 0);
		secondayPool.CopyTo(stadiums, primarryPool.Length);
		
		return stadiums;
		
	}

	/// <summary>
	/// Returns null unless both "Stadium" and "StadiumAmbient" are registered. The sub-schema is
	/// read back from the simulator setting that ApplyCustomization writes.
	/// </summary>
	public StadiumConfiguration GetActiveStadium()
	{
		GameObject stadium = MatchResourcesManager.Instance.GetObjectByID("Stadium");
		GameObject stadiumAmbient = MatchResourcesManager.Instance.GetObjectByID("StadiumAmbient");
		StadiumConfiguration configuration = null;
		
		if ((stadium != null) && (stadiumAmbient != null))
		{
			Stadium stadiumComponent = stadium.GetComponent<Stadium>();
			StadiumAmbient stadiumAmbientComponent = stadiumAmbient.GetComponent<StadiumAmbient>();
			
			string subSchema = (string)SimulatorConfiguration.Instance.GetPhasesCustomProp(PhaseCustomProp.SchemaExtractSubSchema)[0];
			configuration = new StadiumConfiguration(
		                           				stadiumComponent.stadiumId,
		                           				stadiumAmbientComponent.AmbientId,
		                           				stadiumComponent.CurrentStadiumLevel,
		                           				stadiumComponent.CurrentCrowdDensity,
		                           				subSchema,
		                           				stadiumComponent.CurrentTeamCrowdColor,
		                           				stadiumComponent.CurrentOpponentCrowdColor);
		}
		// Both objects taken from GetObjectByID are released on every path, including the
		// null-configuration path.
		MatchResourcesManager.Instance.ReleaseObject(stadium);
		MatchResourcesManager.Instance.ReleaseObject(stadiumAmbient);	
		return configuration;
	}

	/// <summary>
	/// The objects are published only when both exist, but customization and audio are attempted
	/// either way. ApplyCustomization itself does nothing unless both resources are loaded.
	/// </summary>
	public void SelectStadium(StadiumConfiguration stadiumConf)
	{
		StadiumLoaderParams stadiumParams = NewStadiumLoadParams(stadiumConf);
		StadiumAmbientParams ambientParams = NewAmbientLoadParams(stadiumConf);
		
		GameObject stadiumObj = (GameObject)FootballResourceManager.Instance.GetLatest(stadiumParams);
		GameObject ambientObj = (GameObject)FootballResourceManager.Instance.GetLatest(ambientParams);
		
		if ((stadiumObj != null) && (ambientObj != null))
		{
			MatchResourcesManager.Instance.Set("Stadium", stadiumObj);
			MatchResourcesManager.Instance.Set("StadiumAmbient", ambientObj);			
		}
		ApplyCustomization(stadiumConf);
		SetStadiumAudioClip(stadiumParams);
	}
		
	/// <summary>
	/// Updates the live Stadium component, the global SchemaExtractSubSchema property and the
	/// resource manager's latest stored params together. Together these keep the object, the
	/// simulator and the params reporting the same values.
	/// </summary>
	private void ApplyCustomization(StadiumConfiguration stadiumConf)
	{
		if (IsLoaded(stadiumConf) )
		{
			StadiumLoaderParams stadiumParams = NewStadiumLoadParams(stadiumConf);
			// Fetches the params instance stored by the resource manager rather than the freshly
			// built copy, so the field writes below persist.
			StadiumLoaderParams latestStadiumParams = (StadiumLoaderParams)FootballResourceManager.Instance.GetLatestParam(stadiumParams);
			GameObject stadiumObj = (GameObject)FootballResourceManager.Instance.GetLatest(stadiumParams);
			
			if(stadiumObj != null)
			{
				Stadium stadium = stadiumObj.GetComponent<Stadium>();
	
				stadium.SetStadiumLevel(stadiumConf.StadiumLevel);
				stadium.SetStadiumCrowdDensity(stadiumConf.CrowdDensity);
				stadium.SetStadiumCrowdColor(stadiumConf.TeamColor, stadiumConf.OpponentColor);
				
				SimulatorConfiguration.Instance.SetPhasesCustomProp(PhaseCustomProp.SchemaExtractSubSchema, stadiumConf.SubSchema);
				
				latestStadiumParams.StadiumLevel = stadiumConf.StadiumLevel;
				latestStadiumParams.CrowdDensity = stadiumConf.CrowdDensity;
				latestStadiumParams.TeamColor = stadiumConf.TeamColor;
				latestStadiumParams.OpponentColor = stadiumConf.OpponentColor;
				latestStadiumParams.SubSchema = stadiumConf.SubSchema;	
	
			}
		}
	}
	
	/// <summary>
	/// On Show, textures, lightmap and ambient are set before activation. Only the stadium object
	/// is activated or deactivated; the ambient object is only fetched and released.
	/// </summary>
	private void SetStadiumActive(bool active)
	{
		GameObject stadium = MatchResourcesManager.Instance.GetObjectByID("Stadium");
		GameObject stadiumAmbient = MatchResourcesManager.Instance.GetObjectByID("StadiumAmbient");
		
		Stadium stadiumComp = (stadium != null)? stadium.GetComponent<Stadium>() : null;
		StadiumAmbient stadiumAmbientComp = (stadiumAmbient != null)? stadiumAmbient.GetComponent<StadiumAmbient>() : null;
		
		if (active) {
			SetStadiumTextures(stadiumComp);
			SetStadiumLightmap(stadiumAmbientComp);
			SetStadiumAmbient(stadiumComp, stadiumAmbientComp);
		}
		
		if (stadium != null)
		{
			stadium.SetActive(active);
			MatchResourcesManager.Instance.ReleaseObject( stadium );
		}
		if (stadiumAmbient != null)
		{
			MatchResourcesManager.Instance.ReleaseObject( stadiumAmbient );
		}
	}
	
	public void Show()
	{
		SetStadiumActive(true);
	}
	
	public void Hide()
	{
		SetStadiumActive(false);
	}
	
	private void SetStadiumLightmap(StadiumAmbient ambient)
	{
		if (ambient != null)
		{
			ambient.SetSceneLightmap();
			ambient.SetStadiumLight();
		}
	}
	
	/// <summary>
	/// Team and opponent flags use the atlasColor of the latest shirt texture sets; each side is
	/// skipped on its own when its set is missing or of another type.
	/// </summary>
	private void SetStadiumTextures(Stadium stadium)
	{	
		if (stadium != null)
		{
			ShirtAtlasTextureLoader.ShirtAtlasTextureSet flagsA =
				FootballResourceManager.Instance.GetLatest(FootballResourceManager._TYPE_TEAM_SHIRT_TEXTURE) as ShirtAtlasTextureLoader.ShirtAtlasTextureSet;
			if (flagsA != null) {
				stadium.SetStadiumTeamFlagsTexture(flagsA.atlasColor);
			}
			
			ShirtAtlasTextureLoader.ShirtAtlasTextureSet flagsB =
				FootballResourceManager.Instance.GetLatest(FootballResourceManager._TYPE_OPPONENT_SHIRT_TEXTURE) as ShirtAtlasTextureLoader.ShirtAtlasTextureSet;
			if (flagsB != null) {
				stadium.SetStadiumOpponentFlagsTexture(flagsB.atlasColor);
			}
	
		}
	}
	
	private void SetStadiumAmbient(Stadium stadium, StadiumAmbient ambient)
	{
		if ((stadium != null) && (ambient != null)) {		
			// The ambient is applied relative to Camera.main, the camera tagged MainCamera at the
			// time of the call.
			stadium.SetAmbient(ambient.AmbientId, (Camera.main));
		}
	}
	
	/// <summary>
	/// The audio resource is looked up by a uid built from AudioResourceName and
	/// AudioAssetBundleId. When nothing is found under that uid, the stadium sounds are left
	/// unchanged.
	/// </summary>
	private void SetStadiumAudioClip(StadiumLoaderParams stadiumLoadParams)
	{
		string stadiumAudioUID = ResourceLoaderUtils.GetResourceUid(stadiumLoadParams.AudioResourceName, stadiumLoadParams.AudioAssetBundleId);
		UnityEngine.Object stadiumAudioOBJ = ResourceLoader.Instance.GetResourceByUid(stadiumAudioUID);
		
		if (stadiumAudioOBJ != null)
		{
			AudioSet.StadiumCollector stadiumAudioCollector = (AudioSet.StadiumCollector)stadiumAudioOBJ;
			StadiumAmbienceManager.Instance.LoadStadiumSounds(stadiumAudioCollector);
		}
		
	}
		

}
