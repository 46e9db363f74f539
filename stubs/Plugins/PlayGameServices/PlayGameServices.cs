// Stand-in for Google Play Games services: sign-in always meets a refused licence check, so
// licenseCheckFailedEvent is raised and no one is signed in; achievements are never reached.
using System;
using System.Collections.Generic;

public class GPGAchievementMetadata
{
	public string achievementId;
	public string name;
	public string achievementDescription;
	public double progress;
	public string revealedIconUrl;
	public string unlockedIconUrl;
	public string formattedCompletedSteps;
	public int completedSteps;
	public string formattedNumberOfSteps;
	public int numberOfSteps;
	public double lastUpdatedTimestamp;
	public int state;
	public int type;
}

public static class PlayGameServices
{
	/// <summary>The licence check refuses: licenseCheckFailedEvent on the next frame.</summary>
	public static void authenticate()
	{
		GPGManager.Raise(() => GPGManager.licenseCheckFailedEvent?.Invoke());
	}

	public static void signOut()
	{
		GPGManager.Raise(() => GPGManager.userSignedOutEvent?.Invoke());
	}

	/// <summary>Nothing to show to a player who is not signed in.</summary>
	public static void showAchievements()
	{
	}

	/// <summary>Test use only: the achievements the service lists for this game; none unless a test puts some.</summary>
	public static readonly List<GPGAchievementMetadata> AchievementsForTest = new List<GPGAchievementMetadata>();

	/// <summary>No metadata reaches a device that is not signed in; a test's own list otherwise.</summary>
	public static List<GPGAchievementMetadata> getAllAchievementMetadata()
	{
		return new List<GPGAchievementMetadata>(AchievementsForTest);
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		GPGManager.Raise(() => GPGManager.unlockAchievementFailedEvent?.Invoke(achievementId, "not signed in"));
	}

	public static void incrementAchievement(string achievementId, int numSteps)
	{
		GPGManager.Raise(() => GPGManager.incrementAchievementFailedEvent?.Invoke(achievementId, "not signed in"));
	}
}

public class GPGManager : PluginEventManager<GPGManager>
{
	public static Action<string> authenticationSucceededEvent;
	public static Action<string> authenticationFailedEvent;
	public static Action licenseCheckFailedEvent;
	public static Action userSignedOutEvent;
	public static Action<string> reloadDataForKeyFailedEvent;
	public static Action<string> reloadDataForKeySucceededEvent;
	public static Action<string, string> unlockAchievementFailedEvent;
	public static Action<string, bool> unlockAchievementSucceededEvent;
	public static Action<string, string> incrementAchievementFailedEvent;
	public static Action<string, bool> incrementAchievementSucceededEvent;

	internal static void Raise(Action answer)
	{
		Post(answer);
	}
}
