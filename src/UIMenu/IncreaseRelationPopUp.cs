/*
 * Pop-up mini game that raises a team relation. SetParameters builds a ThreeGaugeMiniGame whose
 * gauge width shrinks as relationLevel grows. FixedUpdate advances the game while the button
 * widget is fully opaque. The button stops the current gauge, and the game ends after the last
 * gauge or after the first miss. The outcome turns into a plus or minus reward for the done
 * callback. The widget alpha then drops to 0.5, and after timeBeforeHide seconds the pop-up
 * reports its press and restores the contents it hid.
 */
using UIMenu;
using UnityEngine;
using System;

namespace UIMenu
{
	/// <summary>
	/// Input for IncreaseRelationPopUp.SetParameters; relationLevel sets both the gauge speed and
	/// the gauge width.
	/// </summary>
	public class IncreaseRelationPopUpParam : PopUpParameters
	{
		public float 				relationLevel;
		public TeamType 				teamType;
		public TeamRelationType 		realtionType;
		public System.Action<float, TeamType, TeamRelationType>	doneCallback;		
	}	
	
  /**************************************************************************/
  /*! 
     \class ThreeGaugeMiniGame : MiniGame
   	 \brief Mini Juego de tres gauge
   */
  /**************************************************************************/
	public class ThreeGaugeMiniGame : MiniGame
	{
		
		/// <summary>
		/// Invoked once with the overall in-range result when the game ends.
		/// </summary>
		protected System.Action<bool>		finished;
		public  System.Action<bool>			OnFinish
		{
			set
			{
				finished = value;
			}
		}
		
		public float 				Result
		{
			get
			{
				return 1.0f;
			}			
		}
		
		/**************************************************************************/
		/*!
			Parametros necesarios para ejecutar el mini juego
		 	\class ThreeGaugeMiniGameParam
		   	\brief Parametros necesarios para ejecutar el mini juego
	   	*/
		/**************************************************************************/
		public class ThreeGaugeMiniGameParam
		{
			public float 				wide;
			public float 				position;
			public GaugeSlider[]		iSlider;
			public float				iSpeed;
		}
		/// <summary>
		/// Game state: index is the gauge currently filling, time is a fractional progress value
		/// whose integer part is that index, and cheked marks gauges already scored.
		/// </summary>
		protected float speed;
		protected GaugeSlider[] slider;
		protected bool[] cheked;
		protected int index;
		
		protected float time = 0;
		
		private	int	prevIndex;
		
		protected bool inRange = true;
		
		/// <summary>
		/// Gates UpdateLogic; set to false when the game finishes.
		/// </summary>
		protected bool   enabled = true;
	
		/// <summary>
		/// Rewinds progress to the first gauge and clears the miss flag.
		/// </summary>
		public void Reset()
		{
			inRange = true;
			this.index = 0;
			this.time = 0;
			this.prevIndex = this.index;
		}		
				
		/// <summary>
		/// Scores the current gauge: its value is rounded to one decimal, for example 0.46 becomes
		/// 0.5, and it passes only if strictly inside (MinWinRange, MaxWinRange). A single miss
		/// keeps inRange false. Setting time to index+1 jumps straight to the start of the next
		/// gauge.
		/// </summary>
		public virtual void CheckPoint()
		{
			float result = (float) (System.Math.Round(slider[index].Value,1));
			
			inRange = inRange && ((result > slider[index].MinWinRange) && (result < slider[index].MaxWinRange));
			Debug.Log("slider["+index+"]: ["+slider[index].MinWinRange+";"+slider[index].MaxWinRange+"] - "+result);
			cheked[index] = true;
			this.time = index+1;
		}
		
		/// <summary>
		/// Must run before UpdateLogic or CheckPoint, because it creates cheked and assigns the
		/// sliders. Each gauge receives the same gradient position and width and starts at 0.
		/// </summary>
		public void SetParameters(object param)
		{
			ThreeGaugeMiniGameParam sliderMiniGameParam = param as ThreeGaugeMiniGameParam;
			
			this.slider = sliderMiniGameParam.iSlider;
			this.speed = sliderMiniGameParam.iSpeed;
						
			this.cheked = new bool[this.slider.Length];
			
			for(int i = 0 ;  i < this.slider.Length ; ++i)
			{
				slider[i].CreateGradient(sliderMiniGameParam.position, sliderMiniGameParam.wide);
				slider[i].Value = 0f;
				cheked[i] = false;
			}
		}
		
		/// <summary>
		/// Called each fixed step. Example: time 1.3 gives index 1, and slider 1 shows 0.3. When
		/// time crosses into a new gauge and the previous one was never pressed, that gauge is
		/// scored at its last value.
		/// </summary>
		public virtual void UpdateLogic()
		{
			if(enabled)
			{
				index = Mathf.FloorToInt(this.time);
			
				// Ends when progress passes the last gauge or any gauge missed; a final unpressed
				// gauge is still scored first, but only while everything so far was in range.
				if(index >= this.slider.Length || !inRange)				
				{
					if(inRange && !cheked[prevIndex])
					{
						index = prevIndex;
						this.CheckPoint();
					}
					this.finished(this.inRange);
					this.enabled = false;
				}
				else
				{
					slider[index].Value = Mathf.Repeat(time,1);
					// Caps time at slider.Length, so index reaches Length and triggers the finish
					// branch on the next step.
					time = Mathf.Clamp(time + Time.fixedDeltaTime,0,slider.Length);
					
					if(prevIndex != index && !cheked[prevIndex])
					{
						index = prevIndex;
						this.CheckPoint();
					}
					
					// Updated only while the game runs, so the finish branch sees the last gauge
					// that was filling.
					prevIndex = index;
				}
			}
		}		
	}
	
  /**************************************************************************/
  /*! 
     \class IncreaseRelationPopUp : IPopupContent
   	 \brief PopUp con botón, implementa el mini juego de tres gauges
   */
  /**************************************************************************/
	public class IncreaseRelationPopUp : IPopupContent
	{
		private const string winKey 	= "WinKey";
		private const string loseKey 	= "LoseKey";		
		private const string relationAdviceKey 	= "RelationAdviceKey";
		
		[SerializeField]
		private	UIWidgetAlpha	buttonGameWidget;
		
		[SerializeField]
		private UILabel			resultLabel;
		
		[SerializeField]
		private GaugeSlider[]	slider;
		
		private MiniGame 	miniGame;
	
		/// <summary>
		/// Speed is 200 + 450 × relationLevel; for example, level 0.2 gives 290, with a gauge width
		/// of 0.8.
		/// </summary>
		public float		minRelationLevelInfluence = 200.00f;
		public float		rangeRelationLevelInfluence = 450.00f;
		public float 		timeBeforeHide = 1.0f;
		public float		rewardValue = 20.0f;
		
		/// <summary>
		/// Holds the realtimeSinceStartup stamp taken when the game finished, used to delay the
		/// hide.
		/// </summary>
		private float 		timeButtonPress = 1.0f;
		
		private System.Action<float, TeamType, TeamRelationType> onButtonPress;
		
		private System.Action<int>	onPopUpPressed;
		
		private TeamType 			teamType;
		public	TeamType 			SetTeamType
		{
			set { teamType = value; }
		}
		
		private TeamRelationType 			realtionType;
		public	TeamRelationType 			SetRealtionType
		{
			set { realtionType = value; }
		}
		
		public	System.Action<float, TeamType, TeamRelationType>		OnButtonPress
		{
			set
			{
				onButtonPress = value;
			}
		}
		
		public	System.Action<int>		OnPopUpPressed
		{
			set
			{
				onPopUpPressed = value;
			}
		}
		
		
		protected override void InternalInitialize()
		{
		}
	
		/**************************************************************************/
		/*! 
		     \brief Seteamos los parametros necesarios. 
		   
		   	 \param param Parametros necesarios.
		 */
		/**************************************************************************/
		public override void SetParameters(PopUpParameters param)
		{
			IncreaseRelationPopUpParam increaseRelationPopUpPAram = param as IncreaseRelationPopUpParam;
			
			SetTeamType 	= increaseRelationPopUpPAram.teamType;
			SetRealtionType = increaseRelationPopUpPAram.realtionType;
			
			OnPopUpPressed	= increaseRelationPopUpPAram.onPopUpPressed;
			
			OnButtonPress	= increaseRelationPopUpPAram.doneCallback;
			
			miniGame = new ThreeGaugeMiniGame();
			miniGame.OnFinish = this.MiniGameFinished;
			miniGame.SetParameters(new ThreeGaugeMiniGame.ThreeGaugeMiniGameParam()
			                       	{
										iSpeed = minRelationLevelInfluence+(rangeRelationLevelInfluence*increaseRelationPopUpPAram.relationLevel),
										iSlider = slider,
										position = 0.5f,
										wide = 1.0f-increaseRelationPopUpPAram.relationLevel,
									} );
		}
		
		private void GameFinished(bool inRange, float val)
		{
			// The 0.5 alpha sits below the 0.7 threshold in FixedUpdate, so it both stops game
			// updates and starts the hide countdown.
			buttonGameWidget.Alpha = 0.5f;
			timeButtonPress = Time.realtimeSinceStartup;
		}
		
		/// <summary>
		/// Win maps to +1 and loss to -1, so with rewardValue 20 the callback receives +20 or -20.
		/// </summary>
		public void MiniGameFinished(bool win)
		{	
			float result = win?1:-1;
			
			resultLabel.text = LanguageLabelManager.Instance().GetText(win?winKey:loseKey);
			
			GameFinished(win, result);
			
			onButtonPress(result * rewardValue, teamType, realtionType);
		}
		
		private void ButtonGamePressed(GameObject	sender)
		{
			miniGame.CheckPoint();
		}
		
		protected override void InternalStart()
		{
			gameObject.SetActive(true);
			enabled= true;
		}
		
		/// <summary>
		/// Alpha acts as the state flag: 1.0 while playing, 0.5 after finishing; the hide fires
		/// once more than timeBeforeHide real seconds have passed.
		/// </summary>
		private void FixedUpdate()
		{
			if(buttonGameWidget.Alpha > 0.7f) miniGame.UpdateLogic();
			
			if(buttonGameWidget.Alpha < 0.7f && (Time.realtimeSinceStartup - timeButtonPress) > timeBeforeHide)
			{
				UIController.Menu.OnMenuFinished		+= this.RaiseCallback;	
				
				onPopUpPressed(contentId);
			}
		}
		
		/// <summary>
		/// Detaches itself on the first menu-finished event so it runs once, then brings back the
		/// contents hidden for the pop-up.
		/// </summary>
		void RaiseCallback(string requestid)
		{		
			UIController.Menu.OnMenuFinished		-= this.RaiseCallback;	
			UIController.Menu.ShowContentsHidedFromPopUp();
		}
		
		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("IncreaseRelationPopUp");
		}
		
		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("IncreaseRelationPopUp", 
										this.OnTextureLoadRequestCompleted);
		}
		
		protected override void InternalPopUpActivate()
		{
			gameObject.SetActive(true);
			// Full alpha re-enters the playing state checked in FixedUpdate.
			buttonGameWidget.Alpha = 1.0f;
			resultLabel.text = LanguageLabelManager.Instance().GetText(relationAdviceKey);
			
			miniGame.Reset();
			enabled= true;
		}
		
		protected override void InternalPopUpDeactivate()
		{
			gameObject.SetActive(false);
			enabled= false;
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "IncreaseRelationPopUp";
			}
			
			contentId = contentIdName.GetHashCode();
		}
	}
}
