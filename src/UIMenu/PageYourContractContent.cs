/*
 * Shows the main player's signed club contract and lets it be renegotiated through a popup. On
 * each activation the contract, the negotiate button's state and a "country - division" label are
 * read afresh from ManagementDataManager. When the negotiation popup reports back, NegotiationDone
 * may mark the contract as no longer renegotiable, refreshes the page, and shows a localized
 * result message in an OK popup.
 */
using UnityEngine;
using FootballManagement;

namespace UIMenu
{
    public class PageYourContractContent : IMenuContent
    {
        [SerializeField]
        private UIContract offers;
        [SerializeField]
        private UIButton buttonNegotiate;
        [SerializeField]
        private UILabel labelDivision;

        private PlayerContract yourContract;
        
        private static System.Action ko;
        
        /// <summary>
        /// The chance, from 0 to 1, that a rejected negotiation also locks the contract against
        /// further attempts.
        /// </summary>
        [Range(0f, 1f)]
        private float probabilityOfRefuseOffer = 0.5f;

        #region implemented abstract members of IMenuContent
               
        protected override void InternalUnLoadTexture ()
        {
            AtlasLoader.UnloadContent("PageYourContractContent");
        }
        
        protected override void InternalLoadTexture ()
        {
            AtlasLoader.LoadContent("PageYourContractContent", OnTextureLoadRequestCompleted);
        }
        
        protected override void InternalActivate ()
        {
            gameObject.SetActive(true);
            UpdateYourContract();
            offers.PlayAnimation();
        }

        public void ContractNegotiate()
        {
            var popParam = new PopupMessageNegotiationParam()
            {
                contract = yourContract,
                negotiationDoneCallback = NegotiationDone
            };
            // The negotiation popup is opened with the current contract and reports its result to
            // NegotiationDone.
            UIController.Menu.ShowPopup("PopupNegotiation".GetHashCode(), popParam);
        }
        
        private void UpdateYourContract()
        {
            yourContract = ManagementDataManager.GetInstance().MainPlayer.SignedClubContract;
            // The negotiate button is enabled only while the contract data says it can still be
            // renegotiated.
            buttonNegotiate.isEnabled = yourContract.Data.renegotiable;
            offers.SetContractLabeled(yourContract, yourContract);
            // Assumes the contractor is a Team. Any other type makes Contractor's cast throw.
            var club = yourContract.Contractor;
            var div = club.CurrentLeague.FullName;
            var country = ManagementDataManager.GetInstance().GetCountryById(club.CurrentLeague.CountryId).Data.Name;
            // The label reads as the country name, then " - ", then the league's full name.
            labelDivision.text = country + " - " + div;
        }

        private void NegotiationDone(bool accepted)
        {
            string message = string.Empty;
            if (accepted)
            {
                message = "PopupContractNegotiationSucces";
                buttonNegotiate.isEnabled = false;
                yourContract.SetNotRenegotiable();
            }
            else
            {
                message = "PopupContractNegotiationFail";
                // With the default of 0.5, about half of the rejections lock the contract and show
                // the harsher "PopupContractFail" message instead of the plain failure message.
                if (Random.value < probabilityOfRefuseOffer)
                {
                    buttonNegotiate.isEnabled = false;
                    yourContract.SetNotRenegotiable();
                    message = "PopupContractFail";
                }
            }
            // Reloading the contract resets the button from the renegotiable flag that was just
            // set, so the page shows the contract's state after this result.
            UpdateYourContract();
            var popParam = new PopupMessageOkParam()
            {
                message = LanguageLabelManager.Instance().GetText(message),
                callBack = delegate() {},
            };
            // The OK popup shows the localized message, and its callback does nothing.
            UIController.Menu.ShowPopup("PopupContentOk".GetHashCode(), popParam);
        }
        
        protected override void InternalDeactivate ()
        {
            gameObject.SetActive(false);
        }
        
        protected override void RegisterMenuContentId ()
        {
            if( contentIdName == string.Empty)
            {
                contentIdName = "PageYourContractContent";
            }
            contentId = contentIdName.GetHashCode();
        }

        public override void Dealloc ()
        {
            base.Dealloc ();
            offers = null;
        }
        #endregion
    }
}
