/*
 * Fills a daily challenge panel from the main player's current challenge, showing a translated
 * name, a prize sprite and description, and a ticket section. RefreshUI runs DrawPrizeUI and
 * UpdateTickets. Buying a ticket goes from OnBuyTicketPressed to OnBuyWithGoldCallback. That step
 * either spends gold for one ticket or offers a popup whose Yes opens the shop. The ticket grid is
 * bound to the ticket consumable in Awake, which must happen before either path reads it.
 * Deactivate stops the grid's timed animations.
 */
using FootballManagement;
using GameLogic;
using static StaticConf.Game;
using UIMenu;
using UnityEngine;
using Utils;

public class UIDailySelectorEventInfo : MonoBehaviour
{
    public UILabel typeLabel;
    public UILabel prizeLabel;
    public UILabel prizeDescLabel;
    public UISprite prizeSprite;
    [SerializeField]
    private GameObject ticketsUI;
    [SerializeField]
    private UIConsumableWithCountGrid tickets;
    [SerializeField]
    private UILabel labelPriceTicket;
    [SerializeField]
    private UISprite spriteGoldTicket;
    /// <summary>
    /// Only consulted for challenges other than UNDEFINED and MATCH; for those two the ticket
    /// section is hidden whatever this says.
    /// </summary>
    public bool enableTicketsUI = true;

    /// <summary>
    /// Set by OnBuyTicketPressed right before OnBuyWithGoldCallback reads its price, so the
    /// callback depends on that order.
    /// </summary>
    private ConsumableData selectedConsumableData;

    /// <summary>
    /// Gap between price label and gold sprite; AdjustSpriteOnLabel gives half of it to each side.
    /// </summary>
    float xPaddingLabel = 10f;

    void Awake()
    {
        // Binds the grid to tickets so later GetConsumable calls in UpdateTickets and
        // OnBuyTicketPressed return the ticket entry.
        tickets.SetCosumables(ConsumableType.Ticket,null);
    }

    public void RefreshUI()
    {
        ChallengeType challengeType = ManagementDataManager.GetInstance().MainPlayer.Data.CurrentChallenge;
        string challengeName = Challenge.GetName(ManagementDataManager.GetInstance().MainPlayer.Data.CurrentChallenge);
        this.typeLabel.text = LanguageLabelManager.Instance().GetText(challengeName);
        // The same challenge name is the label's text key and the sprite name, so the atlas needs
        // a sprite with that name.
        this.prizeSprite.spriteName = challengeName;
        this.DrawPrizeUI();

        this.UpdateTickets(challengeType);
    }

    private void UpdateTickets(ChallengeType currentChallenge)
    {
        if (currentChallenge == ChallengeType.UNDEFINED || currentChallenge == ChallengeType.MATCH)
        {
            NGUITools.SetActive(ticketsUI, false);
        }
        else
        {
            NGUITools.SetActive(ticketsUI, enableTicketsUI);
            tickets.UpdateAllCount();
            // Timed animations run only while the player holds no "eventTicket" and no free daily
            // is ready.
            if (GameInfo.HasConsumable("eventTicket".GetHashCode()) || Daily.FreeDailyReady())
            {
                tickets.StopTimedAnimations();
            }
            else
            {
                tickets.StartTimedAnimations();
            }

            // The displayed price comes from the catalogue entry found by hashing the grid
            // consumable's ID.
            this.labelPriceTicket.text = GameInfo.GetConsumable(tickets.GetConsumable().ID.GetHashCode()).GoldPrice.ToString();

            AdjustSpriteOnLabel(labelPriceTicket, spriteGoldTicket);
        }
    }

    /// <summary>
    /// Example: sprite width 30 and padding 10 put the label at x = -15 - 5 = -20; a label width of
    /// 40 puts the sprite at x = 5 + 20 = 25.
    /// </summary>
    public void AdjustSpriteOnLabel(UILabel label, UISprite sprite)
    {
        if (label != null && sprite != null)
        {
            label.transform.localPosition = new Vector3(-sprite.localSize.x / 2 - xPaddingLabel / 2, label.transform.localPosition.y, label.transform.localPosition.z);
            sprite.gameObject.transform.localPosition = new Vector3(xPaddingLabel / 2 + label.localSize.x / 2.0f, sprite.gameObject.transform.localPosition.y, sprite.gameObject.transform.localPosition.z);
        }
    }

    public void OnBuyTicketPressed()
    {
        this.selectedConsumableData = GameInfo.GetConsumable(tickets.GetConsumable().ID.GetHashCode());
        this.OnBuyWithGoldCallback();
    }

    private void OnBuyWithGoldCallback()
    {
        // Relies on selectedConsumableData having been set by OnBuyTicketPressed.
        int price = this.selectedConsumableData.GoldPrice;

        bool hasGold = GameInfo.HasGold(price);

        if (hasGold)
        {
            GameFXManager.Instance.Play("moneySpend");
            // Gold is removed before exactly one ticket is added, then the grid counts are redrawn
            // to show it.
            GameInfo.RemoveGolds(price);
            GameInfo.AddConsumable(selectedConsumableData, 1);
            tickets.UpdateAllCount();
        }
        else
        {
            int popID = "PopupContentChooseMenu".GetHashCode();
            PopupMessageChooseParam param = new PopupMessageChooseParam();

            param.message = LanguageLabelManager.Instance().GetText("NoEnoughtGold") + " " + LanguageLabelManager.Instance().GetText("goToShop");
            param.callBackYes = this.OpenShop;
            param.yesEnabled = true;
            param.noEnabled = true;
            // No just closes the popup with no further action.
            param.callBackNo = () => 
            {
                return;
            };

            UIController.Menu.ShowPopup(popID, param);
        }
    }

    private void OpenShop()
    {
        UIController.Menu.ShowContentsPushUndoAndHideAll(MenuConfiguratorId.ConfShop);
        GameFXManager.Instance.Play("moneyShop");
    }

    public void Deactivate()
    {
        tickets.StopTimedAnimations();
    }

    private void DrawPrizeUI()
    {
        // With no prize for the current prize id, the label and sprite are hidden and
        // prizeDescLabel keeps whatever text it had.
        if (ChallengeTraining.GetPrize(ManagementDataManager.GetInstance().MainPlayer.Data.CurrentChallengePrize) != null)
        {
            string descriptionKey = ChallengeTraining.GetPrize(ManagementDataManager.GetInstance().MainPlayer.Data.CurrentChallengePrize).descriptionKey;
            this.prizeDescLabel.text = LanguageTagManager.Instance().GetText(descriptionKey);
            this.prizeLabel.gameObject.SetActive(true);
            this.prizeSprite.gameObject.SetActive(true);
        }
        else
        {
            this.prizeLabel.gameObject.SetActive(false);
            this.prizeSprite.gameObject.SetActive(false);
        }
    }
}
