/*
 * Break screen content that loads and unloads its atlas under the name BreakContent and shows or
 * hides its GameObject on activate and deactivate. The continue action is forwarded to a
 * GameCommand set by the owner through ContinueCommand, which must be set before either continue
 * path runs. The shop button opens the drinks page of the shop menu.
 */
using UnityEngine;
using GameLogic;

namespace UIMenu
{
		public class BreakMenuContent : IMenuContent
		{				
				private bool isButtonPressed;
				private GameCommand continueCommand;

				public GameCommand ContinueCommand
				{
					set { continueCommand = value; }
				}

				protected override void InternalUnLoadTexture ()
				{
						AtlasLoader.UnloadContent("BreakContent");
				}
	
				protected override void InternalLoadTexture ()
				{
						AtlasLoader.LoadContent("BreakContent", OnTextureLoadRequestCompleted);
				}
	
				protected override void InternalActivate ()
				{
						gameObject.SetActive (true);
				}
	
				protected override void InternalDeactivate ()
				{
						gameObject.SetActive (false);
				}
	
				protected override void RegisterMenuContentId ()
				{
						//Check if exist already, if not set the name
						if (contentIdName == string.Empty) {
							contentIdName = "BreakContent";
						}
						contentId = contentIdName.GetHashCode ();
				}

				
				/// <summary>
				/// Runs only when isButtonPressed is set; the exit animation is reset before
				/// Deactivate, and the continue command runs last.
				/// </summary>
				protected override void InternalAnimationExitFinished ()
				{
						if (isButtonPressed) {
							
								//Reset the animation for exit to be able to be play it again
								if (animationExit != null) {
										animationExit.ResetAnimations ();
								}
								Deactivate ();
								continueCommand.Execute();
						}
				}			
				
				/// <summary>
				/// Plays the click sound and runs the continue command directly, without waiting
				/// for the exit animation.
				/// </summary>
				public void OnButtonContinuePressed ()
				{					
						GameFXManager.Instance.Play("playClick");										
											
						continueCommand.Execute();					
				}
				
				public void OnShopButtonPressed()
				{					
						// The shop content is looked up by the hash of its name and told which
						// page to open before the shop configuration is shown with undo pushed and
						// the other contents hidden.
						UIMenu.NavBarContentShop navBarContentShop = UIController.Menu.GetMenuContent<UIMenu.NavBarContentShop>("NavBarContentShop".GetHashCode());
						navBarContentShop.SetInitialPageToShowWithContentId("DrinksShopMenuContent");
						UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfGameShopItemsDrink);
				}
				
				public override void Dealloc ()
				{
					continueCommand = null;
					base.Dealloc ();
				}
				
		}
}
