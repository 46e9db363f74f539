/*
 * Fills the post-match reward screen from the main player's last ended match consequences: stats,
 * money awards and their total, relation bars, distance records, and the result label with its
 * music. Activation then chains animations: the reward animation runs first, its finish starts the
 * XP bar, and the bar's level-up signal plays the level-up animation. A show-player command and a
 * top banner ad are switched on at activation and off at deactivation. Continue moves to the
 * end-of-day recap.
 */
using UnityEngine;
using UIAnimations;
using System;


namespace UIMenu
{
	public class RewardContent : IMenuContent
	{
		[SerializeField]
		UILabel labelAssistValue;
		
		[SerializeField]
		UILabel labelGoalValue;

		[SerializeField]
		UILabel labelOccasionValue;

		[SerializeField]
		UILabel labelPassagesValue;

		[SerializeField]
		UILabel labelTackleValue;

		[SerializeField]
		UILabel labelVoteValue;

		[SerializeField]	
		UILabel labelAwardSalaryValue;

		[SerializeField]
		UILabel labelAwardMVPValue;

		[SerializeField]
		UILabel labelAwardAssistValue;

		[SerializeField]
		UILabel labelAwardGoalValue;

		[SerializeField]
		UILabel labelAwardSponsorValue;

		[SerializeField]
		UILabel labelAwardTotal;

		[SerializeField]
		RelationItemBar coachRealtionBar;

		[SerializeField]
		RelationItemBar teamRealtionBar;

		[SerializeField]
		RelationItemBar fansRealtionBar;

		[SerializeField]
		UILabelLocalized recordAssist;

		[SerializeField]
		UILabelLocalized recordGoal;

		[SerializeField]
		UILabelLocalized recordPassages;

		[SerializeField]
		UILabelLocalized labelMatchResult;

		[SerializeField]
		MenuExpManager xpBarManager;

		[SerializeField]
		InGameLevelupManager levelUpManager;

		[SerializeField]
		UIAnimationManager animReward;

		int gainedLevels = 0;

		public float exp = 0.4f;
		
		public GameCommand ShowPlayerCommand { private get; set; }
		
		private void UpdateLabel(MatchDataConverter.FootballMatchData matchData)
		{
			// Every value on this screen comes from the last ended match stored on the main
			// player.
			FootballManagement.EndMatchPlayerConsequences consequences =
				FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
			
			labelAssistValue .text = consequences.performance.numAssists.ToString();
			labelGoalValue.text = consequences.performance.numGoals.ToString();
			labelOccasionValue.text = consequences.performance.playedActions.ToString();
			labelPassagesValue.text = consequences.performance.SuccessfulPasses.ToString ();
			labelTackleValue .text = consequences.performance.SuccessfulTackles.ToString();
			labelVoteValue.text = consequences.performance.score.ToString ();

			int baseSalary = consequences.matchMoneyGained;
			int mvp = consequences.manOfTheMatchMoneyGained;
			int assistBonus = consequences.assistsMoneyGained;
			int goalBonus = consequences.goalsMoneyGained;
			
			labelAwardSalaryValue.text = baseSalary.ToStringMKVal();
			labelAwardSponsorValue.text = consequences.sponsorsMoneyGained.ToStringMKVal();
			labelAwardMVPValue.text = mvp.ToStringMKVal();
			labelAwardAssistValue.text = assistBonus.ToStringMKVal();
			labelAwardGoalValue.text = goalBonus.ToStringMKVal();

			// The total sums the five award amounts before formatting: salary 1000, MVP 200,
			// assists 50, goals 300 and sponsors 0 give 1550.
			labelAwardTotal.text = (baseSalary + mvp + assistBonus + goalBonus + consequences.sponsorsMoneyGained).ToStringMKVal();

			// Each bar gets the relation before the match and the change the match caused.
			coachRealtionBar.SetValues(consequences.preMatchCoachRelation, consequences.coachRelationModifier);
			teamRealtionBar.SetValues(consequences.preMatchTeamRelation, consequences.teamRelationModifier);
			fansRealtionBar.SetValues(consequences.preMatchFansRelation, consequences.fansRelationModifier);
				
			// Distances show one decimal and a metre suffix, so 23.46 becomes 23.5m.
			recordAssist.text = consequences.maxAssistDistance.ToString ("F1")+"m";
			recordGoal.text = consequences.maxGoalDistance.ToString ("F1")+"m";
			recordPassages.text = consequences.maxPassageDistance.ToString ("F1")+"m";

			// A result other than won, lost or draw leaves the label text and the music unchanged.
			switch(consequences.result)
			{
				case FootballManagement.TeamMatchResult.Won:
					labelMatchResult.text = LanguageLabelManager.Instance().GetText("matchWon").ToUpper();
					GameFXManager.Instance.Play("musicWin");
				break;
			
				case FootballManagement.TeamMatchResult.Lost:
					labelMatchResult.text = LanguageLabelManager.Instance().GetText("matchLost").ToUpper();
					GameFXManager.Instance.Play("musicLost");
				break;
			
				case FootballManagement.TeamMatchResult.Draw:
					labelMatchResult.text = LanguageLabelManager.Instance().GetText("matchDraw").ToUpper();
					GameFXManager.Instance.Play("musicDraw");
				break;			
			
			}
		}

		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent ("RewardContent");
		}

		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("RewardContent", OnTextureLoadRequestCompleted);
		}
		
		protected override void InternalInitialize()
		{
			// The command is created once and reused for every activation and deactivation.
			var showPlayerCommand = new RewardShowPlayerCommand();			
			ShowPlayerCommand = showPlayerCommand;
		}
		
		protected override void InternalActivate()
		{
			gameObject.SetActive(true);
			
			MatchDataConverter.FootballMatchData matchData = 
				GameplayComponents.Instance.GetComponentAs<MatchDataConverter.FootballMatchData>(StaticConf.GameComponentsID.MatchData);
			
			UpdateLabel(matchData);

			//XP ANIM
			int stPoint = FootballManagement.ManagementDataManager.GetInstance ().MainPlayer.Data.Stats.xp;
			int xpIncrement = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences.xpModifier;

			// gainedLevels is reset because it goes by ref into the XP calculation. The levels and
			// the before and after percentages then drive the XP bar.
			gainedLevels = 0;
			float prePerc = 0;
			float postPerc = 0;

			FootballManagement.PlayerStatsUtils.XpBeforeAndAfterPerc(stPoint, xpIncrement, ref gainedLevels, ref prePerc, ref postPerc);

			xpBarManager.SetAnimationValues(prePerc, postPerc, gainedLevels);

			// Both callbacks are assigned before the animation starts, so the chain is in place
			// when it finishes.
			animReward.animationFinishedCallback = OnAnimationFinished;//when finished, play the xp bar animation
			xpBarManager.onLevelUp = LevelUp;//when xptick is 100% up level animation

			//START ANIM
			animReward.PlayAnimation();
			
			// The same command both shows and hides: the option is set true here and false on
			// deactivation, each time before Execute.
			ShowPlayerCommand.SetProp("RewardShowPlayerCommand_opt_show", true);			
			ShowPlayerCommand.Execute();

			InMobiWrapper.Instance.ShowBanner(InMobiAdPosition.Top);
		}

		protected override void InternalDeactivate()
		{
			ShowPlayerCommand.SetProp("RewardShowPlayerCommand_opt_show", false);			
			ShowPlayerCommand.Execute();

			gameObject.SetActive(false);
			InMobiWrapper.Instance.DestroyBanner();
		}
		
		protected override void RegisterMenuContentId()
		{
			// Falls back to the default name when none is set, and the id is the hash of whichever
			// name is used.
			if (contentIdName == string.Empty)
			{
				contentIdName = "RewardContent";
			}
			
			contentId = contentIdName.GetHashCode();
		}
		
		public void OnButtonContinuePressed()
		{
			// show the end match menu
			PlayClick();
			// Hides every current content while showing the recap configuration.
			UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfEndDayGameRecap);
		}

		#region MENU_ANIMATIONS
		void OnAnimationFinished()
		{
			xpBarManager.PlayAnimation();
		}

		void LevelUp()
		{
			levelUpManager.PlayOneShootAnimation();
		}
		#endregion
		
		public override void Dealloc()
		{
			labelAssistValue = null;
			labelGoalValue = null;
			labelOccasionValue = null;
			labelPassagesValue = null;
			labelVoteValue = null;
			
			labelAwardSalaryValue = null;
			labelAwardMVPValue = null;
			labelAwardAssistValue = null;
			labelAwardGoalValue = null;
			
			ShowPlayerCommand = null;
			base.Dealloc();
		}
	}
}
