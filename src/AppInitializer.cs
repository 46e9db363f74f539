using UnityEngine;
using Schema;
using Blendshape;

using GameLogic;

public class AppInitializer : MonoBehaviour 
{
	[SerializeField] private TagBag tagBag = null;

	[SerializeField] private Mesh playerHeadBaseMesh = null;
	[SerializeField] private Mesh playerBodyBaseMesh = null;
	[SerializeField] private DisplacementsContainer playerHeadBlendshapeSet = null;
	[SerializeField] private DisplacementsContainer playerBodyBlendshapeSet = null;

	[SerializeField] private AtlasScenesLoader atlasScenesLoader = null;
    [SerializeField] private ManagementAutoloader managementAutoloader = null;
    [SerializeField] private ManagementScheduler managementScheduler = null;
    [SerializeField] private iCloudObject iCloud = null;

	void Awake()
	{
        Application.targetFrameRate = 60;
        Handheld.ClearShaderCache();

        FSM.Instance.Init();

        if (BundleVersion.Cache.Check() == BundleVersion.CacheStatus.CacheNotUpdated)
        {
            ABM.AssetBundlesManager.Instance.OnCleanSystemCache += Init_CleanCache;
            ABM.AssetBundlesManager.Instance.CleanSystemCache();
        }
        else
        {
            Init_CleanCache();
        }
    }

    private void Init_CleanCache()
    {
        BundleVersion.Cache.Update();

        OnInit_iCloud(true);
    }

	private void Init_iCloud()
	{
		iCloud.Create();
		iCloud.LoadFromCloudCompleted += OnInit_iCloud;
		iCloud.LoadFromCloud();
	}

	private void OnInit_iCloud(bool success)
	{
		Init_Language();
	}

    private void Init_Language()
	{
		LanguagePrecache languagePrecache = new LanguagePrecache();
        languagePrecache.Precache(OnInit_Language);
	}

    private void OnInit_Language()
    {
        LanguageLabelManager.Instance().Load();
        ZenmeLorLocalNotifications.Instance.TextsAreReady();

        Init_Application();
    }

    private void Init_Application()
    {
		SocialLib.SocialManager.Instance.Init(SocialLib.SocialNetwork.Facebook);
        InMobiWrapper.Instance.CreateInMobi();

        InAppPurchaseObserverAndroid.GetInstance().Init();

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Init_Data();
        }
        else
        {
            InAppPurchase.Instance.Init((InAppShop.ProductsResult result) =>
            {
                Init_Data();
            });
        }
    }

    private void Init_Data()
    {
        GameProducts.PurchaseDispatcher.Instance.Init();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        GameObject countly = GameObject.Find("Countly");
        DontDestroyOnLoad(countly);

		managementAutoloader.Init();
		managementScheduler.Init();

		GameInfo.Init();

        GameTimerHUB.Instance.Load();

        MatchResourcesManager.Instance.SetTagBag(tagBag);
        MatchResourcesManager.Instance.LoadAll();

        if (!SimulatorConfiguration.Instance.Loaded)
        {
            SimulatorConfiguration.Instance.Load();
        }

        SchemaBindManager.Load();

		PlayerBlendshapeManager.Instance.Init(playerHeadBaseMesh, playerHeadBlendshapeSet, playerBodyBaseMesh, playerBodyBlendshapeSet);

		AchievementsTool.Instance.Connect();

		FootballManagement.DataScopeTracker.Instance.Init();

        UIController.Menu.SetAtlasSceneLoader(atlasScenesLoader);

		GameTimedComponentInitializer.Load();

        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        AscentElemConfigurator.Instance.Init();

        GameModes.ZenmeLorGameModeLauncher.Instance.Init();

#if UNITY_IPHONE
		int iOSGeneration = ExtensionMethodsVersion.GetiOSGeneration();
		if(iOSGeneration >= MATH_CONSTANT.INT_FOUR)
		{
			ShaderSwitcher switcher = Resources.Load<ShaderSwitcher>("Switcher/UberLookUp-Switcher");
			switcher.SwitchShaderNoShadow();
		}
#endif
        FSM.Instance.Run();
    }
}
