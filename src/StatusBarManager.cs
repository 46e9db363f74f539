/*
 * Keeps the status bar in step with the main player's data. Initialize caches that PlayerData and
 * fills in the name, flag, level, age, experience, money, gold and credits. It then subscribes to
 * the data's change events and to main-player changes. Money and gold events animate to the new
 * totals, level changes show the target level, and a Personal change redraws the whole bar. When
 * the main player changes, the bar detaches from the old data, clears its init flag and
 * initializes again. OnDestroy detaches as well.
 */
using FootballManagement;
using UIAnimations;
using UnityEngine;

public class StatusBarManager : MonoBehaviour
{
	[SerializeField]
	private UILabel playerName = null;

	[SerializeField]
	private UILabel playerSurname = null;

	[SerializeField]
	private UISprite spriteFlagNat = null;

	[SerializeField]
	private UILabel playerLevel = null;

	[SerializeField]
	private UILabel playerAge = null;

	[SerializeField]
	private ScoreAnimation scoreMoney = null;

	[SerializeField]
	private ScoreAnimation scoreGold = null;
	
	[SerializeField]
	private UISliderAnimation experience = null;

	private UILabel[] mPlayerInfos;

    [SerializeField]
    public CreditManager creditManager = null;

	/// <summary>
	/// Guards Initialize so that repeated calls do not subscribe the handlers twice. Only
	/// OnMainPlayerChanged clears it.
	/// </summary>
	private bool isAlreadyInit = false;

    private PlayerData currPlayerData;

    private void Awake()
    {
        this.enabled = false;
    }

	private void setPlayerData(PlayerData player)
	{
		playerName.text = player.Name.ToUpper();
		playerSurname.text = player.Surname.ToUpper();
		// A CountryId of 0 leaves the flag sprite as it was; otherwise the sprite name is the
		// country's Data.ID.
		if (player.CountryId != 0)
		{
			spriteFlagNat.spriteName = ManagementDataManager.GetInstance().GetCountryById(player.CountryId).Data.ID;
		}
        
        setLevel(player.Stats.Level);
        setAge(player.Stats.age);

        // Initialize sets ValueNow through setExperienceNoAnim before this sets Value, both from
        // the same XpPerc.
        setExperience(player.Stats.XpPerc);

        setMoney(player.Stats.money);
        setGold(player.Stats.gold);
        setCredits(player.Stats.credits);
	}

    private void setMoney(int nMoney)
    {
        scoreMoney.SetScore(nMoney);
    }

    private void setGold(int nGold)
    {
        scoreGold.SetScore(nGold);
    }

    /// <summary>
    /// The money and gold events carry no arguments, so the new totals are read from
    /// currPlayerData.
    /// </summary>
    private void setMoneyForAnimation()
    {
        scoreMoney.SetScoreWithAnimation(currPlayerData.Stats.money);
    }

    private void setGoldForAnimation()
    {
        scoreGold.SetScoreWithAnimation(currPlayerData.Stats.gold);
    }

    private void setLevel(int nLevel)
    {
        playerLevel.text = nLevel.ToString();
    }

    private void setAge(int nAge)
    {
        playerAge.text = nAge.ToString();
    }

    private void setExperienceNoAnim(float nNormExp)
    {
        experience.ValueNow = nNormExp;
    }

    private void setExperience(float nNormExp)
    {
        experience.Value = nNormExp;
    }

    private void setExperienceForAnimation()
    {
    }

	private void setPersonalData(PlayerData.PlayerDataChangeType changeType)
	{
		if (changeType == PlayerData.PlayerDataChangeType.Personal)
		{
            // Re-reads the main player's data before redrawing; the event subscriptions stay on
            // the object captured by Initialize.
            currPlayerData = ManagementDataManager.GetInstance().MainPlayer.Data;
			setPlayerData(currPlayerData);
		}
	}

    private void OnMainPlayerChanged()
    {
        // The flag is cleared so that Initialize runs again. UnSubscribe goes first, while
        // currPlayerData still points to the old data it must detach from.
        isAlreadyInit = false;

        UnSubscribe();

        Initialize();
    }

    private void setCredits(int credits)
    {
        creditManager.SetCredits(credits);
    }

    /// <summary>
    /// Both credit methods read currPlayerData, so Initialize must have run.
    /// </summary>
    public void UpdateCredits()
    {
        setCredits(currPlayerData.Stats.credits);
    }

    public void UpdateCreditsWithAnimation()
    {
        creditManager.UpdateCredit(currPlayerData.Stats.credits);
    }

    private void UnSubscribe()
    {
        // Skipped when currPlayerData is null. The main-player handler is removed inside this
        // check, so it is only detached when player data was set.
        if (currPlayerData != null)
        {
            currPlayerData.OnMoneyUpdate -= new System.Action(setMoneyForAnimation);
            currPlayerData.OnGoldUpdate -= new System.Action(setGoldForAnimation);
            currPlayerData.OnXpUpdate -= new System.Action(setExperienceForAnimation);
            currPlayerData.OnUpdate -= new System.Action<PlayerData.PlayerDataChangeType>(setPersonalData);
            currPlayerData.OnLevelChange -= new System.Action<int, int>(setLevelUpdate);
            ManagementDataManager.GetInstance().OnMainPlayerChange -= new System.Action(OnMainPlayerChanged);
        }
    }

    /// <summary>
    /// Must stay in step with UnSubscribe, which removes the same handlers from the same
    /// currPlayerData.
    /// </summary>
    private void Subscribe()
    {
        currPlayerData.OnMoneyUpdate += new System.Action(setMoneyForAnimation);
        currPlayerData.OnGoldUpdate += new System.Action(setGoldForAnimation);
        currPlayerData.OnXpUpdate += new System.Action(setExperienceForAnimation);
        currPlayerData.OnUpdate += new System.Action<PlayerData.PlayerDataChangeType>(setPersonalData);
        currPlayerData.OnLevelChange += new System.Action<int, int>(setLevelUpdate);
        ManagementDataManager.GetInstance().OnMainPlayerChange += new System.Action(OnMainPlayerChanged);
    }

    private void setLevelUpdate(int levelFrom, int levelTo)
    {
        setLevel(levelTo);
    }

	public void Initialize()
	{
        if (!isAlreadyInit)
        {
            // currPlayerData is set first because every later step and the subscribed handlers
            // read it; creditManager must be assigned in the inspector.
            currPlayerData = ManagementDataManager.GetInstance().MainPlayer.Data;
            creditManager.Initialize();
            setExperienceNoAnim(currPlayerData.Stats.XpPerc);
            setPlayerData(currPlayerData);

            Subscribe();

            isAlreadyInit = true;
        }
	}

    void OnDestroy()
    {
        playerName = null;
        playerSurname = null;
        playerLevel = null;
        scoreMoney = null;
        scoreGold = null;

        if (mPlayerInfos != null)
        {
            for (int i = 0; i < mPlayerInfos.Length; ++i)
            {
                mPlayerInfos[i] = null;
            }
        }
        
        // Runs before currPlayerData is cleared, since UnSubscribe needs it to remove the
        // handlers.
        UnSubscribe();

        mPlayerInfos = null;

        creditManager = null;
        
        currPlayerData = null;
    }
}
