/*
 * Shows the training page: the main player's five skills and five feats with sliders, a grid of
 * level pips per selector, and a highlighter attached to the selected selector. Setup subscribes
 * this page to every selector and to the info box; a selector's OnNext sets the current skill,
 * which moves the highlighter. Starting a training or bonus stage goes through Training with
 * DecreaseCreditAnimation as the callback, which runs PlayTraining either at once or when the stat
 * bar's credit animation finishes. The Open*Page methods set the shared static pageType and pass
 * it on to every selector, and while the FSM is in the train_end state, activation installs the
 * exit command on the back button.
 */
using UnityEngine;
using System;
using Utils;
using FootballManagement;

namespace UIMenu
{	
	public class PageTrainingMenuContent : IMenuContent,System.IObserver<UITrainingSelector>,System.IObserver<UITrainingInfoBox>
	{
		public UITrainingSelector[] uiTrainingSelector;
		
		[SerializeField]
		private UISprite highLighter;
			
		[SerializeField]
		private UITrainingInfoBox uiTrainingInfoBox;
		
		private UISlider[] uiSliders;
		protected float[] playerStats;
		private Utils.SkillType skillType;
		
		/// <summary>
		/// The field is static, so the selected tab is shared by every instance and kept across
		/// activations.
		/// </summary>
		public static TrainingPageType pageType = TrainingPageType.SKILLS_1;

		public Color32 completedLevel = Color.white;
		public Color32 unlockedLevel = Color.yellow;	
		/// <summary>
		/// 0x54/255 comes to about 0.33, a dark grey with full alpha, for levels that are still
		/// locked.
		/// </summary>
		public Color32 lockedLevel = new Color(0x54/255f,0x54/255f,0x54/255f,0xFF);
		
		private GameCommand newTrainingCommand;
		private GameCommand exitFromGameCommand;
		
		#region IObserver implementation
		void System.IObserver<UITrainingSelector>.OnCompleted()
		{
		}
		void System.IObserver<UITrainingSelector>.OnError(System.Exception e)
		{
		}
				
		void System.IObserver<UITrainingSelector>.OnNext(UITrainingSelector trainingSelector)
		{		
			skillType = trainingSelector.skillType;
			UpdateHighlighters();
		}	
		
		void System.IObserver<UITrainingInfoBox>.OnCompleted()
		{
		}
		void System.IObserver<UITrainingInfoBox>.OnError(System.Exception e)
		{
		}
				
		void System.IObserver<UITrainingInfoBox>.OnNext(UITrainingInfoBox trainingInfoBox)
		{
		}
		#endregion
		
		public GameCommand NewTrainingCommand
		{
			set
			{
				newTrainingCommand = value;
			}
		}
		
		public GameCommand ExitFromGameCommand
		{
			set
			{
				exitFromGameCommand = value;
			}
		}
		

			
		#region IMenuContent implementation
		
		protected override void InternalUnLoadTexture ()
        {
			AtlasLoader.UnloadContent("PageTrainingContent");
		}

		protected override void InternalLoadTexture ()
        {
			AtlasLoader.LoadContent("PageTrainingContent", OnTextureLoadRequestCompleted);
		}
		
		protected override void InternalInitialize ()
		{
			uiSliders = new UISlider[uiTrainingSelector.Length];			
			
			for (int i = 0; i < uiTrainingSelector.Length; i++)
			{
				uiSliders[i] = uiTrainingSelector[i].uiSlider;
			}
			// Ten slots hold the five skills followed by the five feats; see ReadPlayerStats for
			// the order.
			playerStats = new float[10];
			for(int i = 0; i < uiTrainingSelector.Length; i++)
            {
          		uiTrainingSelector[i].Subscribe(this);
          		// Unlike the statistics page, selectors keep page switching enabled here.
          		uiTrainingSelector[i].doNotChangePages = false;
            }
            uiTrainingInfoBox.Subscribe(this);
		}		
		
		protected override void InternalStart ()
        {
            enabled = true;
			gameObject.SetActive(true);
        }
		public override void Dealloc()
		{
			playerStats = null;
			newTrainingCommand = null;
			exitFromGameCommand = null;
			base.Dealloc ();
		}
		
		protected override void InternalActivate ()
        {
			// The training version is checked before DrawUI, so the stats and levels are read
			// afterwards.
			Training.CheckTrainingVersion();
            gameObject.SetActive(true);
            // The highlighter stays hidden until UpdateHighlighters, at the end of DrawUI, shows
            // it again.
            highLighter.gameObject.SetActive(false);
			DrawUI();
			// The exit command is installed only in the train_end state, and deactivation clears
			// it only in that same state.
			if(FSM.Instance.CurrentStateHash == "train_end".GetHashCode())
			{
				UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>
						("StatBarBackButtonMenuContent".GetHashCode()).ExitCommand = exitFromGameCommand;
			}
		}

		public void DrawUI()
		{
			FillStats();
			FillSlider();
			FillLevelsGrid();
			UpdateHighlighters();
		}
		
		protected override void InternalDeactivate ()
        {
			DisableContent();
			gameObject.SetActive(false);
			if(FSM.Instance.CurrentStateHash == "train_end".GetHashCode())
			{
				UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>
						("StatBarBackButtonMenuContent".GetHashCode()).ExitCommand = null;
			}
		}

		protected override void InternalInitialDeactivate ()
        {
			DisableContent();
		}

        private void DisableContent()
        {
			highLighter.gameObject.SetActive(false);
        }
        
		protected override void RegisterMenuContentId () 
        {
            if( contentIdName == string.Empty)
            {
                contentIdName = "PageTrainingContent";
            }
            contentId = contentIdName.GetHashCode();
		}
		
		public void OnTrainingStart(Utils.SkillType trainingType)
		{

			Training.StartNewTraining(trainingType, DecreaseCreditAnimation);
		}
		
		public void OnBonusStageStart(Utils.Staff.StaffType type)
		{
			Training.StartBonusTraining(type, DecreaseCreditAnimation);
		}
		
		private void DecreaseCreditAnimation()
		{
			StatBarContent statBar = UIController.Menu.GetMenuContent<StatBarContent>("StatBarContent".GetHashCode());
			// PlayTraining is registered as the callback for the end of the credit animation.
			statBar.animationCreditsFinished = PlayTraining;
			
			// When credits cannot be removed, PlayTraining is called directly instead of waiting
			// for the callback.
			if(!GameLogic.GameInfo.CanRemoveCredits)
			{
				PlayTraining();
			}
		}
		
		protected virtual void PlayTraining()
		{
			// From the game menu state, the enhanced training mode is launched and
			// newTrainingCommand is not run; in any other state, every menu is hidden and the
			// command must have been set through NewTrainingCommand.
			if(FSM.Instance.CurrentStateHash == "game_menu".GetHashCode())
			{	
				GameModes.ZenmeLorGameModeLauncher.Instance.BeginMode(GameModes.GameMode.EnhancedTraining);
				return;
			}
			else
			{
				UIController.Menu.HideAll();
			}
			newTrainingCommand.Execute();
		}
		#endregion

		protected virtual void Update()
		{	
			FillSlider();
			
			enabled = false;
		}		

			
		#region Fill Content
		protected void FillStats()
		{	
			ReadPlayerStats();
			WriteStatsValue();
		}
		
		private void FillSlider()
		{
			for (int i = 0; i < uiSliders.Length; i++)
			{			
				// The first five entries are skills with a range of 100 and the rest are feats
				// with a range of 5, so a feat of 3 gives 0.6 and a skill of 45 gives 0.45.
				int max = (i<5)?100:5;
				uiSliders[i].value = playerStats[i] / max;
			}			
		}
		
		protected void ReadPlayerStats()
		{
			ManagementDataManager managementDataManager = ManagementDataManager.GetInstance();
			playerStats[0] = managementDataManager.MainPlayer.FootballSkillsWithEquip.power;
			playerStats[1] = managementDataManager.MainPlayer.FootballSkillsWithEquip.control;
			playerStats[2] = managementDataManager.MainPlayer.FootballSkillsWithEquip.technique;
			playerStats[3] = managementDataManager.MainPlayer.FootballSkillsWithEquip.endurance; 
			playerStats[4] = managementDataManager.MainPlayer.FootballSkillsWithEquip.vision;
			
			playerStats[5] = managementDataManager.MainPlayer.FootballSkillsWithEquip.powerFeat;			
			playerStats[6] = managementDataManager.MainPlayer.FootballSkillsWithEquip.controlFeat;			
			playerStats[7] = managementDataManager.MainPlayer.FootballSkillsWithEquip.techniqueFeat;			
			playerStats[8] = managementDataManager.MainPlayer.FootballSkillsWithEquip.enduranceFeat;			
			playerStats[9] = managementDataManager.MainPlayer.FootballSkillsWithEquip.visionFeat;
		}
		
	
		protected virtual void WriteStatsValue()
		{		
			for (int i = 0; i < uiTrainingSelector.Length; i++)
			{
				uiTrainingSelector[i].uiValue.text = playerStats[i].ToString();		
			}		
		}
	
		#endregion
		
		
		private void UpdateHighlighters()
		{
			highLighter.gameObject.SetActive(true);
			
			// Making the highlighter a child of the selected selector and zeroing its local
			// position centres it on that selector. The enum value is used as the index.
			highLighter.transform.parent = uiTrainingSelector[(int)skillType].transform;
			highLighter.transform.localPosition = Vector3.zero;
		}	
		
		private void FillLevelsGrid()
		{			
			// Each selector's page type decides which staff member's rank and personal level apply
			// and how many level pips it has: 10 for either skills page, 5 for feats. Any other
			// type leaves maxLevels at 0 and the selector is skipped.
			for (int i = 0; i < uiTrainingSelector.Length; i++)
			{
				int personalLevel = 0;
				int captainRank = 0;
				int maxLevels = 0;
				switch(uiTrainingSelector[i].requiredPageType)
				{
				case TrainingPageType.SKILLS_1:
					captainRank = Staff.GetRank(Staff.StaffType.PersonalCoach);
					maxLevels = 10;
					personalLevel = ManagementDataManager.GetInstance().MainPlayer.Data.Staff.personalCoachLevel;
					break;
				case TrainingPageType.SKILLS_2:
					captainRank = Staff.GetRank(Staff.StaffType.PersonalTrainer);
					maxLevels = 10;
					personalLevel = ManagementDataManager.GetInstance().MainPlayer.Data.Staff.personalTrainerLevel;
					break;	
				case TrainingPageType.FEATS:
					captainRank = Staff.GetRank(Staff.StaffType.Mentor);
					maxLevels = 5;
					personalLevel = ManagementDataManager.GetInstance().MainPlayer.Data.Staff.mentorLevel;
					break;								
				}
				if(maxLevels > 0)
				{				
					// The selector index is cast to SkillType, so selector order must match the
					// enum.
					int earnedLevelsInCurrentSkill = Training.GetEarnedLevels((SkillType)i);
					// Earned levels are counted over all ranks, and subtracting maxLevels times
					// the rank leaves the part inside the current rank, clamped to 0..maxLevels.
					// Example: 27 earned, rank 2, max 10 gives 27 - 20 = 7 completed pips.
					int completedLevels = earnedLevelsInCurrentSkill - maxLevels * captainRank;				
					completedLevels = Mathf.Min(Mathf.Max(0,completedLevels),maxLevels);
					
						
					for(int j = 0; j < completedLevels; j++)
					{
						uiTrainingSelector[i].uiTrainingLevelElem[j].color = completedLevel;
					}
					
					// The unlocked count is worked out the same way from the personal staff level.
					// With a level of 29 under rank 2 it is 9, so pips 0–6 are completed, 7–8
					// unlocked and 9 locked.
					int unlockedLevels = personalLevel - maxLevels * captainRank;
					unlockedLevels = Mathf.Min(Mathf.Max(0,unlockedLevels),maxLevels);
					for(int j = completedLevels; j < unlockedLevels; j++)
					{
						uiTrainingSelector[i].uiTrainingLevelElem[j].color = unlockedLevel;
					}
					for(int j = unlockedLevels; j < maxLevels; j++)
					{
						uiTrainingSelector[i].uiTrainingLevelElem[j].color = lockedLevel;
					}
				}				
			}
		}

        public void OpenSkillsPage()
        {

			pageType = TrainingPageType.SKILLS_1;
			NotifyChangedPage();
		}

		public void OpenSkills2Page()
		{
			
			pageType = TrainingPageType.SKILLS_2;
			NotifyChangedPage();
		}
		
        public void OpenFeatsPage()
        {
			pageType = TrainingPageType.FEATS;
			NotifyChangedPage();
        }
		
		/// <summary>
		/// Each selector receives the new page type; what it does with it is up to
		/// UITrainingSelector.
		/// </summary>
		private void NotifyChangedPage()
		{
			for (int i = 0; i < uiTrainingSelector.Length; i++)
			{
				uiTrainingSelector[i].SetPageType(pageType);
			}
		}
	}
}
