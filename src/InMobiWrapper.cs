/*
 * A static singleton between game code and the InMobi component that stops its ad calls once the
 * ad-disabler flag is set. CreateInMobi finds or creates the "InMobi" object with its component,
 * then reads the flag from PlayerPrefs. If the flag is off, it watches main-player changes and
 * turns the flag on when the player owns InfiniteCredits. A pending interstitial load locks the
 * loading screen, AdvertisementEvent unlocks it on a loaded or failed feedback, and only one in
 * every amountOfTimeToShowInterstitial show requests reaches the plugin.
 */
using FootballManagement;
using static StaticConf.Management;
using UnityEngine;

public class InMobiWrapper
{
	const string szInMobi = "InMobi";

	/// <summary>
	/// Counts show requests; it starts at 0, so the first request shows.
	/// </summary>
	int currentAmountForInterstitial;
	/// <summary>
	/// Must be above zero, because ShowInterstitial takes the counter modulo this value.
	/// </summary>
	public int amountOfTimeToShowInterstitial = 4;

	static readonly InMobiWrapper instance;
	const string PPREF_ADV_DISABLED = "PPREF_ADV_DISABLED";

	bool hasPurchasedAdvDisabler;

	public InMobiWrapper()
	{

	}

	static InMobiWrapper()
	{
		instance = new InMobiWrapper();
	}

	public static InMobiWrapper Instance
	{
		get
		{
			return instance;
		}
	}

	public bool HasPurchasedAdvDisabler
	{
		get
		{
			return hasPurchasedAdvDisabler;
		}
		// Writes 1 or 0 under PPREF_ADV_DISABLED and saves at once, so the value survives restarts
		// for AdvDisablerInitializer to read.
		set
		{
			hasPurchasedAdvDisabler = value;
			if(hasPurchasedAdvDisabler)
				PlayerPrefs.SetInt(PPREF_ADV_DISABLED, 1);
			else
				PlayerPrefs.SetInt(PPREF_ADV_DISABLED, 0);
			PlayerPrefs.Save();
		}
	}

	public void CreateInMobi()
	{
		GameObject szInMobiGameObject = GameObject.Find(szInMobi);
		if (!szInMobiGameObject)
		{
			szInMobiGameObject = new GameObject(szInMobi);
		}

		InMobi InMobiComponent = szInMobiGameObject.GetComponent<InMobi>();

		// AddComponent runs the component's Awake, which registers it as InMobi's instance, or
		// destroys this object if another instance already exists.
		if (!InMobiComponent)
		{
			szInMobiGameObject.AddComponent<InMobi>();
		}

		AdvDisablerInitializer();
	}

	public void AdvertisementEvent(InMobi.AdvertisementFeedback feedback, string error)
	{
		if (feedback == InMobi.AdvertisementFeedback.DismissInterstitialScreenEvent)
		{
		}
		if (feedback == InMobi.AdvertisementFeedback.InterstitialFailedEvent)
		{
			Loading.Unlock();
		}
		if (feedback == InMobi.AdvertisementFeedback.InterstitialInteractionEvent)
		{
		}
		// The load finished, so the lock set in InterstitialIsReady is lifted and the ad is shown,
		// subject to the counter.
		if (feedback == InMobi.AdvertisementFeedback.InterstitialLoadedEvent)
		{
			Loading.Unlock();
			ShowInterstitial();
		}
		if (feedback == InMobi.AdvertisementFeedback.ShowInterstitialScreenEvent)
		{
		}
		if (feedback == InMobi.AdvertisementFeedback.BannerInteractionEvent)
		{
		}
		if (feedback == InMobi.AdvertisementFeedback.ShowBannerScreenEvent)
		{
		}
		if (feedback == InMobi.AdvertisementFeedback.BannerRequestSucceededEvent)
		{
		}
		if (feedback == InMobi.AdvertisementFeedback.DismissBannerScreenEvent)
		{
		}
		if (feedback == InMobi.AdvertisementFeedback.BannerRequestFailedEvent)
		{
		}
	}

	public void LoadInterstitial()
	{
		if (!hasPurchasedAdvDisabler)
		{
			InMobi.GetInstance().LoadInterstitial(InterstitialIsReady);
		}
	}

	/// <summary>
	/// A ready ad is shown now. Otherwise a load has started, and the loading screen stays locked
	/// until AdvertisementEvent gets the loaded or failed feedback.
	/// </summary>
	private void InterstitialIsReady(bool interstitialReady)
	{
		if (!hasPurchasedAdvDisabler)
		{
			if (interstitialReady)
			{
				ShowInterstitial();
			}
			else
			{
				Loading.Lock();
			}
		}
	}

	public void ShowInterstitial()
	{
		if (!hasPurchasedAdvDisabler)
		{
			// With 4 and a counter starting at 0, requests 1, 5, 9 and so on see 0 and reach the
			// plugin, while requests 2 to 4 see 1 to 3 and are skipped. The counter advances even
			// when the plugin is not Ready and shows nothing.
			currentAmountForInterstitial = currentAmountForInterstitial % amountOfTimeToShowInterstitial;
			if (currentAmountForInterstitial == 0)
			{
				InMobi.GetInstance().ShowInterstitial();
			}
			currentAmountForInterstitial++;
		}
	}

	public void ShowBanner(InMobiAdPosition position)
	{
		if (!hasPurchasedAdvDisabler)
		{
			// Always asks for the 320x50 size with refresh value 20.
			InMobiAdSize size = InMobiAdSize.Banner_320x50;
			InMobi.GetInstance().CreateBanner(position, size, 20);
		}
	}

	public void DestroyBanner()
	{
		if (!hasPurchasedAdvDisabler)
		{
			InMobi.GetInstance().DestroyBanner();
		}
	}

	void AdvDisablerInitializer()
	{
		// Only a stored 1 turns the flag on, and this method never turns it off.
		if (PlayerPrefs.HasKey(PPREF_ADV_DISABLED) && PlayerPrefs.GetInt(PPREF_ADV_DISABLED) == 1)
			hasPurchasedAdvDisabler = true;

		if (!hasPurchasedAdvDisabler)
		{
			// Subscribes only while ads are still enabled.
			ManagementDataManager.GetInstance().OnMainPlayerChange += OnMainPlayerChange;
		}

	}

	private void OnMainPlayerChange()
	{

		// ORing with the current value keeps the flag true once set. Assigning through the
		// property also persists it.
		HasPurchasedAdvDisabler = hasPurchasedAdvDisabler || ManagementDataManager.GetInstance().MainPlayer.Data.HasItem(PlayerItemsIds.InfiniteCredits);
	}
}
