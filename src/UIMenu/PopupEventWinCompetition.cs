/*
 * Event popup that behaves as BasePopupEvent; its SetParameters adds nothing after the base call.
 */
using UnityEngine;
using LifeEvents;

namespace UIMenu
{
	public class PopupEventWinCompetition : BasePopupEvent 
    {
		public override void SetParameters(PopUpParameters param)
        {
			base.SetParameters( param );

			popupParams		= param as PopupEventParam;
			if (popupParams != null)
			{
			}
		}
    }
}
