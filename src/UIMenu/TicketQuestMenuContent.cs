/*
 * Lists the sub-quests of a ticket quest in a grid and updates each row when a gameplay event
 * counts toward its quest. Init must run first: it builds one QuestItemUI row per sub-quest,
 * filled with that quest's short title and goal, in quest order. OnEventReceived relies on that
 * order, passing each event to each quest and refreshing the row at the same index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UIMenu
{
    public class TicketQuestMenuContent : IMenuContent
    {
        #region Private to inspector
        [SerializeField] private UIGrid grid;
        #endregion

        public GameObject questItemGO;
        ITicketQuest currentTicketQuest;
        List<QuestItemUI> questItems;

        /// <summary>
        /// Each call creates a new row list and new row objects under the grid.
        /// </summary>
        public void Init(ITicketQuest icurrentTicketQuest)
        {            
            currentTicketQuest = icurrentTicketQuest;
            questItems = new List<QuestItemUI>();

            for (int i = 0; i < currentTicketQuest.GetCount(); i++)
            {
                questItemGO = Instantiate(questItemGO) as GameObject;
                questItemGO.transform.parent = grid.transform;
                questItemGO.transform.localScale = Vector3.one;
                questItemGO.transform.localPosition = Vector3.zero;
                QuestItemUI questItem  = questItemGO.GetComponent<QuestItemUI>();
                
                ITicketQuest currentQuest = currentTicketQuest.GetQuest(i);
                questItem.TitleQuestText = currentQuest.GetShortQuestTitle();
                questItem.GoalQuest = currentQuest.GetQuestGoal();

                questItems.Add(questItem);

                questItem.Init();
            }

            Vector3 gridPos = grid.transform.localPosition;
            // Shifts the grid up by one cell height per extra row, for example 3 quests with
            // cellHeight 40 moves it up by 80.
            gridPos.y += grid.cellHeight * (currentTicketQuest.GetCount() - 1);
            grid.transform.localPosition = gridPos;
            // Asks the grid to lay out the new children.
            grid.repositionNow = true;
        }

        #region Monobehaviour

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
        #endregion

        #region IMenuContent methods

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "TicketQuestMenuContent";
            }

            contentId = contentIdName.GetHashCode();
        }

        #endregion

        public void OnEventReceived(ActionMonitor.EventStats eventInfo)
        {
            for (int i = 0; i < currentTicketQuest.GetCount(); i++)
            {
                // Each sub-quest is cast to TicketQuestBase to check the event; questItems[i] is
                // the row built for quest i in Init.
                TicketQuestBase quest = (TicketQuestBase)currentTicketQuest.GetQuest(i);
                if (quest.CheckEventReceived(eventInfo))
                {
                    questItems[i].UpdateUI();
                }
            }
        }

        public override void Dealloc()
        {
            questItemGO = null;
            currentTicketQuest = null;
            questItems = null;
            base.Dealloc();
        }
    }
}
