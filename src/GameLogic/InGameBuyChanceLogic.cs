/*
 * Offers a paid "last chance" during the late minutes of a match. The constructor connects the
 * menu content's buy button to OnBuy, which deducts the price in gold. While active, OnNext runs
 * on each simulator update. It shows the offer when the match time is in range and the player has
 * enough gold. It hides the offer otherwise, or when the main player is injured or sent off.
 * HandleOnPlayerStatusChanged controls the active flag: leaving play locks the offer's buttons,
 * and returning to play restarts the checks.
 */
using UnityEngine;
using System;
using UIMenu;
using MatchSimulator;

namespace GameLogic
{
	public class InGameBuyChanceLogic : IObserver<Simulator>
	{
		/// <summary>
		/// Used both as the price shown on the content and as the minimum gold needed before the
		/// offer appears.
		/// </summary>
		private readonly int BUY_CHANCE_PRICE = 3;
		/// <summary>
		/// Both bounds of this match-minute window are inclusive. For example, minute 80 with at
		/// least 3 gold shows the offer, while minute 74 or 90 hides it.
		/// </summary>
		private readonly int ACTIVATION_TIME_L = 75;
		private readonly int ACTIVATION_TIME_R = 89;
		
		private bool active;
		
		public InGameBuyChanceLogic ()
		{
			// The content must already be registered with UIController.Menu when this object is
			// constructed, because the result is used with no null check.
			InGameBuyChanceContent content = UIController.Menu.GetMenuContent<InGameBuyChanceContent> ("InGameBuyChanceContent".GetHashCode ());
			content.OnBuyCallback = OnBuy;
			content.SetPrice (BUY_CHANCE_PRICE);
			
		}	
		
		#region IObserver members
		
		public void OnCompleted(){}
		
		public void OnError(Exception error){}
		
		#endregion
				
		public void Activate ()
		{
			active = true;
		}
		
		public void Deactivate ()
		{
			active = false;
		}
		
		public void OnNext(Simulator val)
		{
			if (active)
			{
				SoccerResponseData responseData = val.SimulationData.ResponseData as SoccerResponseData;
				if (responseData.ActivePlayer != null)
				{
					// An injury or red card whose active player is the main player hides the
					// offer and skips the time check for this update.
					if (responseData.OutcomeId == MatchSimulator.StaticConf.ID.Outcome.injury || responseData.OutcomeId == MatchSimulator.StaticConf.ID.Outcome.red_card)
					{
						// Tests the Main flag bitwise, so other flags set on the same player do
						// not affect the match.
						if ((responseData.ActivePlayer.Flags & MatchPlayerFlags.Main) > 0)
						{
							HideLastChance();
							return;
						}
					}
				}
				
				SimulatorMatchData matchData = val.MatchData as SimulatorMatchData;
				if (matchData.MatchTime >= ACTIVATION_TIME_L && matchData.MatchTime <= ACTIVATION_TIME_R && GameInfo.HasGold (BUY_CHANCE_PRICE))
				{
					InGameBuyChanceContent tutorialHUD = UIController.Menu.GetMenuContent<InGameBuyChanceContent> ("InGameBuyChanceContent".GetHashCode ());
					// Showing only when inactive means repeated updates inside the window leave a
					// visible offer untouched.
					if (!tutorialHUD.IsActive)
					{
						UIController.Menu.ShowContents ("InGameBuyChanceContent".GetHashCode ());
					}
				}
				else
				{
					HideLastChance();
				}
			}
		}

		/// <summary>
		/// Hides the last chance.
		/// </summary>
		private void HideLastChance ()
		{
			InGameBuyChanceContent content = UIController.Menu.GetMenuContent<InGameBuyChanceContent> ("InGameBuyChanceContent".GetHashCode ());
			if(content.IsActive)
			{
				UIController.Menu.HideContents ("InGameBuyChanceContent".GetHashCode ());
			}
		}		
		
		private void OnBuy()
		{
			GameInfo.RemoveGolds(BUY_CHANCE_PRICE);
		}
		
		/// <summary>
		/// Handles the on player status changed.
		/// </summary>
		/// <param name='pStatus'>
		/// P status.
		/// </param>
		public void HandleOnPlayerStatusChanged (FootballManagement.PlayerStatusInMatch pStatus)
		{
			if (active)
			{
				// The offer is not hidden here; its buttons are only locked, and OnNext stops
				// running its checks.
				if (pStatus == FootballManagement.PlayerStatusInMatch.Expelled
					|| pStatus == FootballManagement.PlayerStatusInMatch.BenchedForSubstitution)
				{
					InGameBuyChanceContent content = UIController.Menu.GetMenuContent<InGameBuyChanceContent> ("InGameBuyChanceContent".GetHashCode ());
					content.DeactivateInteractions();
					
					Deactivate();
				}
			}
			else if (pStatus == FootballManagement.PlayerStatusInMatch.Playing)
			{
				Activate();
			}
		}
	}
}
