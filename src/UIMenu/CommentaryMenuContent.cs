/*
 * Match commentary panel that fills its competition and leg labels when initialized and hides
 * itself by moving off-screen rather than disabling its GameObject. InternalInitialize records the
 * starting position as originalPos and a hidden position offset by StaticConf.UITranslatePos.away.
 * Activate and deactivate then switch between the two positions and toggle the panel. The leg
 * label text depends on whether the active match is a second leg, part of a two-legged phase, or a
 * single-leg direct or group match.
 */
using UnityEngine;
using GameLogic;
using FootballManagement;

namespace UIMenu
{
	public class CommentaryMenuContent : IMenuContent
	{
		#region prefabs to change
		[SerializeField]
		public RearrangeableGridListManager commGridMgr;
		
		private Vector3 originalPos;
		private Vector3 hiddenPos;
		
		[SerializeField] private UIPanel panel;
		[SerializeField] public UILabel competitionName;
		[SerializeField] public UILabel firstResultLabel;
		#endregion
		
		public CommentaryScoreContent commentaryScore;
		
		
		
		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("CommentaryMenuContent", OnTextureLoadRequestCompleted);
		}
		
		protected override void InternalInitialize ()
		{
			InitCompetitionName();
			commGridMgr.Init();
			PositionInit();

			gameObject.SetActive(true);
			
		}		
		
		protected override void InternalActivate()
		{						
			MoveAway(false);
			panel.enabled = true;
		}		
		

		protected override void InternalDeactivate()
		{	
			MoveAway(true);
			panel.enabled = false;
		}
		
		/// <summary>
		/// Moves the content away without touching the panel, unlike InternalDeactivate.
		/// </summary>
		protected override void InternalInitialDeactivate ()
		{  
			MoveAway(true);
		}
		
		protected override void InternalAnimationEnterFinished ()
		{	//Reset the animation to be able to use again
			animationEnter = null;
		}
		        
        /// <summary>
        /// true places the content at hiddenPos and false back at originalPos; both values are
        /// valid only after PositionInit has run in InternalInitialize.
        /// </summary>
        private void MoveAway(bool nOutOfView)
        {
                  transform.localPosition = nOutOfView ? hiddenPos : originalPos;
        }   
        
		protected override void RegisterMenuContentId()
		{			
			//Check if exist already, if not set the name
			if (contentIdName == string.Empty) 
			{
				contentIdName = "CommentaryMenuContent";
			}
			contentId = contentIdName.GetHashCode();
		}  
		
		/// <summary>
		/// Must run while the content is at its on-screen position, since that position becomes
		/// originalPos.
		/// </summary>
		private void PositionInit()
		{
			originalPos = transform.localPosition;
			hiddenPos = originalPos + StaticConf.UITranslatePos.away;
		}
		
		/// <summary>
		/// Does nothing when no match is in play. For a second leg the label is the first leg key
		/// followed by the home team name, the score and the away team name, all in upper case,
		/// e.g. a first leg ending 2-1 shows the key, HOME 2-1 AWAY. Otherwise, a two-leg phase
		/// shows just the first leg key, and a one-leg phase shows the direct match or group stage
		/// key depending on the phase type. Any other leg count leaves the label unchanged.
		/// </summary>
		private void InitCompetitionName() {			
			if (MatchPlayer.GetInstance().ActiveMatchInPlay != null)
			{
				competitionName.text = MatchPlayer.GetInstance().ActiveMatchInPlay.match.competition.Competition.Name;	
			
				if(MatchPlayer.GetInstance().ActiveMatchInPlay.match.matchData.leg == CompetitionLeg.Second)
				{			
					
					string firstLegKey = LanguageLabelManager.Instance().GetText("FirstLegKey");
					MatchData firstLegData = MatchPlayer.GetInstance().ActiveMatchInPlay.match.FirstLegTwinMatch.matchData;
					// Spaces on both sides separate the score from the team names.
					string result = " " + firstLegData.goalsHomeTeam + "-" + firstLegData.goalsAwayTeam + " ";
					firstResultLabel.text = firstLegKey + ManagementDataManager.GetInstance ().GetTeamById (firstLegData.homeTeamId, TeamNotFoundReaction.DoNothing).Data.Name + result + ManagementDataManager.GetInstance ().GetTeamById (firstLegData.awayTeamId, TeamNotFoundReaction.DoNothing).Data.Name;
					//Setting result to uppercase
					firstResultLabel.text = firstResultLabel.text.ToUpper();
				}
				else
				{
					if(MatchPlayer.GetInstance().ActiveMatchInPlay.match.CompetitionPhase.legs == CompetitionPhaseLegs.Two)
					{
						firstResultLabel.text = LanguageLabelManager.Instance().GetText("FirstLegKey");
						//Setting string to uppercase
						firstResultLabel.text = firstResultLabel.text.ToUpper();
					}
					else
					{
						if(MatchPlayer.GetInstance().ActiveMatchInPlay.match.CompetitionPhase.legs == CompetitionPhaseLegs.One)
						{
							if(MatchPlayer.GetInstance().ActiveMatchInPlay.match.CompetitionPhase.type == CompetitionPhaseType.DirectMatches)
							{
								firstResultLabel.text = LanguageLabelManager.Instance().GetText("DirectMatchKey");
								//Setting result to uppercase
								firstResultLabel.text = firstResultLabel.text.ToUpper();
							}
							else
							{
								firstResultLabel.text = LanguageLabelManager.Instance().GetText("SingleLegGroupStageMatch");
								//Setting result to uppercase
								firstResultLabel.text = firstResultLabel.text.ToUpper();
							}
						}		
					}
				}
			}			
		}
			
		/// <summary>
		/// Base cleanup runs before the grid manager reference is dropped.
		/// </summary>
		public override void Dealloc()
		{
			base.Dealloc();

			commGridMgr = null;			
		}
	}
}
