/*
 * Lists achievements as rows in a scrollable grid, completed ones first, and keeps their colors
 * current. The grid is filled on start or activation while the achievement connector is connected,
 * but only while the grid is still empty; filling also subscribes to achievement updates. The
 * dictionary maps each identifier's hash to its row for updates. The array copy of the rows lets
 * FixedUpdate enable only the rows the scroll view does not clip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Achievements;


namespace UIMenu
{
    public class PageAchievementContent : IMenuContent
    {                
        [SerializeField]
        private UIGridFiller achievementsGrid;
        [SerializeField]
        private UIScrollView achievementsSrollView;
        [SerializeField]
        private UIViewChild childCheker;
        [SerializeField]
        private Vector2 displace;

        private UIAchievement[] uiAchievementList;

        /// <summary>
        /// Keyed by the hash of the achievement identifier. It is created in InternalInitialize, so
        /// filling the grid must come after that.
        /// </summary>
        private Dictionary<int, UIAchievement> achievements; 

        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("PageAchivementContent");
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("PageAchivementContent", OnTextureLoadRequestCompleted);
        }

        protected override void InternalInitialize()
        {
            achievements = new Dictionary<int,UIAchievement>();
        }

        private void OnAchievementUpdate(IAchievementDescriptor elemToUpdate)
        {
            // Expects a row for every updated achievement; an identifier without a row throws
            // KeyNotFoundException.
            achievements[elemToUpdate.Identifier.GetHashCode()].UpdateColor(elemToUpdate.Completed);     
        }
        
        private void PopulateAchivementGrid()
        {
            // A non-empty grid means the rows and the update subscription are already in place, so
            // later activations skip refilling.
            if (achievementsGrid.Count == 0)
            {

                achievements.Clear();

                var myList = AchievementsTool.Instance.AchievementsList;
                // Sorts the list in place with completed achievements first. Equal completion
                // returns 0 and List.Sort is not stable, so the order within each group is not
                // fixed.
                myList.Sort(delegate(AchievementDescriptor elm1, AchievementDescriptor elm2) {
                    int result = 0;

                    if (elm1.Completed && !elm2.Completed)
                        result = -1;
                    else if (!elm1.Completed && elm2.Completed)
                        result = 1;

                    return result;
                });

                for (int i = 0; i < myList.Count; i++)
                {
                    int aHashId = myList[i].Identifier.GetHashCode();
                    // Identifiers whose hash is already present are skipped, so there is one row
                    // per hash.
                    if (!achievements.ContainsKey(aHashId))
                    {
                        UIAchievement elem = achievementsGrid.AddElem().GetComponent<UIAchievement>();
                        elem.name = "AchievementElem" + i;
						string _icon = AchievementsUtils.GetAchievementIcon(myList[i].Identifier);
                        elem.Init(AchievementsUtils.GetIconColor(_icon));
                        elem.SetInfo(myList[i].Title, myList[i].Description, _icon);

                        elem.UpdateColor(myList[i].Completed);

						achievements.Add(aHashId, elem);
                    }
                }

                // The array order follows the dictionary, not the sort; in this file the array is
                // used only for the clipping pass.
                uiAchievementList = new UIAchievement[achievements.Values.Count];
                achievements.Values.CopyTo(uiAchievementList, 0);
            	AchievementsTool.Instance.AchievementUpdatedEvent += OnAchievementUpdate;
            }
        }
        
        protected override void InternalStart()
        {
            if (AchievementConnector.Instance.IsConnected)
            {
                PopulateAchivementGrid();

                achievementsGrid.RealGrid.Reposition();
                achievementsSrollView.ResetPosition();

                enabled = true;
            }
        }

        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
            // Turning the component on lets FixedUpdate run the clipping pass.
            enabled = true;

            if (AchievementConnector.Instance.IsConnected)
            {
                PopulateAchivementGrid();
                achievementsGrid.RealGrid.Reposition();
                achievementsSrollView.ResetPosition();
            }
        }

        public override void Dealloc()
        {
            base.Dealloc();

            AchievementsTool.Instance.AchievementUpdatedEvent -= OnAchievementUpdate;
        }

        protected override void InternalDeactivate()
        {
            gameObject.SetActive(false);
            enabled = false;
        }
        
        protected override void InternalInitialDeactivate()
        {
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "PageAchivementContent";
            }
            contentId = contentIdName.GetHashCode();
        }

        private void FixedUpdate()
        {
            OnDragHandle();
        }

        void OnDragHandle()
        {
            if (uiAchievementList != null)
            {
                for (int i = 0; i < uiAchievementList.Length; i++)
                {
                    // Each physics step, rows that the clip test reports as clipped (given
                    // displace.x and displace.y) are disabled, and the rest are enabled.
                    uiAchievementList[i].SetEnabled(!childCheker.IsClipped(uiAchievementList[i].transform, displace.x, displace.y));
                }
            }
        }
    }
}
