/*
 * Menu content for the medikit shortcut grid: it binds the grid to medikit consumables, registers
 * its indicator with the tutorial commentary event when that event exists, and plays the ice spray
 * sound when an item is used. Before a popup opens it pauses the shared ActionTimeout and keeps it
 * in mIceSprayTimer; discarding the popup resumes it and clears the field.
 */
using UnityEngine;
using FootballManagement;
using LifeEvents;
using GameLogic;
using Utils;

namespace UIMenu
{
	public class MedikitMenuContent : InGameItem
	{
		/// <summary>
		/// Non-null only while a popup opened from this content is pending.
		/// </summary>
		private ActionTimeout mIceSprayTimer;
        /// <summary>
        /// Sound tag is hashed once and reused on each use.
        /// </summary>
        private int soundTagHash = "iceSpray".GetHashCode();
        [SerializeField]
        Transform indicatorTransf;

		protected override void InternalInit()
		{
            elems.SetCosumablesWithoutTitle(FootballManagement.ConsumableType.Medikit, OnElemPressed);
		}

        protected override void InternalInitialize()
        {
            base.InternalInitialize();
            //Indicatori Tutorial Commentary      

            EventTutorialCommentary tutorialCommentary = LifeEvents.LifeEventsManager.Instance.GetEventById("EventTutorialCommentary") as EventTutorialCommentary;
            if (tutorialCommentary != null)
            {
                IndicatorInfo icon = new IndicatorInfo(indicatorTransf);
                tutorialCommentary.AddOrReplaceIndicator(icon, EventTutorialCommentary.PageIdx.Medikit);
            } 
        }

		protected override void InternalActivate()
		{
			base.InternalActivate ();
			
			// A timer still held here means the popup was left without a discard, so it is resumed
			// now, which also plays the hide-popup sound.
			if(mIceSprayTimer != null)
			{
				InternalOnDiscardCallback();
			}
			
			this.gameObject.SetActive(true);
		}
		
		protected override void InternalDeactivate()
		{
			HideUI ();
			this.gameObject.SetActive(false);
		}
		
		protected override void InternalInitialDeactivate()
		{
			InternalDeactivate();
		}
		
		protected override void RegisterMenuContentId()
		{
			// The name defaults to the class name when none was given; the content id is the hash
			// of that name.
			if (contentIdName == string.Empty)
			{
				contentIdName = "MedikitMenuContent";
			}
			contentId = contentIdName.GetHashCode();
		}

        public void ShowUI()
        {            
            EnableUI();
            elems.StartTimedAnimations();
        }

        public void HideUI()
        {        
            DisableUI();
            elems.StopTimedAnimations();
        }
			
		protected override void InternalActionBeforOpenPopUp()
		{
			mIceSprayTimer = GameplayComponents.Instance.GetObjectComponent<ActionTimeout> (StaticConf.GameComponentsID.ActionTimeout);
			mIceSprayTimer.WaitPause();
		}
		
		protected override void InternalOnDiscardCallback()
		{
			GameFXManager.Instance.PlayHidePopUp();
			mIceSprayTimer.WaitResume ();
			mIceSprayTimer = null;
		}
		
		protected override void InternalOnBuy()
		{
		}

        protected override void InternalUseElem()
        {
            GameFXManager.Instance.Play(soundTagHash);
        }

        public override void Dealloc()
        {
            mIceSprayTimer = null;

            base.Dealloc();
        }
	}
}
