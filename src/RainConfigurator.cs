/*
 * Rolls whether a match has rain and keeps the result in a static flag read through
 * RainyWeatherEnabled. The chance is 40% only once the main player owns the Rain item, which
 * UnlockRain grants.
 */
using UnityEngine;
using FootballManagement;
using static StaticConf.Management;

public static class RainConfigurator {
	private const float rainUnlockPercentage = 0.4f;
	private const float rainLockPercentage = 0f;
	private static bool rainyWeatherEnabled = false;

	private const string UnlockRainKey = "UnlockLockRainKey";

	public static bool RainyWeatherEnabled {
		get { return rainyWeatherEnabled; }
	}
	
	public static void Init() {
	}

	public static void UnlockRain () {
		if (ManagementDataManager.GetInstance().MainPlayer != null) {
			ManagementDataManager.GetInstance().MainPlayer.Data.AddItem(PlayerItemsIds.Rain);
		}
	}
	
	public static void ThrowRainChance () {
		float percentage;
		bool playerHasRain = ((ManagementDataManager.GetInstance().MainPlayer != null) &&
		                      (ManagementDataManager.GetInstance().MainPlayer.Data.HasItem(PlayerItemsIds.Rain)));
		
		if (playerHasRain) {
			percentage = rainUnlockPercentage;
		} else {
			percentage = rainLockPercentage;
		}
		
		// Random.value lies in [0,1], so with the locked chance of 0 this comparison is never true
		// and rain stays off.
		rainyWeatherEnabled = Random.value < percentage;
	}
}
