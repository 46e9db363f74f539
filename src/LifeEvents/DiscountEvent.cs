/*
 * Offers the player a discounted shop item from a shopkeeper character after a played match, with
 * a shop or ignore choice. DiscountManager holds the shared state. IsAvailable asks it whether a
 * discount can be generated, and SetCustomization generates one and reads its discountInfo to
 * build the text. Both choices reset its match counter. SetCustomization has to run before SetYes,
 * because Yes opens the shop page stored in the discountInfo produced there.
 */
using UnityEngine;
using LifeEvents;
using FootballManagement;

namespace LifeEvents
{
    public class DiscountEvent : SoccerLifeEvent
    {

        public const string eventId = "EventDiscountRelation";

        const LifeEventStyle eventStyle = LifeEventStyle.CharacterWithChoose;
        const SoccerEventType eventType = SoccerEventType.Default;
        const SoccerEventChoice eventChoice = SoccerEventChoice.Double;

        public DiscountEvent() : base(eventId, eventStyle, eventType, eventChoice)
        {

        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            DiscountManager discountManager = DiscountManager.GetInstance();
            // GenerateDiscount runs each time the page is built, so the discountInfo read below
            // and in SetYes describes this new discount.
            discountManager.GenerateDiscount();
            customization.SetChoice(Choices.Yes, "eventChoiceShop");
            customization.SetChoice(Choices.No, "eventChoiceIgnore");

            string itemName = string.Empty;
            string itemType = LanguageLabelManager.Instance().GetText(discountManager.discountInfo.discountItemKey);
            // The name is filled in only when the item id itself has a label; it comes from a
            // separate key made by appending -name. Otherwise the placeholder is replaced with an
            // empty string.
            if (LanguageLabelManager.Instance().GetText(discountManager.discountInfo.itemID) != string.Empty)
                itemName = LanguageLabelManager.Instance().GetText(discountManager.discountInfo.itemID + "-name");

            string desc = LanguageLabelManager.Instance().GetText("discountEventDesc");
            desc = desc.Replace("<discountItemName>", itemName);
            desc = desc.Replace("<discountItemType>", itemType);

            customization.SetPage("character_shopowner", desc, "character_shopowner", string.Empty, LanguageLabelManager.Instance().GetText("discountEvent"));
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();
            requirements.CheckPlayedMatch();
        }

        public override bool IsAvailable()
        {
            return base.IsAvailable() && DiscountManager.GetInstance().CanGenerateDiscount();
        }

        protected override void SetYes(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            DiscountManager.GetInstance().ResetMatchCounter();
            choiceInfo.OpenShopPage = DiscountManager.GetInstance().discountInfo.itemContentId;
            choiceInfo.DisableAfterMatchEvents();
        }

        protected override void SetNo(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            DiscountManager.GetInstance().ResetMatchCounter();
            choiceInfo.DisableAfterMatchEvents();
        }
    }
}
