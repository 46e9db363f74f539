/*
 * Shows the main player's five equipped football skills as number labels and sliders on a set of
 * training selectors, with a highlighter sprite that follows whichever selector last notified this
 * page. Setup collects each selector's slider and subscribes this page to every selector and to
 * the info box, so selector notifications arrive through OnNext. Activation reads the stats from
 * ManagementDataManager, writes them to the labels and sliders, and moves the highlighter. Update
 * applies the sliders one more time and then disables itself; InternalStart re-enables the
 * component so that pass runs again.
 */
using UnityEngine;
using FootballManagement;
namespace UIMenu
{
	public class PageStatisticsMenuContent : IMenuContent,System.IObserver<UITrainingSelector>,System.IObserver<UITrainingInfoBox> 
	{
		private const int TOTALLEVEL = 10;
		private const int TOTALSPECIAL = 5;
		
		public UITrainingSelector[] uiTrainingSelector;
		[SerializeField]
		private UISprite highLighter;
			
		[SerializeField]
		private UITrainingInfoBox uiTrainingInfoBox;
		
		[HideInInspector]
		public UISlider[] uiSliders;
		
		protected float[] playerStats;
		
		public Color32 completedLevel = Color.white;
		public Color32 unlockedLevel = Color.yellow;			
		
		protected int popupId;
						
		void System.IObserver<UITrainingSelector>.OnCompleted()
		{
		}
		void System.IObserver<UITrainingSelector>.OnError(System.Exception e)
		{
		}
				
		/// <summary>
		/// A notifying selector becomes the current skill, and the highlighter moves to its row.
		/// </summary>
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
			
		#region IMenuContent implementation
		
		protected override void InternalUnLoadTexture ()
        {
			AtlasLoader.UnloadContent("PageStatisticsMenuContent");
		}

		protected override void InternalLoadTexture ()
        {
			AtlasLoader.LoadContent("PageStatisticsMenuContent", OnTextureLoadRequestCompleted);
		}
		
		protected override void InternalInitialize ()
		{
			// Both arrays are sized by the number of selectors, so the slider for selector i and
			// the stat at playerStats[i] share index i.
			uiSliders = new UISlider[uiTrainingSelector.Length];
			playerStats = new float[uiTrainingSelector.Length];
			
			for (int i = 0; i < uiTrainingSelector.Length; i++)
			{
				uiSliders[i] = uiTrainingSelector[i].uiSlider;
			}	
			
            for(int i = 0; i < uiTrainingSelector.Length; i++)
            {
          		uiTrainingSelector[i].Subscribe(this);
          		// Setting this flag on each selector turns off their page switching, because this
          		// page only displays stats.
          		uiTrainingSelector[i].doNotChangePages = true;
            }
           uiTrainingInfoBox.Subscribe(this);
		}		
		
		protected override void InternalStart ()
        {
            // Re-enabling the component lets Update run once more and refresh the sliders.
            enabled = true;
			gameObject.SetActive(true);
        }

		protected override void InternalActivate ()
        {			
			gameObject.SetActive(true);
			// The order matters: FillStats fills playerStats, and FillSlider and the highlighter
			// read from it.
			FillStats();
			FillSlider();
			UpdateHighlighters();
        }
		public override void Dealloc(){
			playerStats = null;
			base.Dealloc ();
		}

		protected override void InternalDeactivate ()
        {
			DoDeactivateContent();
			gameObject.SetActive(false);
		}

		protected override void InternalInitialDeactivate ()
        {
			DoDeactivateContent();
		}

        private void DoDeactivateContent()
        {
        }
        
		protected override void RegisterMenuContentId () 
        {
            // An empty name falls back to the class name, and the content id is the hash of
            // whichever name is used.
            if( contentIdName == string.Empty)
            {
                contentIdName = "PageStatisticsMenuContent";
            }
            contentId = contentIdName.GetHashCode();
            // The popup id is the hash of its name, computed together with the content id.
            popupId = "PopupContentChooseMenu".GetHashCode();
		}
		
		#endregion

		protected virtual void Update()
		{	
			// The sliders are applied once, after which the component disables itself until
			// InternalStart or the next enable.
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
				// Stats run from 0 to 100 and the slider takes 0 to 1, so a power of 45 gives a
				// slider value of 0.45.
				uiSliders[i].value = playerStats[i] / 100;
			}			
		}
		
		protected void ReadPlayerStats()
		{
			ManagementDataManager managementDataManager = ManagementDataManager.GetInstance();
			// The fixed order is power, control, technique, endurance, vision, and it must match
			// the order of the selectors.
			playerStats[0] = managementDataManager.MainPlayer.FootballSkillsWithEquip.power;
			playerStats[1] = managementDataManager.MainPlayer.FootballSkillsWithEquip.control;
			playerStats[2] = managementDataManager.MainPlayer.FootballSkillsWithEquip.technique;
			playerStats[3] = managementDataManager.MainPlayer.FootballSkillsWithEquip.endurance; 
			playerStats[4] = managementDataManager.MainPlayer.FootballSkillsWithEquip.vision;
		}
		
	
		protected virtual void WriteStatsValue()
		{		
			for (int i = 0; i < uiTrainingSelector.Length; i++)
			{
				uiTrainingSelector[i].uiValue.text = playerStats[i].ToString();		
			}		
		}
	
		#endregion
		
		private Utils.SkillType	skillType;
		
		private void UpdateHighlighters()
		{
			// The highlighter keeps its own local x and takes the local y of the selected row. The
			// enum value is the array index, so a skillType of 2 selects uiTrainingSelector[2].
			highLighter.transform.localPosition = 
				Vector3.right * highLighter.transform.localPosition.x  +
				Vector3.up * uiTrainingSelector[(int)skillType].transform.localPosition.y +
				Vector3.forward * highLighter.transform.localScale.z;			
		}	


	}
}
