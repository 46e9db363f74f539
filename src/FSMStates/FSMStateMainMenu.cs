using UnityEngine;

namespace FSMStates
{
	/// <summary>
	/// Main menu: shows the menu and its background, aligns the main-menu timestamp, and starts the
	/// ad SDK.
	/// </summary>
	public class FSMStateMainMenu : FSMState
	{
		private FSMStateMainMenu () 
			: base("main_menu")
		{
			
		}
		
		public static FSMState Create ()
		{
			return new FSMStateMainMenu();
		}
		
		/// <summary>
		/// Method called when the state is about to start.
		/// </summary>
		public override void OnEnteringState()
		{
			// Oculto el background 3d
			UIController.Menu.ShowContentsAndHideAll(
                new int[] { "MainMenuContent".GetHashCode(),
				    "MainBackgroundMenuContent".GetHashCode() });
			
			// Aligned on each entry to the main menu.
			LifeEvents.LifeEventModifiers.AlignTimestamps("mainmenu_timestamp");
			
			InitInMobi();
		}
		
		void InitInMobi() 
		{
			// Overwritten on the next line; the empty initial value is never used.
			string adId = string.Empty;
			
			adId = "YOUR_INMOBI_APP_ID";//app code (id from inmobi), this id must be generated once and apply to each project, and must be in sync with the dashboard.
			
			// Runs on every main-menu entry, and ad readiness is reported later through the event
			// callback.
			InMobi.GetInstance().Init(adId,InMobiWrapper.Instance.AdvertisementEvent);//After initializastion you do not need to wait for advertisement to become ready, when it becomes SDK will send event through AdvertisementEvent.
		}

		/// <summary>
		/// Method called whe the state has finished just to start.
		/// </summary>
		public override void OnEnteredState()
		{
		}
		
		/// <summary>
		/// Method called when the state is about to end.
		/// </summary>
		public override void OnLeavingState()
		{
		}
	}
}
