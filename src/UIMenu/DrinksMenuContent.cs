/*
 * In-match energy drink menu built on InGameItem. It lists drink consumables, plays the drink
 * sound when one is used, and allows use only while GameInfo.CanAddEnergy is true. On activation
 * the items are enabled only if the main player is on the pitch in the active match. Deactivation
 * always disables them.
 */
using UnityEngine;
using StaticConf;

namespace UIMenu
{
	public class DrinksMenuContent : InGameItem
	{
		[SerializeField]
		private Transform indicatorTransf;
        /// <summary>
        /// Sound tag hashed once and passed to the effects manager on each use.
        /// </summary>
        private int soundTagHash = "energyDrink".GetHashCode();

		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("DrinksMenuContent");
		}
		
		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("DrinksMenuContent",OnTextureLoadRequestCompleted);
		}

		protected override void InternalInitialize()
		{
			base.InternalInitialize();
			var tutorial = LifeEvents.LifeEventsManager.Instance.GetEventById("EventTutorialCommentary") as LifeEvents.EventTutorialCommentary;
			if (tutorial != null)
			{
				var indicator = new LifeEvents.IndicatorInfo(this.indicatorTransf);
				tutorial.AddOrReplaceIndicator(indicator, LifeEvents.EventTutorialCommentary.PageIdx.EnergyDrink);
			}
		}

		protected override void InternalInit()
		{
			// The base class's OnElemPressed handles taps on each drink.
			elems.SetCosumablesWithoutTitle(FootballManagement.ConsumableType.Drink, OnElemPressed);
		}

		protected override void InternalActivate()
		{
			base.InternalActivate();
			
			this.gameObject.SetActive(true);
			
			//Disable/Enable UI depending on if the player is playing the match (not on the substitute bench)
			var player = FootballManagement.ManagementDataManager.GetInstance().MainPlayer;
			var matchInPlay = FootballManagement.MatchPlayer.GetInstance().ActiveMatchInPlay;
			// With no match in play the UI keeps its current enabled state, which after
			// InternalDeactivate is disabled.
			if(matchInPlay != null)
			{
				var playerMatch = matchInPlay.GetConvocatedPlayer(player);
				if(playerMatch.Status == FootballManagement.PlayerStatusInMatch.Playing)
				{
					EnableUI();
				}else{
                    DisableUI();
				}
			}
		}

        protected override void InternalDeactivate()
        {
            this.gameObject.SetActive(false);
            this.DisableUI();
        }

        protected override void InternalInitialDeactivate()
        {
            // Initial deactivation runs the same steps, so the content starts hidden with its UI
            // disabled.
            this.InternalDeactivate();
        }

        protected override void RegisterMenuContentId()
        {
            if (this.contentIdName == string.Empty)
            {
                this.contentIdName = "DrinksMenuContent";
            }
            this.contentId = this.contentIdName.GetHashCode();
        }
		
		public void ShowUI()
		{	
			EnableUI ();
		}
		
		public void HideUI()
		{
			DisableUI();
		}

		protected override void InternalUseElem()		{		
            GameFXManager.Instance.Play(soundTagHash);
		}

		protected override bool InternalCanUseElem()
		{
			return GameLogic.GameInfo.CanAddEnergy();
		}


		
		#region Dealloc
		public override void Dealloc()
		{
			base.Dealloc();
		}
		#endregion
	}
}
