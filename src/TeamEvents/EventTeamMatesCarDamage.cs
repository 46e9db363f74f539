/*
 * Defines a two-choice team event about a damaged car. SetCustomization prices the damage at a
 * quarter of the price of the player's highest-level owned car and writes that amount into a
 * randomly chosen localized page. Yes, labelled pay, opens the relation grid, charges that amount
 * and applies relationGain. No, labelled charge, opens the same grid and applies relationLoss
 * instead. Both choices target the team found while checking requirements and disable random
 * events.
 */
using UnityEngine;
using LifeEvents;
using FootballManagement;
using UIMenu;

namespace TeamEvents
{
	public class EventTeamMatesCarDamage : SoccerLifeEvent
	{
		private const LifeEventStyle eventStyle = LifeEventStyle.Default;
		private const SoccerEventType eventType = SoccerEventType.Default;
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Double;
	
		/// <summary>
		/// This placeholder in the localized page text is replaced by the money amount.
		/// </summary>
		private const string moneyTag = "<MONEY>";
		
		private SpecificTeamMacroType selectedType;
		/// <summary>
		/// SetCustomization sets this and SetYes reads it, so the charge equals the amount shown
		/// only when both run for the same showing.
		/// </summary>
		private int moneyLoss;
		private float relationGain;
		private float relationLoss;
		private string[] pages;
	
		public EventTeamMatesCarDamage(string eventId, float relationGain, float relationLoss, SpecificTeamMacroType teamMacroType, params string[] randomPages) : base(eventId, eventStyle, eventType, eventChoice)
		{
			this.relationGain = relationGain;
			this.relationLoss = relationLoss;
			this.pages = randomPages;
			this.selectedType = teamMacroType;
		}
		protected override void SetCustomization(ref EventCustomization customization)
		{
			// MoneyPrice / 4 is integer division done before Abs, so a price of 1003 gives 250.
			moneyLoss = Mathf.Abs(ManagementDataManager.GetInstance().MainPlayer.GetHighestLevelOwnedItem(ItemType.Car).MoneyPrice / 4);
			
			// The key is resolved to its localized text first, so the tag replacement works on the
			// text that is actually shown.
			string text = LanguageTagManager.Instance().GetText(pages[Random.Range(0, pages.Length)]);
			
			text = text.Replace(moneyTag, moneyLoss.ToString());
			
			customization.SetPage("teamCarDamagePageTitle", text, "icon_team");
			customization.SetChoice( Choices.Yes, "eventChoicePay");
			customization.SetChoice( Choices.No, "eventChoiceCharge");
		}
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();
			LifeEventsUtils.SetTeamRequirements(selectedType, ref requirements);
			requirements.CarLevel = 1;
			requirements.CheckPlayedMatch();
			requirements.CheckRandomEventsAvailables();
		}
		
		protected override void SetYes(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			UIMenu.PageStatusMenuContent page = UIController.Menu.GetMenuContent<PageStatusMenuContent>("PageStatusMenuContent".GetHashCode());
			page.SetContentGridToShow("PageRelationContent");
			
			choiceInfo.OpenMenuPage = "PageStatusMenuContent";
			choiceInfo.AffectedTeamId = requirements.InvolvedTeam.Data.CompleteId;
			// Taking Abs and then negating always debits the player: a moneyLoss of 250 becomes
			// Money -250.
			choiceInfo.Money = Mathf.Abs(moneyLoss)*-1;
			choiceInfo.TeamRel = relationGain;
			choiceInfo.DisableRandomEvents();
		}
		
		protected override void SetNo(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			UIMenu.PageStatusMenuContent page = UIController.Menu.GetMenuContent<PageStatusMenuContent>("PageStatusMenuContent".GetHashCode());
			page.SetContentGridToShow("PageRelationContent");
			
			choiceInfo.OpenMenuPage = "PageStatusMenuContent";
			choiceInfo.AffectedTeamId = requirements.InvolvedTeam.Data.CompleteId;
			// relationLoss is passed through with the sign it was given.
			choiceInfo.TeamRel = relationLoss;
			choiceInfo.DisableRandomEvents();
		}
	}
}
