/*
 * Lists every slot machine prize in a scrollable grid and keeps each row's color in step with its
 * prize's availability. The grid is built once, on the first call made while it is still empty.
 * That build also subscribes to the machine's OnPriceWon event, and Dealloc removes the
 * subscription. While the component is enabled, each physics step enables only the rows that the
 * scroll view does not clip.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UIMenu
{
    public class PageInfoSlotMachinePrizesContent : IMenuContent 
    {                   
        //Grids
        [SerializeField]
        UIGridFiller slotMachinePrizeGrid;
        [SerializeField]
        UIScrollView slotMachinePrizeSrollView;

        /// <summary>
        /// Performs the clip test in OnDragHandle; displace supplies its x and y offsets.
        /// </summary>
        [SerializeField]
		private UIViewChild childCheker;
        [SerializeField]
		private Vector2 displace;

        [SerializeField]
        SlotMachinePrizeManager slotMachinePrizesManager;
        /// <summary>
        /// Snapshot of the dictionary's rows, taken after the build so the per-step loop walks a
        /// plain array.
        /// </summary>
        UISlotMachinePrize [] uiSlotMachinePrizeList;
        /// <summary>
        /// Rows keyed by prize hash code, filled during the one-time build.
        /// </summary>
        Dictionary<int, UISlotMachinePrize> slotMachinePrize;

        [SerializeField]
        SlotMachineProgram slotMachine;
		//-----------------------------------------------
        protected override void InternalUnLoadTexture() { AtlasLoader.UnloadContent("PageInfoSlotMachinePrizesContent"); }
        protected override void InternalLoadTexture() { AtlasLoader.LoadContent("PageInfoSlotMachinePrizesContent", OnTextureLoadRequestCompleted); }

        protected override void InternalInitialize()
        {
            slotMachinePrize = new Dictionary<int, UISlotMachinePrize>();
        }
		
        void OnSlotMachinePrizeUpdate( SlotMachinePrize prize )
        {
            // Finds the row stored under the hash of prize.ID and recolors it by the prize's
            // current availability.
            slotMachinePrize[ prize.ID.GetHashCode() ].UpdateColor( prize.Available() );
        }

        void PopulatePrizesGrid()
        {
            // The empty-grid check means calls from both InternalStart and InternalActivate create
            // the rows and the OnPriceWon subscription only once.
            if (slotMachinePrizeGrid.Count == 0)
            {
                for (int i = 0; i < slotMachinePrizesManager.GetPrizesAmount(); i++)
                {
                    UISlotMachinePrize uiPrize = slotMachinePrizeGrid.AddElem().GetComponent<UISlotMachinePrize>();
                    uiPrize.name = "PrizeElem" + i;
                    SlotMachinePrize prize = slotMachinePrizesManager[i];
                    uiPrize.SetInfo(prize.atlasIcon, LanguageLabelManager.Instance().GetText( prize.descriptionKey ) );
                    uiPrize.UpdateColor(prize.Available());
                    // Dictionary.Add throws if two prizes share the same HashCode.
                    slotMachinePrize.Add(prize.HashCode, uiPrize);
                }

                // Copied after the loop so the array holds every row created.
                uiSlotMachinePrizeList = new UISlotMachinePrize[slotMachinePrize.Values.Count];
                slotMachinePrize.Values.CopyTo(uiSlotMachinePrizeList, 0);
                slotMachine.OnPriceWon +=OnSlotMachinePrizeUpdate;
            }
        }

        protected override void InternalStart()
        {
            PopulatePrizesGrid();
            slotMachinePrizeGrid.RealGrid.Reposition();
            slotMachinePrizeSrollView.ResetPosition();
            enabled = true;
        }
        //-----------------------------------------------
        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
            // Enabling the component lets FixedUpdate run the clip checks; InternalDeactivate
            // turns it off again.
            enabled = true;
            PopulatePrizesGrid();
            slotMachinePrizeGrid.RealGrid.Reposition();
            slotMachinePrizeSrollView.ResetPosition();
        }
        //-----------------------------------------------
        public override void Dealloc()
        {
			base.Dealloc();
            // The handler is removed after the base teardown.
            slotMachine.OnPriceWon -= OnSlotMachinePrizeUpdate;
        }
        //-----------------------------------------------
        protected override void InternalDeactivate()
        {
            gameObject.SetActive(false);
            enabled = false;
        }
        //-----------------------------------------------
		protected override void InternalInitialDeactivate()
		{
		}
		//-----------------------------------------------
        protected override void RegisterMenuContentId()
        {
            if( contentIdName == string.Empty )
            {
                contentIdName = "PageInfoSlotMachinePrizesContent";
            }

            contentId = contentIdName.GetHashCode();
        }
        //-----------------------------------------------
        void FixedUpdate()
        {
            OnDragHandle();
        }
        //---------------------------------------------------------   
        void OnDragHandle()
        {
            // Stays null until the grid has been built, so no check runs before that.
            if (uiSlotMachinePrizeList != null)
            {
                for (int i = 0; i < uiSlotMachinePrizeList.Length; ++i)
                {
                    // A row is enabled only while childCheker reports its transform is not
                    // clipped, using the displace offsets.
                    uiSlotMachinePrizeList[i].SetEnabled(!childCheker.IsClipped(uiSlotMachinePrizeList[i].transform, displace.x, displace.y));
                }
            }
        }
    }
}
