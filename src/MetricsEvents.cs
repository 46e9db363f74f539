/*
 * Sends gameplay and purchase analytics to two services. Each public method builds a Countly event
 * whose segmentation carries its own fields plus the device language, the genuine flags, the
 * platform and a fixed bundleVersion literal, and most methods also log a Flurry event. Every
 * Flurry call that has parameters fills the single static flurryDictionary and clears it first.
 * The two purchase-intention methods hand their Flurry part to Post_IAP_Initiated. The IAP helpers
 * read the main player's level, gold and money from ManagementDataManager, so that data must exist
 * before they run.
 */
using UnityEngine;
using FootballManagement;
using System.Collections.Generic;
using Analytics;

public static class MetricsEvents
{

    /// <summary>
    /// One dictionary instance is reused by every parameterised Flurry call and passed to LogEvent
    /// as is. The object handed to one call is emptied and refilled by the next Flurry call in this
    /// class.
    /// </summary>
    private static  Dictionary<string, string> flurryDictionary = new Dictionary<string, string>();

    /// <summary>
    /// Reports that a player started buying a money pack, with amount being the virtual money the
    /// pack grants. The Flurry part goes through Post_IAP_Initiated with the money slots filled and
    /// the gold slots set to 0 and "none". For a 500-money pack with id P, Flurry receives
    /// virtualMoney=500, idProductMoney=P, virtualGold=0 and idProductGold=none.
    /// </summary>
    public static void PostPurchaseIntentionMoney(float euroPrice, int amount, string idProduct)
    {
        CountlyEvent e = new CountlyEvent();
        e.Key = "Purchase money intention";
        // Count is 1 per call and Sum carries the euro price. Countly adds these up per key, so
        // ten intentions at 1.99 give Count 10 and Sum 19.9.
        e.Count = 1;
        e.Sum = euroPrice;
        Dictionary<string, string> segmentation = new Dictionary<string, string>();
        segmentation.Add("idProduct", idProduct);
        segmentation.Add("virtualMoney", amount.ToString());
        // The device context is repeated in every Countly event of the class. Enum and bool values
        // go out as their ToString names, for example True or False for genuine.
        segmentation.Add("systemLanguage", Application.systemLanguage.ToString());
        segmentation.Add("genuine", Application.genuine.ToString());
        segmentation.Add("genuineCheckAvailable", Application.genuineCheckAvailable.ToString());
        segmentation.Add("platform", Application.platform.ToString());
        segmentation.Add("bundleVersion", "2.31");
        e.Segmentation = segmentation;

        // The Countly event is posted before the Flurry part runs. A failure in the player lookup
        // inside Post_IAP_Initiated therefore still leaves this event sent.
        Countly.Instance.PostEvent(e);

        // Flurry 

        Post_IAP_Initiated(amount, idProduct, 0, "none");

    }

    /// <summary>
    /// This is the gold counterpart of PostPurchaseIntentionMoney. The amount goes under
    /// virtualGold, and the Flurry call fills the last two slots (gold amount, gold id) while the
    /// money slots get 0 and "none".
    /// </summary>
    public static void PostPurchaseIntentionGold(float euroPrice, int amount, string idProduct)
    {
        CountlyEvent e = new CountlyEvent();
        e.Key = "Purchase gold intention";
        e.Count = 1;
        e.Sum = euroPrice;
        Dictionary<string, string> segmentation = new Dictionary<string, string>();
        segmentation.Add("idProduct", idProduct);
        segmentation.Add("virtualGold", amount.ToString());
        segmentation.Add("systemLanguage", Application.systemLanguage.ToString());
        segmentation.Add("genuine", Application.genuine.ToString());
        segmentation.Add("genuineCheckAvailable", Application.genuineCheckAvailable.ToString());
        segmentation.Add("platform", Application.platform.ToString());
        segmentation.Add("bundleVersion", "2.31");
        e.Segmentation = segmentation;

        Countly.Instance.PostEvent(e);

        // Flurry 

        Post_IAP_Initiated(0, "none", amount, idProduct);

    }

    #region FLURRY
    /// <summary>
    /// Logs a tap on the purchase menu to Flurry only. It sends the player's level, gold and money
    /// and the seconds since the app started.
    /// </summary>
    public static void Post_IAP_MENU_TAP() {
        
        // The dictionary is cleared first because it still holds the previous Flurry event's keys,
        // and Dictionary.Add throws on a repeated key.
        flurryDictionary.Clear();
        flurryDictionary.Add("playerLevel", ManagementDataManager.GetInstance().MainPlayer.Data.Stats.Level.ToString());
        flurryDictionary.Add("gold possessed", ManagementDataManager.GetInstance().MainPlayer.Data.Stats.gold.ToString());
        flurryDictionary.Add("money possessed", ManagementDataManager.GetInstance().MainPlayer.Data.Stats.money.ToString());
        // realtimeSinceStartup counts real seconds and ignores Time.timeScale, so slow motion in a
        // match does not shrink this value.
        flurryDictionary.Add("Duration", Time.realtimeSinceStartup.ToString());
        IAnalytics flurry = MonoSingleton<Analytics.Flurry>.Instance;
        flurry.LogEvent("IAP_Menu_Tap", flurryDictionary );

    }

    /// <summary>
    /// Flurry-only record of a started purchase. Callers fill one currency pair and mark the other
    /// with 0 and "none", so both pairs are always present. The four product keys differ from the
    /// four player keys added before them, so Add never meets a duplicate.
    /// </summary>
    public static void Post_IAP_Initiated(int moneyAmount,string idProductMoney, int goldAmount, string idProductGold) {
        flurryDictionary.Clear();
        flurryDictionary.Add("playerLevel", ManagementDataManager.GetInstance().MainPlayer.Data.Stats.Level.ToString());
        flurryDictionary.Add("gold possessed", ManagementDataManager.GetInstance().MainPlayer.Data.Stats.gold.ToString());
        flurryDictionary.Add("money possessed", ManagementDataManager.GetInstance().MainPlayer.Data.Stats.money.ToString());
        flurryDictionary.Add("Duration", Time.realtimeSinceStartup.ToString());
        flurryDictionary.Add("idProductGold", idProductGold);
        flurryDictionary.Add("virtualGold", goldAmount.ToString());
        flurryDictionary.Add("idProductMoney", idProductMoney);
        flurryDictionary.Add("virtualMoney", moneyAmount.ToString());

        IAnalytics flurry = MonoSingleton<Analytics.Flurry>.Instance;
        flurry.LogEvent("IAP_initiated", flurryDictionary);

    }

    /// <summary>
    /// Sends the same player snapshot as Post_IAP_MENU_TAP under the IAP_cancelled name. No product
    /// or currency is included.
    /// </summary>
    public static void Post_IAP_Cancelled() {
        flurryDictionary.Clear();
        flurryDictionary.Add("playerLevel", ManagementDataManager.GetInstance().MainPlayer.Data.Stats.Level.ToString());
        flurryDictionary.Add("gold possessed", ManagementDataManager.GetInstance().MainPlayer.Data.Stats.gold.ToString());
        flurryDictionary.Add("money possessed", ManagementDataManager.GetInstance().MainPlayer.Data.Stats.money.ToString());
        flurryDictionary.Add("Duration", Time.realtimeSinceStartup.ToString());
        IAnalytics flurry = MonoSingleton<Analytics.Flurry>.Instance;
        flurry.LogEvent("IAP_cancelled", flurryDictionary);

    }

    #endregion

    /// <summary>
    /// Reports a completed money purchase. Countly gets the euro price as Sum plus the device
    /// fields. Flurry gets only idProduct, amount and euroPrice as strings.
    /// </summary>
    public static void PostPurchaseMoney(float euroPrice, int amount, string idProduct)
	{
		CountlyEvent e = new CountlyEvent();
		e.Key = "Purchase money (\u20ac)";
		e.Count = 1;
		e.Sum = euroPrice;
		Dictionary<string, string> segmentation = new Dictionary<string, string>();
		segmentation.Add("idProduct", idProduct);
		segmentation.Add("virtualMoney", amount.ToString());
		segmentation.Add("systemLanguage", Application.systemLanguage.ToString());
		segmentation.Add("genuine", Application.genuine.ToString());
		segmentation.Add("genuineCheckAvailable", Application.genuineCheckAvailable.ToString());
		segmentation.Add("platform", Application.platform.ToString());
		segmentation.Add("bundleVersion", "2.31");
		e.Segmentation = segmentation;
		Countly.Instance.PostEvent(e);
		// The previous Flurry keys are removed first because Add throws on a duplicate key.
		flurryDictionary.Clear();
		flurryDictionary.Add("idProduct", idProduct);
		flurryDictionary.Add("amount", amount.ToString());
		// float.ToString formats with the current culture, so the decimal separator in this value
		// can differ from one device to another.
		flurryDictionary.Add("euroPrice", euroPrice.ToString());
		IAnalytics flurry = MonoSingleton<Analytics.Flurry>.Instance;
		flurry.LogEvent("Purchase money (€)", flurryDictionary);
	}

    /// <summary>
    /// Gold counterpart of PostPurchaseMoney. Countly gets the amount under virtualGold, while the
    /// Flurry data keeps the generic amount key for both currencies.
    /// </summary>
    public static void PostPurchaseGold(float euroPrice, int amount, string idProduct)
    {
        CountlyEvent e = new CountlyEvent();
        e.Key = "Purchase gold (€)";
        e.Count = 1;
        e.Sum = euroPrice;
        Dictionary<string, string> segmentation = new Dictionary<string, string>();
        segmentation.Add("idProduct", idProduct);
        segmentation.Add("virtualGold", amount.ToString());
        segmentation.Add("systemLanguage", Application.systemLanguage.ToString());
        segmentation.Add("genuine", Application.genuine.ToString());
        segmentation.Add("genuineCheckAvailable", Application.genuineCheckAvailable.ToString());
        segmentation.Add("platform", Application.platform.ToString());
        segmentation.Add("bundleVersion", "2.31");
        e.Segmentation = segmentation;

        Countly.Instance.PostEvent(e);

        // Flurry 

        flurryDictionary.Clear();
        flurryDictionary.Add("idProduct", idProduct);
        flurryDictionary.Add("amount", amount.ToString());
        flurryDictionary.Add("euroPrice", euroPrice.ToString());

        IAnalytics flurry = MonoSingleton<Analytics.Flurry>.Instance;
        flurry.LogEvent("Purchase gold (€)", flurryDictionary);

    }

    /// <summary>
    /// Logs the purchase of an in-game item. The type and level come from the caller and are sent
    /// unchanged to both services.
    /// </summary>
    public static void PostPurchaseItem(string itemId, string type,  int level)
    {
        CountlyEvent e = new CountlyEvent();
        e.Key = "Purchase item";
        e.Count = 1;
        // Sum is 1 here rather than a price, so the Countly sum for this key counts purchases
        // instead of money spent.
        e.Sum = 1;
        Dictionary<string, string> segmentation = new Dictionary<string, string>();
        segmentation.Add("itemId", itemId);
        segmentation.Add("itemType", type);
        segmentation.Add("itemLevel", level.ToString());
        segmentation.Add("systemLanguage", Application.systemLanguage.ToString());
        segmentation.Add("genuine", Application.genuine.ToString());
        segmentation.Add("genuineCheckAvailable", Application.genuineCheckAvailable.ToString());
        segmentation.Add("platform", Application.platform.ToString());
        segmentation.Add("bundleVersion", "2.31");
        e.Segmentation = segmentation;

        Countly.Instance.PostEvent(e);

        // Flurry
        flurryDictionary.Clear();
        flurryDictionary.Add("itemId", itemId);
        flurryDictionary.Add("itemType", type);
        flurryDictionary.Add("itemLevel", level.ToString());

        IAnalytics flurry = MonoSingleton<Analytics.Flurry>.Instance;
        flurry.LogEvent("Purchase item", flurryDictionary);
    }

    /// <summary>
    /// Logs a move to a new division with the reason, career caps and player level. The division
    /// number is first put on one progressive scale before both services receive it.
    /// </summary>
    public static void PostNewLeagueDivision(FootballManagement.CompetitionType leagueType, int divisionNumber, int careerCaps, int playerLevel, FootballManagement.DivisionChangeReason reason)
    {
        int progressiveNumber;
        // StreetLeague divisions are shifted up by 3, while every other CompetitionType passes its
        // number unchanged. For example, StreetLeague division 2 is sent as 5, and division 2 of
        // any other competition is sent as 2.
        if(leagueType == CompetitionType.StreetLeague)
        {
            progressiveNumber = 3 + divisionNumber;
        }
        else
        {
            progressiveNumber = divisionNumber;
        }
        
        CountlyEvent e = new CountlyEvent();
        e.Key = "New league division";
        e.Count = 1;
        e.Sum = 1;
        Dictionary<string, string> segmentation = new Dictionary<string, string>();
        segmentation.Add("divisionNumber", progressiveNumber.ToString());
        segmentation.Add("reason", reason.ToString());
        segmentation.Add("careerCaps", careerCaps.ToString());
        segmentation.Add("playerLevel", playerLevel.ToString());
        segmentation.Add("systemLanguage", Application.systemLanguage.ToString());
        segmentation.Add("genuine", Application.genuine.ToString());
        segmentation.Add("genuineCheckAvailable", Application.genuineCheckAvailable.ToString());
        segmentation.Add("platform", Application.platform.ToString());
        segmentation.Add("bundleVersion", "2.31");
        e.Segmentation = segmentation;

        Countly.Instance.PostEvent(e);

        // Flurry
        flurryDictionary.Clear();
        flurryDictionary.Add("divisionNumber", progressiveNumber.ToString());
        flurryDictionary.Add("reason", reason.ToString());
        flurryDictionary.Add("careerCaps", careerCaps.ToString());
        flurryDictionary.Add("playerLevel", playerLevel.ToString());
        
        IAnalytics flurry = MonoSingleton<Analytics.Flurry>.Instance;
        // The Flurry name capitalises League, unlike the Countly key, so the two services list
        // this event under different spellings.
        flurry.LogEvent("New League division", flurryDictionary);
    }

    #region matches
    /// <summary>
    /// Sends a Countly event with device fields only. Standard, challenge and replay-share events
    /// log nothing to Flurry.
    /// </summary>
    public static void PostPlayStandardMatch()
    {
        CountlyEvent e = new CountlyEvent();
        e.Key = "Play standard match";
        e.Count = 1;
        e.Sum = 1;
        Dictionary<string, string> segmentation = new Dictionary<string, string>();
        segmentation.Add("systemLanguage", Application.systemLanguage.ToString());
        segmentation.Add("genuine", Application.genuine.ToString());
        segmentation.Add("genuineCheckAvailable", Application.genuineCheckAvailable.ToString());
        segmentation.Add("platform", Application.platform.ToString());
        segmentation.Add("bundleVersion", "2.31");
        e.Segmentation = segmentation;
        
        Countly.Instance.PostEvent(e);

    }

    /// <summary>
    /// Sends a Countly event with device fields, then a parameterless Flurry event. The shared
    /// flurryDictionary is not touched.
    /// </summary>
    public static void PostPlayFriendlyMatch()
    {
        CountlyEvent e = new CountlyEvent();
        e.Key = "Play friendly match";
        e.Count = 1;
        e.Sum = 1;
        Dictionary<string, string> segmentation = new Dictionary<string, string>();
        segmentation.Add("systemLanguage", Application.systemLanguage.ToString());
        segmentation.Add("genuine", Application.genuine.ToString());
        segmentation.Add("genuineCheckAvailable", Application.genuineCheckAvailable.ToString());
        segmentation.Add("platform", Application.platform.ToString());
        segmentation.Add("bundleVersion", "2.31");
        e.Segmentation = segmentation;

        Countly.Instance.PostEvent(e);

        // Flurry
        IAnalytics flurry = MonoSingleton<Analytics.Flurry>.Instance;
        // Flurry gets the name Friendly Match, which differs from the Countly key Play friendly
        // match.
        flurry.LogEvent("Friendly Match");

    }

    /// <summary>
    /// Same shape as PostPlayFriendlyMatch, using the online-match names on both services.
    /// </summary>
    public static void PostPlayOnlineMatch()
    {
        CountlyEvent e = new CountlyEvent();
        e.Key = "Play online match";
        e.Count = 1;
        e.Sum = 1;
        Dictionary<string, string> segmentation = new Dictionary<string, string>();
        segmentation.Add("systemLanguage", Application.systemLanguage.ToString());
        segmentation.Add("genuine", Application.genuine.ToString());
        segmentation.Add("genuineCheckAvailable", Application.genuineCheckAvailable.ToString());
        segmentation.Add("platform", Application.platform.ToString());
        segmentation.Add("bundleVersion", "2.31");
        e.Segmentation = segmentation;

        Countly.Instance.PostEvent(e);

        // Flurry
        IAnalytics flurry = MonoSingleton<Analytics.Flurry>.Instance;
        flurry.LogEvent("Online Match");

    }

    /// <summary>
    /// Logs a training session. The Utils.SkillType value is first translated to the matching
    /// PlayerData.PlayerFootballSkill, so both services record the player-data names.
    /// </summary>
    public static void PostPlayTraining(Utils.SkillType skill)
    {
        PlayerData.PlayerFootballSkill trainedSkill;
        switch(skill)
        {
            case Utils.SkillType.POWER:
                trainedSkill = PlayerData.PlayerFootballSkill.Power;
                break;
            case Utils.SkillType.CONTROL:
                trainedSkill = PlayerData.PlayerFootballSkill.Control;
                break;
            case Utils.SkillType.TECHNIQUE:
                trainedSkill = PlayerData.PlayerFootballSkill.Technique;
                break;
            case Utils.SkillType.ENDURANCE:
                trainedSkill = PlayerData.PlayerFootballSkill.Endurance;
                break;
            case Utils.SkillType.VISION:
                trainedSkill = PlayerData.PlayerFootballSkill.Vision;
                break;
            case Utils.SkillType.POWER_FEAT:
                trainedSkill = PlayerData.PlayerFootballSkill.PowerFeat;
                break;
            case Utils.SkillType.CONTROL_FEAT:
                trainedSkill = PlayerData.PlayerFootballSkill.ControlFeat;
                break;
            case Utils.SkillType.TECHNIQUE_FEAT:
                trainedSkill = PlayerData.PlayerFootballSkill.TechniqueFeat;
                break;
            case Utils.SkillType.ENDURANCE_FEAT:
                trainedSkill = PlayerData.PlayerFootballSkill.EnduranceFeat;
                break;
            case Utils.SkillType.VISION_FEAT:
                trainedSkill = PlayerData.PlayerFootballSkill.VisionFeat;
                break;
            // Any SkillType value not listed above is reported as Power. In the data, such
            // sessions look the same as real Power training.
            default:
                trainedSkill = PlayerData.PlayerFootballSkill.Power;
                break;
        }
        
        CountlyEvent e = new CountlyEvent();
        e.Key = "Play training";
        e.Count = 1;
        e.Sum = 1;
        Dictionary<string, string> segmentation = new Dictionary<string, string>();
        segmentation.Add("skill", trainedSkill.ToString());
        segmentation.Add("systemLanguage", Application.systemLanguage.ToString());
        segmentation.Add("genuine", Application.genuine.ToString());
        segmentation.Add("genuineCheckAvailable", Application.genuineCheckAvailable.ToString());
        segmentation.Add("platform", Application.platform.ToString());
        segmentation.Add("bundleVersion", "2.31");
        e.Segmentation = segmentation;

        Countly.Instance.PostEvent(e);

        // Flurry
        flurryDictionary.Clear();
        flurryDictionary.Add("skill", trainedSkill.ToString());

        IAnalytics flurry = MonoSingleton<Analytics.Flurry>.Instance;
        // The Flurry event is named Player skills, while the Countly key is Play training.
        flurry.LogEvent("Player skills", flurryDictionary);

    }

    /// <summary>
    /// Countly-only event carrying the device fields and nothing else.
    /// </summary>
    public static void PostPlayChallengeMatch()
    {
        CountlyEvent e = new CountlyEvent();
        e.Key = "Play challenge match";
        e.Count = 1;
        e.Sum = 1;
        Dictionary<string, string> segmentation = new Dictionary<string, string>();
        segmentation.Add("systemLanguage", Application.systemLanguage.ToString());
        segmentation.Add("genuine", Application.genuine.ToString());
        segmentation.Add("genuineCheckAvailable", Application.genuineCheckAvailable.ToString());
        segmentation.Add("platform", Application.platform.ToString());
        segmentation.Add("bundleVersion", "2.31");
        e.Segmentation = segmentation;

        Countly.Instance.PostEvent(e);

        
    }

    /// <summary>
    /// Sends a Countly event with device fields, then a parameterless Flurry event.
    /// </summary>
    public static void PostPlayCoachRelationTraining()
    {
        CountlyEvent e = new CountlyEvent();
        e.Key = "Play coach relation training";
        e.Count = 1;
        e.Sum = 1;
        Dictionary<string, string> segmentation = new Dictionary<string, string>();
        segmentation.Add("systemLanguage", Application.systemLanguage.ToString());
        segmentation.Add("genuine", Application.genuine.ToString());
        segmentation.Add("genuineCheckAvailable", Application.genuineCheckAvailable.ToString());
        segmentation.Add("platform", Application.platform.ToString());
        segmentation.Add("bundleVersion", "2.31");
        e.Segmentation = segmentation;

        Countly.Instance.PostEvent(e);

        // Flurry
        IAnalytics flurry = MonoSingleton<Analytics.Flurry>.Instance;
        // Flurry gets the name Coach Relation, which differs from the Countly key.
        flurry.LogEvent("Coach Relation");
    }
    #endregion

    #region share only for sharing replay Fb
    /// <summary>
    /// Marks the start of a replay share and pairs with PostCompletedShareReplay. Comparing the two
    /// Countly counts shows how many started shares were finished.
    /// </summary>
    public static void PostStartedShareReplay()
    {
        CountlyEvent e = new CountlyEvent();
        e.Key = "Started Share Replay";
        e.Count = 1;
        e.Sum = 1;
        Dictionary<string, string> segmentation = new Dictionary<string, string>();
        segmentation.Add("systemLanguage", Application.systemLanguage.ToString());
        segmentation.Add("genuine", Application.genuine.ToString());
        segmentation.Add("genuineCheckAvailable", Application.genuineCheckAvailable.ToString());
        segmentation.Add("platform", Application.platform.ToString());
        segmentation.Add("bundleVersion", "2.31");
        e.Segmentation = segmentation;

        Countly.Instance.PostEvent(e);

    }

    /// <summary>
    /// Sends the Countly event for a finished replay share, with device fields only.
    /// </summary>
    public static void PostCompletedShareReplay()
    {
        CountlyEvent e = new CountlyEvent();
        e.Key = "Completed Share Replay";
        e.Count = 1;
        e.Sum = 1;
        Dictionary<string, string> segmentation = new Dictionary<string, string>();
        segmentation.Add("systemLanguage", Application.systemLanguage.ToString());
        segmentation.Add("genuine", Application.genuine.ToString());
        segmentation.Add("genuineCheckAvailable", Application.genuineCheckAvailable.ToString());
        segmentation.Add("platform", Application.platform.ToString());
        segmentation.Add("bundleVersion", "2.31");
        e.Segmentation = segmentation;

        Countly.Instance.PostEvent(e);
    }

    #endregion
}
