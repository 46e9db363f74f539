/*
 * A consumable cell that also shows an owned count and can run timed animations. Enable and
 * Disable switch the collider and tint the icon, count and optional title between white and the
 * locked colour.
 */
using UnityEngine;
using System;
using FootballManagement;
using UIAnimations;
using StaticConf;

namespace UIMenu
{
	public class UIConsumableWithCountElem : UIConsumableElem
	{
		[SerializeField]
		private UILabel count;

		[SerializeField]
		private UITimedAnimationInterface timedAnimation;
		
		private void Awake()
		{
			enabled = false;
		}
		public void SetInfo( string id, Action< string > iOnButtonPressed, string iTitle, string iSpriteName, string iCount )
		{
			// Uses the base four-argument SetInfo, so ID, callback, title and sprite are set
			// before the count.
			SetInfo( id, iOnButtonPressed, iTitle, iSpriteName );
			
			this.count.text = iCount;
		}
		
		public void SetInfoWithoutTitle( string iID, Action< string > iOnButtonPressed, string iSpriteName, string iCount )
		{
			SetInfo( iID, iOnButtonPressed, iSpriteName );
			
			this.count.text = iCount;
		}
		
		public void UpdateCount( string iCount )
		{
			this.count.text = iCount;
		}

		public void StartTimedAnimation()
		{
			// The timed animation is optional; without one, start and stop do nothing.
			if( timedAnimation != null )
				timedAnimation.StartAnimations();
		}

		public void StopTimedAnimation()
		{
			if( timedAnimation != null )
				timedAnimation.StopAnimations();
		}

		public void Enable()
		{
			collider.enabled = true;
			
			if( title != null )
				title.color = StaticConf.Game.UIColorPreset.whiteColor;
			
			icon.color = StaticConf.Game.UIColorPreset.whiteColor;
			count.color = StaticConf.Game.UIColorPreset.whiteColor;
		}
		
		public void Disable()
		{
			collider.enabled = false;
			
			if( title != null )
				title.color = StaticConf.Game.UIColorPreset.buttonLock;
			
			icon.color = StaticConf.Game.UIColorPreset.buttonLock;
			count.color = StaticConf.Game.UIColorPreset.buttonLock;
		}
	}
}
