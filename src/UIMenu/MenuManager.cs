/*
 * Runs one menu transition as a chain of counted phases over the contents named in the inherited
 * lists. The phases are: load textures for contents to show, deactivate contents to hide, activate
 * contents to show, then unload textures of the hidden ones. Each phase counts participating
 * contents into the inherited menuCounter, starts them, and moves on when finish callbacks bring
 * the counter to zero. UI colliders stay disabled for the whole chain. When it ends, the next
 * queued request runs, or the lock is released and colliders are re-enabled. popContent chooses
 * whether the popup or the menu dictionary is searched.
 */
using System.Collections.Generic;
using UIAnimations;

namespace UIMenu // MASTER
{
	public class MenuManager : MenuController
	{
		private List<VisualComponent> visualComponentsToShow;
		private List<VisualComponent> visualComponentsToHide;
		
		public MenuManager()
		{
			visualComponentsToShow = new List<VisualComponent>();
			visualComponentsToHide = new List<VisualComponent>();
		}
		
		//------------------------------------------------------------------------
		
		protected override void StartMenuExecution()
		{
			DisableUIColliders();	
			
			SetCurrentContent();
			LoadTexturesContents(menuContentsToShow);
		}
		
		private void DeactivateContents()
		{
			SetCurrentContent();
			NotifyDeactivateContents(menuContentsToHide);
		}
		
		private void ActivateContents()
		{
			SetCurrentContent();
			NotifyActiveContents(menuContentsToShow);
		}

		/// <summary>
		/// Resets popContent before the next queued request runs, so the dictionary choice does not
		/// carry over into the next execution.
		/// </summary>
		protected override void MenuExecutionFinished()
		{
			popContent = false;
			CheckPendingRequests();
		}
		
		private void PrepareNotifyUnLoadTexturesContents()
		{
			NotifyUnLoadTexturesContents();
			MenuExecutionFinished();
		}
		
		//------------------------------------------------------------------------
		
		//SELF MENU CONTENT CONTROL ------------------------------------------------
		
		public override void DeactivateContentsFinished(string menuContentName)
		{
			if (--menuCounter == 0)
			{
				ActivateContents();
			}
		}
		
		public override void ActivateContentsFinished(string menuContentName)
		{
			if (--menuCounter == 0)
			{
				PrepareNotifyUnLoadTexturesContents();
			}
		}
		
		//TEXTURE LOAD -------------------------------------------------------------
		public override void LoadTexturesFinished()
		{
			// Uses <= rather than ==, so the phase still advances if the count is already at or
			// below zero.
			if (--menuCounter <= 0)
			{
				DeactivateContents();
			}
		}
		
		//UTILITY METHODS----------------------------------------------------------
		
		private void CountDeactivateContents(List<int> contentsToHide, List<VisualComponent> currentContentsToHide)
		{
			menuCounter=0;
			int largest = 0;
			
			for (int i = 0; i < contentsToHide.Count; ++i)
			{
				if (!currentContents.ContainsKey(contentsToHide[i]) )
				    continue;
				
				VisualComponent wContent = currentContents[(contentsToHide[i])];

				menuCounter += wContent.CountDeactivateContent();

				if (menuCounter > largest)
				{
					currentContentsToHide.Add (wContent);
					largest = menuCounter;		
				}
			}
		}
		
		private void NotifyDeactivateContents(List<int> contentsToHide)
		{
			visualComponentsToHide.Clear();

            CountDeactivateContents(contentsToHide, visualComponentsToHide);

            if (menuCounter > 0)
            {
                // The extra count stops contents that finish synchronously from reaching zero
                // inside the loop. Example: with two contents that have no exit animations, 2
                // becomes 3, each content reports once to reach 1, and the closing call brings the
                // count to 0 and starts activation.
                menuCounter++;

                for(int i=visualComponentsToHide.Count,k=0;k<i;++k)
                {
                    VisualComponent wContent = visualComponentsToHide[k];

                    wContent.DeactivateContent();
                    if (wContent.CanNotifyDisappearWithoutAnimationExit())
					{
						menuContentInfoToNotify.SetInfo(wContent.GetContentIdName(),
                            MenuContentStateInfo.DISAPPEAR);
                        Notify(menuContentInfoToNotify);
                    }
                }
                DeactivateContentsFinished("end of NotifyDeactivateContents");
            }
            else
            {
                // Nothing to hide, so activation starts directly.
                ActivateContents();
            }
        }

		private void CountActivateContents(List<int> contentsToShow, List<VisualComponent> currentContentToShow)
		{
			menuCounter = 0;
			
			int largest = 0;
			
			for (int i = 0; i < contentsToShow.Count; ++i)
			{
				VisualComponent wContent = currentContents[(contentsToShow[i])];
				menuCounter += wContent.CountActivateContent();
				
				if (menuCounter > largest)
				{
					currentContentToShow.Add (wContent);
					largest = menuCounter;				
				}
			}
		}
		
		private void NotifyActiveContents(List<int> contentsToShow)
		{
			visualComponentsToShow.Clear();
			CountActivateContents(contentsToShow,visualComponentsToShow);
			
			// Same guard as in NotifyDeactivateContents. The closing ActivateContentsFinished call
			// removes the extra count and, at zero, moves on to unloading.
			if (menuCounter > 0)
			{
				menuCounter++;
				
				//ActivateContents
				int wcurrentContentsCount=visualComponentsToShow.Count;

                for (int i = 0; i < wcurrentContentsCount; ++i)
                {
                    VisualComponent wContent = visualComponentsToShow[i];

	                wContent.ActivateContent();
					if (wContent.CanNotifyAppearWithoutAnimationEnter())
					{
						menuContentInfoToNotify.SetInfo(wContent.GetContentIdName(),
                            MenuContentStateInfo.APPEAR);
	                    Notify(menuContentInfoToNotify);
	                }
                }
                ActivateContentsFinished("end of NotifyActiveContents");

			}
			else
			{
                PrepareNotifyUnLoadTexturesContents();
			}
		}

		/// <summary>
		/// Works on the list built during deactivation. UnLoadRequest releases textures only for
		/// contents that were flagged while hiding.
		/// </summary>
		private void NotifyUnLoadTexturesContents()
		{
			//UnLoadTextures
            for (int i = 0; i < visualComponentsToHide.Count; ++i)
            {
                VisualComponent currentContent = visualComponentsToHide[i];
				currentContent.UnLoadRequest();
            }
		}
		
		private void CountLoadTextureContents(List<int> contentToShow, List<VisualComponent> currentContentToLoad)
		{
			menuCounter = 0;
			
			int largest = 0;
			
			for (int i = 0; i < contentToShow.Count; ++i)
			{
				// A missing id makes the loader load its subsystem first. The direct lookup that
				// follows needs that load to have added the entry.
				if(!currentContents.ContainsKey(contentToShow[i]))
				{
					UIController.Loader.LoadSubsistem(contentToShow[i]);					
				}			

				VisualComponent wContent = currentContents[(contentToShow[i])];
				menuCounter += wContent.CountLoadRequest();
				
				if (menuCounter > largest)
				{
					currentContentToLoad.Add(wContent);
					largest = menuCounter;		
				}
			}
		}

		private void LoadTexturesContents(List<int> contentToShow)
		{
			visualComponentsToShow.Clear();
			CountLoadTextureContents(contentToShow, visualComponentsToShow);
						
			// When no content needs textures, the chain goes straight to deactivation; otherwise
			// it waits for LoadTexturesFinished.
			if (menuCounter > 0)
			{

                for (int i = visualComponentsToShow.Count, k = 0; k < i; ++k)
                {

                    VisualComponent wContent = visualComponentsToShow[k];
					wContent.LoadRequest();
                }
			}
			else
			{
				DeactivateContents();
			}
		}

		private void CheckPendingRequests()
		{
			// Both branches raise the finished event for the current request. Only the branch with
			// an empty queue unlocks and re-enables colliders.
			if (pendingRequestQueue.Count > 0)
			{
				OnRaiseOnMenuFinished(requestId);
				MenuContentPendingRequest wmenuContentPendingRequest = pendingRequestQueue.Dequeue();
				wmenuContentPendingRequest.ExecutePendingRequest();
			}
			else
			{
				SetLock(false,this.GetHashCode());
				EnableUIColliders();
				OnRaiseOnMenuFinished(requestId);
			}
		}

		private void SetCurrentContent()
		{
			if (popContent)
			{
				currentContents = popupContents;			
				return;
			}
			
			currentContents = menuContents;
		}
		
		~MenuManager()
		{
			visualComponentsToShow.Clear();
			visualComponentsToHide.Clear();
			
			visualComponentsToShow = null;
			visualComponentsToHide = null;

            pendingRequestQueue = null;
		}
	}	
}
