// Stand-in for the InMobi ads plug-in: no ad is shown. Banner and interstitial requests fail with
// NO_FILL on the next frame, and the interstitial never becomes ready.
using System;
using System.Collections.Generic;

public enum InMobiAdPosition
{
	Top,
	BOTTOM_CENTER
}

public enum InMobiAdSize
{
	Banner_320x50
}

public enum InMobiLogLevel
{
	None
}

public enum IMErrorCode
{
	NO_FILL
}

public static class InMobiAndroid
{
	static string interstitialState = "init";

	public static void setLogLevel(InMobiLogLevel level)
	{
	}

	public static void init(string appId, Dictionary<string, string> extras)
	{
	}

	public static void startSessionManually(Dictionary<string, string> extras)
	{
	}

	public static void endSessionManually(Dictionary<string, string> extras)
	{
	}

	public static void beginSection(string section, Dictionary<string, string> extras)
	{
	}

	public static void endSection(string section, Dictionary<string, string> extras)
	{
	}

	/// <summary>
	/// All four arguments are ignored and no banner view is made, whereas the InMobi plug-in places
	/// a banner of the given size at the given position.
	/// </summary>
	public static void createBanner(InMobiAdPosition position, string appId, InMobiAdSize size, int refreshInterval)
	{
		InMobiAndroidManager.Raise(() => InMobiAndroidManager.onBannerRequestFailedEvent?.Invoke(IMErrorCode.NO_FILL));
	}

	public static void destroyBanner()
	{
	}

	/// <summary>"loading" until the next frame, then "init" again with onInterstitialFailedEvent.</summary>
	public static void loadInterstitial(string appId)
	{
		interstitialState = "loading";
		InMobiAndroidManager.Raise(() =>
		{
			interstitialState = "init";
			InMobiAndroidManager.onInterstitialFailedEvent?.Invoke(IMErrorCode.NO_FILL);
		});
	}

	public static string getInterstitialState()
	{
		return interstitialState;
	}

	public static void showInterstitial()
	{
	}
}

public class InMobiAndroidManager : PluginEventManager<InMobiAndroidManager>
{
	public static Action onDismissInterstitialScreenEvent;
	public static Action<IMErrorCode> onInterstitialFailedEvent;
	public static Action<Dictionary<string, object>> onInterstitialInteractionEvent;
	public static Action onInterstitialLoadedEvent;
	public static Action<Dictionary<string, object>> onIncentCompletedEvent;
	public static Action onShowInterstitialScreenEvent;
	public static Action<Dictionary<string, object>> onBannerInteractionEvent;
	public static Action<IMErrorCode> onBannerRequestFailedEvent;
	public static Action onBannerRequestSucceededEvent;
	public static Action onDismissBannerScreenEvent;
	public static Action onShowBannerScreenEvent;
	public static Action onLeaveApplicationEvent;

	internal static void Raise(Action answer)
	{
		Post(answer);
	}
}
