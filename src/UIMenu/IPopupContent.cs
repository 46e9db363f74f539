/*
 * Defines the popup flavour of menu content and the data passed to a popup. A popup registers with
 * the controller's popup list instead of the menu content list. It maps the base activate and
 * deactivate hooks onto popup-specific hooks, so subclasses override InternalPopUpActivate and
 * InternalPopUpDeactivate rather than the base ones.
 */
using System;
using UnityEngine;
using UIMenu;

namespace UIMenu
{
	/// <summary>
	/// Pairs an integer content id with the contentToPushUndo flag. Both are public fields set by
	/// the constructor.
	/// </summary>
	public class PopupContentsToHideInfo
	{
		public int contentToHide;
		public bool contentToPushUndo;
		
		public PopupContentsToHideInfo(int icontentToHide, bool icontentToPushUndo)
		{
			contentToHide = icontentToHide;
			contentToPushUndo = icontentToPushUndo;
		}

		~PopupContentsToHideInfo()
		{}
	}

	public class PopUpParameters
	{
		public System.Action<int> onPopUpPressed;

		public PopupContentsToHideInfo[] contentsToHide;
	}

	public abstract class IPopupContent : IMenuContent
	{
		public abstract void SetParameters(PopUpParameters param);
		//--------------------------------------------------------------------------
		// :: TEMPLATE METHODs ::
		//--------------------------------------------------------------------------
		protected virtual void InternalPopUpActivate()
		{
		}

		protected virtual void InternalPopUpDeactivate()
		{
		}

		protected override void InternalActivate()
		{
			InternalPopUpActivate();
		}

		protected override void InternalDeactivate()
		{
			InternalPopUpDeactivate();
		}

		protected override void Subscribe()
		{
			UIController.Menu.SubscribePopupContent(this);
		}
		
		protected override void UnSubscribe()
		{
			UIController.Menu.UnSubscribePopupContent(this);
		}
		
		public override void Dealloc()
		{
			// UNSUBSCRIBE 
			UnSubscribe();
			// END UNSUBSCRIBE
			
			base.Dealloc();
		}
	}
}
