/*
 * Drives the in-match pacing control and forwards each new pacing value to an injected game
 * command. Initialization forces the pacing to the midpoint and, when the tutorial commentary
 * event exists, registers the indicator transform for its pacing page. Activation shows or hides
 * the slider depending on whether the main player is currently on the pitch in the active match.
 * The owner must assign PacingCommand before initialization, or the value changes are dropped.
 */
using FootballManagement;
using LifeEvents;
using UnityEngine;

namespace UIMenu
{
	public class InGamePacingMenuContent : IMenuContent
	{
		#region Fields y Properties
	

		/// <summary>
		/// Slider-like widget that produces the pacing value and can be enabled or disabled.
		/// </summary>
		[SerializeField]
		
		InGamePacing	pacing;
		
		/// <summary>
		/// Write-only; cleared in Dealloc, and ChangePacing silently does nothing while it is null.
		/// </summary>
		GameCommand	pacingCommand;
		public	GameCommand	PacingCommand
		{
			set { pacingCommand	= value;	}
		}
	
		[SerializeField]
		private Transform	indicatorTransf;
		
		#endregion
		
		#region	Funciones propias
	

		/// <summary>
		/// Passes the value under the property key the command reads, then executes it, so the
		/// property must be set before Execute.
		/// </summary>
		private	 void	ChangePacing(float pacing)
		{
			if(pacingCommand != null)
			{
				pacingCommand.SetProp("set_pacing_cmd_prop_pacing", pacing);
				pacingCommand.Execute();
			}
		}

		#endregion
		
		#region IMenuContent members
		
		protected override void InternalUnLoadTexture() 
		{
			AtlasLoader.UnloadContent("InGamePacingMenuContent");
		}
		
		protected override void InternalLoadTexture() 
		{
			AtlasLoader.LoadContent("InGamePacingMenuContent", this.OnTextureLoadRequestCompleted);
		}
	
		protected override void InternalInitialize()
		{
			ChangePacing(0.5f); //Se fuerza a comenzar en 50%
			
			// The indicator is registered only if the tutorial event is found and is of the
			// expected type; otherwise the tutorial setup is skipped.
			EventTutorialCommentary eventTutoririalCommentary = LifeEventsManager.Instance.GetEventById("EventTutorialCommentary") as EventTutorialCommentary;
			if(eventTutoririalCommentary!=null)
			{
				IndicatorInfo indicatorInfo = new IndicatorInfo(indicatorTransf);
				eventTutoririalCommentary.AddOrReplaceIndicator(indicatorInfo, EventTutorialCommentary.PageIdx.Pacing);
			}
		}
	
		protected override void InternalActivate()
		{
			gameObject.SetActive(true);
			Player p = ManagementDataManager.GetInstance().MainPlayer;
			MatchInPlayManagementData match = MatchPlayer.GetInstance().ActiveMatchInPlay;
			// With no active match the widget's enabled state is left unchanged.
			if(match!=null)
			{
				PlayerInMatch playerInMatch = match.GetConvocatedPlayer(p);
				if(playerInMatch.Status == PlayerStatusInMatch.Playing) ShowUI();
				else HideUI();
			}
			
		}
		
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "InGamePacingMenuContent";
			}
			
			contentId = contentIdName.GetHashCode();
		}
		
		#endregion
		
		#region	Callbacks
	
		/// <summary>
		/// Refreshes the widget first so that Value() returns the updated setting before it is sent
		/// to the command.
		/// </summary>
		public void OnPacingValChanged()
		{
			pacing.ChangePacing();
			ChangePacing(pacing.Value());
		}
		#endregion
		
		public void ShowUI()
		{
			pacing.Enable();
		}
		
		public void HideUI()
		{
			pacing.Disable();
		}

		public override void Dealloc()
		{
			pacingCommand = null;
			base.Dealloc();
		}
	}
}
