using UnityEngine;
using FootballManagement;

/// <summary>
/// Loads, shows and unloads one stadium with one ambient by their ids, for test scenes. The loading
/// itself is done by StadiumLoaderAssistant, whose completions are passed on.
/// </summary>
public class StadiumManager {

	private static StadiumManager instance = null;
	private StadiumConfiguration loadedConfiguration;

	public event System.Action<BaseResourceParams> OnLoadComplete;
	public event System.Action<BaseResourceParams> OnLoadAmbientComplete;

	private StadiumManager()
	{
		StadiumLoaderAssistant.Instance.OnLoadStadiumComplete += HandleLoadStadiumComplete;
		StadiumLoaderAssistant.Instance.OnLoadAmbientComplete += HandleLoadAmbientComplete;
	}

	/// <summary>
	/// Created on first access. The constructor is private.
	/// </summary>
	public static StadiumManager Instance {
		get
		{
			if (instance == null) {
				instance = new StadiumManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// Id of the stadium of the last Load, or null before any.
	/// </summary>
	public string LoadedStadiumID {
		get { return (loadedConfiguration != null) ? loadedConfiguration.StadiumId : null; }
	}

	public string LoadedAmbientID {
		get { return (loadedConfiguration != null) ? loadedConfiguration.AmbientId : null; }
	}

	/// <summary>
	/// Starts loading the stadium and its ambient, with white crowd colours. The level and ambient
	/// are fitted to what the stadium's data offers.
	/// </summary>
	public void Load(string stadiumId, string ambientId, int stadiumLevel, int crowdDensity)
	{
		loadedConfiguration = StadiumConfigurator.GenerateStadiumConfiguration(stadiumId, ambientId, stadiumLevel, crowdDensity, Color.white, Color.white);
		StadiumLoaderAssistant.Instance.Load(loadedConfiguration, false);
	}

	/// <summary>
	/// Makes the loaded stadium the match stadium and shows it. The objects are swapped only once
	/// both the stadium and its ambient are loaded.
	/// </summary>
	public void ShowStadium()
	{
		StadiumLoaderAssistant.Instance.SelectStadium(loadedConfiguration);
		StadiumLoaderAssistant.Instance.Show();
	}

	/// <summary>
	/// Same as ShowStadium; called once the ambient is loaded, it applies the ambient's lightmap
	/// and light to the scene.
	/// </summary>
	public void SetSceneAmbient()
	{
		ShowStadium();
	}

	public void Unload(string stadiumId)
	{
		StadiumLoaderParams stadiumParams = new StadiumLoaderParams(FootballResourceManager._TYPE_PRIMARY_STADIUM) { StadiumId = stadiumId };
		FootballResourceManager.Instance.Destroy(stadiumParams, ResourceManager.SelectOptions.All, null);
	}

	public void UnloadAmbient(string stadiumId, string ambientId)
	{
		StadiumAmbientParams ambientParams = new StadiumAmbientParams(FootballResourceManager._TYPE_PRIMARY_AMBIENT) { StadiumId = stadiumId, AmbientId = ambientId };
		FootballResourceManager.Instance.Destroy(ambientParams, ResourceManager.SelectOptions.All, null);
	}

	private void HandleLoadStadiumComplete(StadiumLoaderParams stadiumParams)
	{
		if (OnLoadComplete != null) {
			OnLoadComplete(stadiumParams);
		}
	}

	private void HandleLoadAmbientComplete(StadiumAmbientParams ambientParams)
	{
		if (OnLoadAmbientComplete != null) {
			OnLoadAmbientComplete(ambientParams);
		}
	}
}
