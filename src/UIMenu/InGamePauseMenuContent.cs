/*
 * Pause overlay that plays a click sound and runs one of two injected commands, continue or exit.
 * Both commands must be assigned through their setters before a button is pressed, because the
 * handlers call Execute without a null check.
 */
using UnityEngine;

namespace UIMenu
{
	public class InGamePauseMenuContent : IMenuContent
	{
		#region Fields	
		
		private GameCommand	exitCommand;
		public GameCommand ExitCommand
		{
			set { exitCommand = value; }
		}
		
		private GameCommand	continueCommand;
		public GameCommand ContinueCommand
		{
			set { continueCommand = value; }
		}
		
		#endregion
		
		#region IMenuContent members
		
		protected override void InternalUnLoadTexture() 
		{
			AtlasLoader.UnloadContent("InGamePauseMenuContent");	
		}
		
		protected override void InternalLoadTexture() 
		{
			AtlasLoader.LoadContent("InGamePauseMenuContent", this.OnTextureLoadRequestCompleted);
		}
	
		protected override void InternalInitialize()
		{
		}
		
		protected override void InternalActivate()
		{
			gameObject.SetActive(true);
		}
		
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
		}
		
		/// <summary>
		/// The default name produces the id through GetHashCode, so other code can address this
		/// content only by hashing the same string.
		/// </summary>
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "InGamePauseMenuContent";
			}
			
			contentId = contentIdName.GetHashCode();
		}
		
		#endregion
		
		#region	Funciones propias
		
		/// <summary>
		/// Plays the click before executing, so the sound still fires if the command hides this
		/// menu.
		/// </summary>
		void	OnContinuePressed()
		{
			GameFXManager.Instance.Play("strongClick");
			continueCommand.Execute();		
		}
	
		void	OnExitPressed()
		{
			GameFXManager.Instance.Play("strongClick");
			exitCommand.Execute();		
		}

		#endregion

		/// <summary>
		/// Drops the command references before the base teardown.
		/// </summary>
		public override void Dealloc()
		{
			exitCommand = null;
			continueCommand = null;
			base.Dealloc();
		}
	}
}
