/*
 * Helpers over AchievementsConst.Bind that turn an achievement identifier into an icon, a color or
 * points, and sum the points of completed achievements in AchievementsTool's current list.
 */
using UnityEngine;
using AchievementsConst;
public static class AchievementsUtils
{

    const int maxAchievementPoint = 100;
    public static string GetAchievementIcon(string achievement)
    {

        if(AchievementsConst.Bind.AchievementsIcons.ContainsKey(achievement))
        {
            return AchievementsConst.Bind.AchievementsIcons[achievement];
        }
        // Unknown identifiers fall back to "player", an icon GetIconColor can resolve.
        return "player";

    }

    public static Color GetIconColor(string icon)
    {
        if (AchievementsConst.Bind.IconsColors.ContainsKey(icon))
        {
            return AchievementsConst.Bind.IconsColors[icon];
        }
        return AchievementsConst.Bind.IconsColors["player"];
    }
    public static int GetAchievementPoints(string achievement)
    {
        if (AchievementsConst.Bind.AchievementsPoints.ContainsKey(achievement))
        {
            return AchievementsConst.Bind.AchievementsPoints[achievement];
        }
        // Unknown identifiers are worth 0, so they never break the total.
        return 0;
    }

    public static int GetTotalAchievementsPoints()
    {
        int obtainedPoints = 0;
        // Each call reads AchievementsList afresh and counts only achievements marked Completed.
        foreach (var achievement in AchievementsTool.Instance.AchievementsList)
        {
            if (achievement.Completed)
            {
                obtainedPoints += GetAchievementPoints(achievement.Identifier);
            }
        }
        return obtainedPoints;
    }

    public static int TotalPoint()
    {
        return maxAchievementPoint;
    }
}
