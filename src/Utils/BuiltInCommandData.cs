/*
 * Starts paid challenge-training sessions, rolls and grants their prizes, and gates access to the
 * daily challenge. ChallengeTraining.StartNew charges through Daily.ConsumeDailyAccess, always as
 * Money, then schedules the challenge with its reward callback and launches the mode. GivePrize
 * and CalculatePrizeAmount then act on the prize stored on the main player. Daily decides access
 * from GameTimerHUB timer 1 and timed component 2, and shows a shop popup when the player cannot
 * pay.
 */
using UnityEngine;

namespace Utils {
	public static class ChallengeTraining{
		
		/// <summary>
		/// Payment is taken before anything is scheduled; if single-player play is not allowed, the
		/// shop opens instead and nothing else happens.
		/// </summary>
		public static void StartNew(ChallengeType challengeType,int level, System.Action<bool> rewardCallBack) {
            if (GameLogic.GameInfo.CanPlaySinglePlayer())
            {
                Daily.ConsumeDailyAccess(Daily.PaymentType.Money);

                UI.DecreaseCreditAnimation(PlayChallengeTraining);
                GameLogic.GameInfo.RemoveStatOnPlaySinglePlayer();
				FootballManagement.DataScopeTracker.Instance.LoadTrainingTeams();
				ScheduledChallengeTraining.Instance.Schedule(challengeType,level);
				ScheduledChallengeTraining.Instance.RewardCallBack = rewardCallBack;

				UIController.Menu.DisableUIColliders();

                // Without credits to remove the mode starts here; otherwise PlayChallengeTraining
                // is left to the callback handed to DecreaseCreditAnimation.
                if (!GameLogic.GameInfo.CanRemoveCredits)
                    PlayChallengeTraining();
            }
            else
            {
                UI.OnShopRequest();
            }
        }

		private static void PlayChallengeTraining()
		{
			GameModes.ZenmeLorGameModeLauncher.Instance.BeginMode(GameModes.GameMode.ChallengeTraining);
		}

		/// <summary>
		/// Variant that runs the caller's playCallBack in place of the credit animation and never
		/// launches the mode itself.
		/// </summary>
		public static void StartNew(ChallengeType challengeType,int level, System.Action playCallBack, System.Action<bool> rewardCallBack) {
            if (GameLogic.GameInfo.CanPlaySinglePlayer())
            {
                Daily.ConsumeDailyAccess(Daily.PaymentType.Money);

                playCallBack();
                GameLogic.GameInfo.RemoveStatOnPlaySinglePlayer();
				FootballManagement.DataScopeTracker.Instance.LoadTrainingTeams();

	
				ScheduledChallengeTraining.Instance.Schedule(challengeType,level);
				
				ScheduledChallengeTraining.Instance.RewardCallBack = rewardCallBack;

				UIController.Menu.DisableUIColliders();
            }
            else
            {
                UI.OnShopRequest();
            }
        }

		/// <summary>
		/// Each prize helper reloads ChallengePrizesManager through the resource loader by uid;
		/// nothing is cached between calls.
		/// </summary>
		public static ChallengePrize GetRandomPrize(){
			RL.ResourceLoader myResLoad = RL.ResourceLoader.Instance;

			string path = RL.ResourceLoaderUtils.GetResourceUid("ChallengePrizes/ChallengePrizesManager");
			ChallengePrizesManager prizesManager = myResLoad.GetResourceByUid(path) as ChallengePrizesManager;

			return prizesManager.GetRandomPrize();
		}

		public static ChallengePrize GetPrize(int hashCode){
			RL.ResourceLoader myResLoad = RL.ResourceLoader.Instance;

			string path = RL.ResourceLoaderUtils.GetResourceUid("ChallengePrizes/ChallengePrizesManager");
			ChallengePrizesManager prizesManager = myResLoad.GetResourceByUid(path) as ChallengePrizesManager;
			ChallengePrize prize = prizesManager.GetPrizeByHashCode(hashCode);

			return prize;
		}

		public static string GetPrizeName(int hashCode){
			RL.ResourceLoader myResLoad = RL.ResourceLoader.Instance;

			string path = RL.ResourceLoaderUtils.GetResourceUid("ChallengePrizes/ChallengePrizesManager");
			ChallengePrizesManager prizesManager = myResLoad.GetResourceByUid(path) as ChallengePrizesManager;
			ChallengePrize prize = prizesManager.GetPrizeByHashCode(hashCode);

			// A Unity object's implicit bool check is false for null, so unknown hash codes give
			// an empty name.
			if(prize){
				return prize.name;
			}
			return string.Empty;
		}

		/// <summary>
		/// On success, executes the prize whose hash code the main player holds as
		/// CurrentChallengePrize.
		/// </summary>
		public static void GivePrize(bool result){

			if(result){
				FootballManagement.ManagementDataManager managementData = FootballManagement.ManagementDataManager.GetInstance();
				
				ChallengePrize prize = GetPrize(managementData.MainPlayer.Data.CurrentChallengePrize);
				prize.Execute();

			}else{
				Debug.Log("Challenge Failed");
			}

		}

		/// <summary>
		/// Writes the main player's CurrentChallengeNumLevels into the prize command's Amount and
		/// returns it, so the amount equals the number of levels.
		/// </summary>
		public static int CalculatePrizeAmount(){
			ChallengePrize prize = GetPrize(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.CurrentChallengePrize);
			CalculatePrizeAmount(prize);
			return prize.GetCommand().GetParam().Amount;
		}

		public static void CalculatePrizeAmount(ChallengePrize prizeObj){
			prizeObj.GetCommand().GetParam().Amount = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.CurrentChallengeNumLevels;
		}

		/// <summary>
		/// Picks a level from 1 to 5 using cumulative chances that sum to 100, against
		/// Random.Range(0,100), which gives 0 to 99. For a level-1 player the chances are 75, 18,
		/// 5, 1, 1, so rand 0–75 gives 1, 76–93 gives 2, 94–98 gives 3 and 99 gives 4.
		/// </summary>
		public static int GetRolledLevel(){

			int[] chances = GetNumLevelsChances();
			
			int rand = Random.Range(0,100);
			int chanceCheck = 0;
			int result = 1;

			for(int i =1;i<=5;i++){
				chanceCheck += chances[i-1];
				// With <=, a rand equal to a running total falls into the lower level.
				if(rand<=chanceCheck){
					result = i;
					break;
				}
			}

			return result;
		}

		private static int[] GetNumLevelsChances(){
			FootballManagement.ManagementDataManager managementData = FootballManagement.ManagementDataManager.GetInstance();
			int myLvl = managementData.MainPlayer.Data.Stats.Level;
			int myLvlCorrected=0;
            // Reference levels for the five buckets; the player's own bucket comes from the
            // cut-offs 12, 37, 62 and 87.
            int[] uppers = new int[5]{1,25,50,75,100};

			if(myLvl <= 12){
				myLvlCorrected = 1;
			}else if(myLvl <= 37)
			{
				myLvlCorrected = 2;
			}else if(myLvl <= 62)
			{
				myLvlCorrected = 3;
			}else if(myLvl <= 87)
			{
				myLvlCorrected = 4;
			}else{
				myLvlCorrected = 5;
			}
			int[] chances = new int[5];
			int chancesSum = 0;

			for(int i =1;i<=5;i++){
				if(i!=myLvlCorrected){
					// Other buckets get half of 60 minus the distance to their reference level, at
					// least 1, with integer division. For level 1, bucket 25 gives (60-24)/2 = 18
					// and bucket 75 gives -7, raised to 1.
					chances[i-1] = Mathf.Max(1,(60-Mathf.Abs(uppers[i-1]-myLvl))/2);
					chancesSum +=chances[i-1];
				}
			}

			// The player's own bucket takes whatever remains of 100.
			chances[myLvlCorrected-1] = 100 - chancesSum;

			return chances;
		}

	}

	public static class Daily
	{
		public enum PaymentType
        {
			Ticket,
			Money
		}

		/// <summary>
		/// Money price of one paid daily access, used both for the affordability check and for the
		/// charge.
		/// </summary>
		static int moneyRequested=500;//MONEY REQUESTED

		public static int MoneyRequested{
			get
			{
				return moneyRequested;
			}
		}

		/// <summary>
		/// Access is free while timer 1 runs or FreeDailyReady holds; otherwise the player needs an
		/// eventTicket consumable or moneyRequested money, depending on paymentType.
		/// </summary>
		public static bool CanAccessDaily(PaymentType paymentType)
		{
			if (GameLogic.GameTimerHUB.Instance.IsTimerRunning(1))
				return true;

			if(FreeDailyReady())
				return true;

			if (paymentType == PaymentType.Ticket)
				return GameLogic.GameInfo.HasConsumable("eventTicket".GetHashCode());
			else if (paymentType == PaymentType.Money)
				return GameLogic.GameInfo.HasMoney(moneyRequested);
						
			return false;
		}

		public static void ConsumeDailyAccess(PaymentType paymentType)
		{
			// A charge is made only when NeedPayment is true and timer 1 is not running.
			if (NeedPayment() == true)
				if (GameLogic.GameTimerHUB.Instance.IsTimerRunning(1) == false)
				{
					if (paymentType == PaymentType.Ticket)
						GameLogic.GameInfo.UseConsumable("eventTicket".GetHashCode());
					else if (paymentType == PaymentType.Money)
						GameLogic.GameInfo.RemoveMoney(moneyRequested);
				}
		}

		public static bool NeedPayment()
		{
			// Once timed component 2 has counted down to zero or below, no payment is needed;
			// before that, payment is needed unless timer 1 is running.
			if (GameLogic.GameTimerHUB.Instance.GetGameTimedComponent(2).CurrentTime <= 0)
				return false;

			if (GameLogic.GameTimerHUB.Instance.IsTimerRunning(1) == false)
				return true;

			return false;
		}

		/// <summary>
		/// Free only when component 2 has run out and the main player has a challenge other than
		/// UNDEFINED.
		/// </summary>
		public static bool FreeDailyReady()
		{
			GameLogic.GameTimedComponent dailyComponent = GameLogic.GameTimerHUB.Instance.GetGameTimedComponent(2);
			bool ready = (dailyComponent.CurrentTime <= 0);
			
			FootballManagement.Player player = FootballManagement.ManagementDataManager.GetInstance().MainPlayer;
			bool hasChallenge = player.Data.CurrentChallenge != ChallengeType.UNDEFINED;
			return ready && hasChallenge;
		}

		public static void ShowCantAccessDaily(PaymentType paymentType)
		{
			UIMenu.PopupMessageChooseParam popupParam = CreatePopUp(paymentType);
			UIController.Menu.ShowPopup("PopupContentChooseWithCharaMenu".GetHashCode(), popupParam);
		}

		/// <summary>
		/// Any payment type other than Ticket gets the money popup.
		/// </summary>
		static UIMenu.PopupMessageChooseParam CreatePopUp(PaymentType paymentType)
		{
			if (paymentType == PaymentType.Ticket)
				return CreateTicketPopUp();

			return CreateMoneyPopUp();
		}

		static UIMenu.PopupMessageChooseParam CreateTicketPopUp()
		{
			string iconName = "character_shopowner";
			return new UIMenu.PopupMessageChooseParam()
			{
				message = LanguageLabelManager.Instance().GetText("notEnoughTicketDailyPopUp"),
                atlasName = "StaffContentAtlas_850",
				iconName = iconName,
				labelName = LanguageLabelManager.Instance().GetText(iconName),
				callBackYes = OpenTicketShop,
				callBackNo = OnCancelPopUpPressed,
				yesEnabled = true,
				noEnabled = true
			};
		}
		static UIMenu.PopupMessageChooseParam CreateMoneyPopUp()
		{
			string iconName = "character_shopowner";
			return new UIMenu.PopupMessageChooseParam()
			{
				message = LanguageLabelManager.Instance().GetText("notEnoughMoneyDailyPopUp"),
                atlasName = "StaffContentAtlas_850",
				iconName = iconName,
				labelName = LanguageLabelManager.Instance().GetText(iconName),
				callBackYes = OpenMoneyShop,
				callBackNo = OnCancelPopUpPressed,
				yesEnabled = true,
				noEnabled = true
			};
		}

		static void OnCancelPopUpPressed()
		{
			GameFXManager.Instance.PlayButtonClick();
		}

		static void OpenTicketShop()
		{
			GameFXManager.Instance.PlayButtonClick();

			// The initial page is set before the shop is shown, and showing pushes the current
			// menu for undo and hides it.
			UIMenu.NavBarContentShop navContent = UIController.Menu.GetMenuContent<UIMenu.NavBarContentShop>("NavBarContentShop".GetHashCode());
			navContent.SetInitialPageToShowWithContentId("TicketShopMenuContent");
			UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfContinueMenuShopItems, "TicketShopMenuContent".GetHashCode());
		}

		static void OpenMoneyShop()
		{
			GameFXManager.Instance.PlayButtonClick();

			UIMenu.PageSelectionIAPContent iapContent = UIController.Menu.GetMenuContent<UIMenu.PageSelectionIAPContent>("PageSelectionIAPContent".GetHashCode());
			// Set before the IAP page is shown, so the page receives it when it opens.
			iapContent.IAPAutoOpen = UIMenu.IAPAutoOpen.Money;
			UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar, "PageSelectionIAPContent".GetHashCode());
		}

	}
}
