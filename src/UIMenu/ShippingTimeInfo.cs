/*
 * Shows a countdown for an item's shipping timer from GameTimerHUB. StartShipping drops the
 * per-second callback for the previous itemId, registers UpdateTimeInfo for the new item, shows
 * its current time and starts the icon animation. When an update reports zero, the animation stops
 * and the finish callback runs. StopShipping unregisters and stops the animation, and its
 * parameterless form also clears the label.
 */
using UnityEngine;
using GameLogic;

namespace UIMenu
{
		public class ShippingTimeInfo : MonoBehaviour
		{
				#region prefabs to change
				[SerializeField] private UILabel labelTime;
				[SerializeField] private Animation animIcon;
				#endregion
		
				private System.Action onFinished;
				private int itemId;
		
				/// <summary>
				/// Formats the time in the hours format on each tick; the zero check is exact, so
				/// only a tick reporting 0 stops the icon and invokes the callback.
				/// </summary>
				private void UpdateTimeInfo (float currTime)
				{
						labelTime.text = GameTimerHUB.Instance.GetTimeWithFormat (GameTimerComponentsInfo.TIME_FORMAT.HOURS, currTime);

						if (currTime == 0) {
								animIcon.Stop ();
				
								if (onFinished != null) {
										onFinished ();
								}
						}
				}
		
				private void Awake ()
				{
						this.enabled = false;
				}
		
				public void StartShipping (int itemID, float time, System.Action callback)
				{			
						// Unregisters using the previously stored itemId before it is overwritten,
						// so the old timer stops calling UpdateTimeInfo.
						UnRegister ();
			
						itemId = itemID;
						onFinished = callback;		
						
						GameTimerHUB.Instance.GetGameTimedComponent(itemID).RegisterUpdateSecond(UpdateTimeInfo);

						GameTimedComponent timedComp = GameTimerHUB.Instance.GetGameTimedComponent (itemId);

						if(timedComp != null) {
								labelTime.text = GameTimerHUB.Instance.GetTimeWithFormat(GameTimerComponentsInfo.TIME_FORMAT.HOURS, timedComp.CurrentTime);
						}						
			
						if (!animIcon.isPlaying) {
								animIcon.Play ();
						}
				}
		
				public void StopShipping ()
				{
						StopShipping (itemId);
						labelTime.text = string.Empty;
				}
		
				/// <summary>
				/// Stores itemID as the current item even when no timer exists for it.
				/// </summary>
				public void StopShipping (int itemID)
				{						   
						itemId = itemID;
			
						GameTimedComponent timedComp = GameTimerHUB.Instance.GetGameTimedComponent (itemId);

						if (timedComp != null) {
								timedComp.UnregisterUpdateSecond (UpdateTimeInfo);
								animIcon.Stop ();
						}
				}
		
				private void UnRegister ()
				{			
	   
						GameTimedComponent timedComp = GameTimerHUB.Instance.GetGameTimedComponent (itemId);

						if (timedComp != null) {
								timedComp.UnregisterUpdateSecond (UpdateTimeInfo);
								animIcon.Stop ();
						}
				}
		}
}
