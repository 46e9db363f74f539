/*
 * Shows the live match scoreboard: team names and colours, the clock, the score, which part of the
 * match is running, and a pause button. It is fed as an observer of the simulator. Each OnNext
 * copies time and goals from the simulator's match data into the protected fields, refreshes the
 * match-part label only when the status changes, then redraws the labels through UpdateUI.
 * InternalInitialize sets names, colours and zeroed values, and builds the status-to-text table
 * that UpdateMatchPartLabel reads, so it must run before the first OnNext. The pause button runs
 * the injected command only while the state machine is in the commentary state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using MatchSimulator;


namespace UIMenu
{
	public class CommentaryScoreContent : IMenuContent, IObserver<Simulator>
	{

		#region Consts
		protected const string separatorScore = " - ";
		protected const string separatorMinSec = ":";
		#endregion
		
		#region InspectorVars
		[SerializeField]
		public UILabel timerLabel;
		
		[SerializeField]
		public UILabel matchPartLabel;
		
		[SerializeField]
		public UILabel scoreLabelHome;
        [SerializeField]
		public UILabel scoreLabelAway;

        [SerializeField]
		public UILabel nameTeamHome;

		[SerializeField]
		public UILabel nameTeamAway;

		[SerializeField]
		public UISprite colorTeamHome;

		[SerializeField]
		public UISprite colorTeamAway;

		[SerializeField]
		public UILabel timeIndicator;

		[SerializeField]
		private Transform indicatorPauseTransf;

		[SerializeField]
		private Collider buttonPauseCollider;

		[SerializeField]
		private UISprite buttonPauseSprite;
		#endregion

		#region ProtectedVars
		/// <summary>
		/// Last values copied from the simulator. UpdateUI reads them, and ResetData zeroes them
		/// before the first redraw.
		/// </summary>
		protected float			matchTime;
		protected int     		goalTeamHome;
		protected int     		goalTeamAway;
		protected int			goalTeamHomePenalties;
		protected int			goalTeamAwayPenalties;
        #endregion


        #region PrivateVars
        /// <summary>
        /// Status seen on the previous OnNext. It starts at 0, so the first status other than 0
        /// triggers a label refresh.
        /// </summary>
        private int prevMatchPart;
        private GameCommand pauseCommand;

        /// <summary>
        /// Static table from match status to localized suffix. It is rebuilt on every
        /// InternalInitialize and emptied by Dealloc.
        /// </summary>
        private static Dictionary<int, string> matchPartDesc;
		#endregion


		#region IObserver implementation

		void IObserver<Simulator>.OnCompleted()
		{
		}

		void IObserver<Simulator>.OnError(Exception error)
		{
		}
		
		/// <summary>
		/// Team1 is read as home and Team2 as away, for both regular and penalty goals. The casts
		/// require the match data to be SimulatorMatchData and, on a status change, the director
		/// data to be SoccerDirectorData.
		/// </summary>
		void IObserver<Simulator>.OnNext(Simulator simulator)
		{
			var matchData = (SimulatorMatchData)simulator.MatchData;
			matchTime = matchData.MatchTime;
			goalTeamHome = matchData.TeamGoals[matchData.Team1];
			goalTeamAway = matchData.TeamGoals[matchData.Team2];
			goalTeamHomePenalties = matchData.PenaltiesData.TeamPenaltiesGoal[matchData.Team1];
			goalTeamAwayPenalties = matchData.PenaltiesData.TeamPenaltiesGoal[matchData.Team2];

			int matchStatus = matchData.Status;
			if (matchStatus != prevMatchPart)
			{
				var directorData = (SoccerDirectorData)simulator.DirectorData;
				UpdateMatchPartLabel(matchStatus, directorData);
			}

			UpdateUI();
		}

		#endregion

		#region Properties
		/// <summary>
		/// Write-only. It must be set before the pause button is pressed in the commentary state,
		/// because OnPausePressed calls Execute on it directly.
		/// </summary>
		public GameCommand PauseCommand
		{
			set
			{
				pauseCommand = value;
			}
		}

		#endregion


		#region loadContentMethods
		
		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("CommentaryScoreMenuContent");
		}
		
		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("CommentaryScoreMenuContent",OnTextureLoadRequestCompleted);
		}
		#endregion
		
		#region MenuContent implementation
		protected override void InternalInitialize()
		{
			InitTeamsNameAndColor();

            ResetData();
			UpdateUI();

			var tutorial = LifeEvents.LifeEventsManager.Instance.GetEventById("EventTutorialCommentary") as LifeEvents.EventTutorialCommentary;
			if (tutorial != null)
			{
				var indicatorPause = new LifeEvents.IndicatorInfo(this.indicatorPauseTransf);
				tutorial.AddOrReplaceIndicator(indicatorPause, LifeEvents.EventTutorialCommentary.PageIdx.Pause);
			}

			// Only statuses 1, 4 and 8 get a suffix. UpdateMatchPartLabel adds a part number for 1
			// and 4, while 8 shows its suffix alone.
			matchPartDesc = new Dictionary<int, string>()
			{
				{ 1, LanguageLabelManager.Instance().GetText("T") },
				{ 4, LanguageLabelManager.Instance().GetText("OT") },
				{ 8, LanguageLabelManager.Instance().GetText("P") }
			};

		}

		protected override void InternalActivate()
		{
			this.gameObject.SetActive(true);
		}
		
		protected override void InternalDeactivate()
		{
			this.gameObject.SetActive(false);
		}

		protected override void RegisterMenuContentId()
		{
            // Falls back to a fixed name when none is set. The content id is that name's hash,
            // which is also how other menus look contents up.
            if (this.contentIdName == string.Empty)
            {
                this.contentIdName = "CommentaryScoreMenuContent";
            }
			this.contentId = this.contentIdName.GetHashCode();
		}
		#endregion
		
		#region ProtectedMethods

        protected void ResetData()
        {
			goalTeamHome = 0;
			goalTeamAway = 0;
			matchTime = 0.0f;
			goalTeamHomePenalties = 0;
			goalTeamAwayPenalties = 0;
        }


		protected void InitTeamsNameAndColor()
		{
			var footballMatchData = GameplayComponents.Instance.GetComponentAs<MatchDataConverter.FootballMatchData>(StaticConf.GameComponentsID.MatchData);
			
			// Names are cut to at most 7 characters and upper-cased. A 10-letter name keeps its
			// first 7; a 5-letter name is kept whole because of the Mathf.Min.
			nameTeamHome.text = footballMatchData.Teams[footballMatchData.HomeTeamIndex].Name.Substring(0, Mathf.Min(7, footballMatchData.Teams[footballMatchData.HomeTeamIndex].Name.Length)).ToUpper();
			nameTeamAway.text = footballMatchData.Teams[footballMatchData.AwayTeamIndex].Name.Substring(0, Mathf.Min(7, footballMatchData.Teams[footballMatchData.AwayTeamIndex].Name.Length)).ToUpper();
			
			var matchInPlay = FootballManagement.MatchPlayer.GetInstance().ActiveMatchInPlay;
			if (matchInPlay != null)
			{
				var match = matchInPlay.match;
				
				// The player's team colour goes on whichever side HumanPlayerPlaysHere reports,
				// and the opponent colour on the other. With no match in play, both sprites keep
				// their current colours.
				if (match.HomeTeam.HumanPlayerPlaysHere())
				{
					colorTeamHome.color = PlayerManager.Instance.Shirt.GetCurrentTeamColor();
					colorTeamAway.color = PlayerManager.Instance.Shirt.GetCurrentOpponentColor();
				}
				else
				{
					colorTeamHome.color = PlayerManager.Instance.Shirt.GetCurrentOpponentColor();
					colorTeamAway.color = PlayerManager.Instance.Shirt.GetCurrentTeamColor();
				}
			}
		}

		#endregion

		#region PrivateMethods
		private void OnPausePressed()
		{
			GameFXManager.Instance.Play("strongClick");

			// Pause only takes effect while the current state hash equals the hash of
			// "commentary". In any other state the click sound plays and nothing else happens.
			if (FSM.Instance.CurrentStateHash == "commentary".GetHashCode())
			{
				pauseCommand.Execute();
			}
			
		}

		public void EnablePauseUI()
		{
			buttonPauseCollider.enabled = true;
			buttonPauseSprite.color = StaticConf.Game.UIColorPreset.whiteColor;
		}

		public void DisablePauseUI()
		{
			buttonPauseCollider.enabled = false;
			buttonPauseSprite.color = StaticConf.Game.UIColorPreset.disabledButton;
		}
		
		protected void UpdateUI()
		{
			timerLabel.text = timeToString();
			// Displayed scores add penalty goals to regular goals. For example, 1 regular goal
			// plus 4 penalty goals shows 5.
			scoreLabelAway.text = (goalTeamAway + goalTeamAwayPenalties).ToString();
			scoreLabelHome.text = (goalTeamHome + goalTeamHomePenalties).ToString();
		}

		protected string timeToString()
		{
			// Raw float text of the match time, with no minute and second formatting.
			return matchTime.ToString();
		}

		/// <summary>
		/// Runs only when the status differs from the last one. The part number therefore reflects
		/// matchTime at that moment and is not recomputed later within the same status.
		/// </summary>
		private void UpdateMatchPartLabel(int matchStatus, SoccerDirectorData directorData)
		{
			string matchPartNumber = String.Empty;
			switch (matchStatus)
			{
				case 1:
					// Example: with a threshold of 45 and matchTime 30 the label becomes "1" plus
					// the suffix; at 50 it becomes "2". Status 4 works the same way with the
					// overtime threshold.
					matchPartNumber = (matchTime < directorData.RegularPauseTimeThreshold) ? "1" : "2";
					break;

				case 4:
					matchPartNumber = (matchTime < directorData.OvertimePauseTimeThreshold) ? "1" : "2";
					break;
			}
			// Statuses with no entry in the table leave the label text unchanged.
			if (matchPartDesc.ContainsKey(matchStatus))
			{
				matchPartLabel.text = matchPartNumber + matchPartDesc[matchStatus];
			}
			// Recorded even for statuses with no suffix, so moving to them still counts as a
			// change.
			prevMatchPart = matchStatus;
		}

        #endregion

		#region Dealloc
		public override void Dealloc()
		{
			pauseCommand = null;
			timerLabel = null;
			scoreLabelAway = null; 
			scoreLabelHome = null;
			// Empties the static status table; the next InternalInitialize rebuilds it.
			if (matchPartDesc != null)
			{
				matchPartDesc.Clear();
			}
			base.Dealloc();
		}
		#endregion

	}

}
