/*
 * Begins two fixed life events when the main player's contracts or sponsors change. Start caches
 * the player and both events, subscribes, then disables the component. The subscriptions keep
 * working because C# events do not depend on a component's enabled flag. On a main-player change
 * the handlers move from the old player to the new one.
 */
using FootballManagement;
using UnityEngine;

namespace LifeEvents
{
    public class LifeEventsLauncherOnEvents : MonoBehaviour
    {
        private Player mMainPlayer;

        private LifeEvent mContractEvent;
        private LifeEvent mSponsorEvent;

        void Subscribe()
        {
            ManagementDataManager.GetInstance().OnMainPlayerChange += HandleOnMainPlayerChange;

            mMainPlayer.OnContractsUpdate += NewContractsInNegotiation;
            mMainPlayer.Data.OnSponsorsUpdate += HandleOnSponsorUpdate;
        }

        void UnSubscribe()
        {
            mMainPlayer.Data.OnSponsorsUpdate -= HandleOnSponsorUpdate;
            mMainPlayer.OnContractsUpdate -= NewContractsInNegotiation;

            ManagementDataManager.GetInstance().OnMainPlayerChange -= HandleOnMainPlayerChange;
        }

        void Start()
        {
            mMainPlayer = ManagementDataManager.GetInstance().MainPlayer;

            // Looked up once at Start, by the ids that the mandatory configurator registers them under.
            mContractEvent = LifeEventsManager.Instance.GetEventById("AddedContractsEvent");
            mSponsorEvent = LifeEventsManager.Instance.GetEventById("UpdateSponsorEvent");

            Subscribe();

            // Disabling stops Unity frame callbacks only; the event handlers added above stay
            // attached.
            enabled = false;
        }

        void OnDestroy()
        {
            this.UnSubscribe();
            mSponsorEvent = null;
            mContractEvent = null;
            mMainPlayer = null;
        }

        void HandleOnMainPlayerChange()
        {
            // Unsubscribing before mMainPlayer is reassigned detaches from the old player.
            // Subscribe then re-adds the change handler that UnSubscribe just removed.
            UnSubscribe();
            mMainPlayer = ManagementDataManager.GetInstance().MainPlayer;
            Subscribe();
        }
		
		private void HandleOnSponsorUpdate(PlayerData.SponsorsUpdateType iUpdateType, int iSponsorID)
        {
			// Every sponsor update (added or removed) starts the sponsor event.
               LifeEventsManager.Instance.BeginEvent(mSponsorEvent);        
        }

        private void NewContractsInNegotiation(Player.ContractsUpdate iContractsUpdate)
        {
            // Other contract update kinds are ignored.
            if (iContractsUpdate == Player.ContractsUpdate.NewContractsInNegotiation)
                LifeEventsManager.Instance.BeginEvent(mContractEvent);
        }
    }
}
