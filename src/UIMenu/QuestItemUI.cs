/*
 * A UI row that shows a quest title and a progress count with a slider. GoalQuest must be set
 * before Init, because Init builds the "0/goal" text from it. Each UpdateUI call moves the
 * progress up by one until the goal is reached and turns the labels green when it is.
 */
using TicketQuest;
using UIMenu;
using UnityEngine;

namespace UIMenu
{
    public class QuestItemUI : MonoBehaviour
    {
        [SerializeField] private UILabel titleQuestLabel;
        [SerializeField] private UILabel goalQuestLabel;
        [SerializeField] private UISliderAnimation slider;
        private int goalQuest;

        private int currentGoalQuest;

        private void Awake()
        {
            // The component is disabled at start, so Unity makes no per-frame calls to it.
            enabled = false;
        }

        public void Init()
        {
            currentGoalQuest = 0;
            goalQuestLabel.text = "0/" + goalQuest;
            goalQuestLabel.color = Color.red;
            titleQuestLabel.color = Color.red;
            slider.ValueNow = 0;
        }

        public string TitleQuestText
        {
            set { titleQuestLabel.text = value; }
        }

        public int GoalQuest
        {
            set { goalQuest = value; }
        }

        public void UpdateUI()
        {
            // Progress stops at the goal; with a goal of 0 this returns at once, so the division
            // below never runs.
            if (currentGoalQuest >= goalQuest)
                return;
                
            currentGoalQuest++;
            goalQuestLabel.text = currentGoalQuest + "/" + goalQuest;
            
            Color questCompletedColor = Color.green;

            Color questInProgressColor = Color.red;
            
            // The labels turn green only on the step that reaches the goal exactly.
            var questColorToApply = goalQuest == currentGoalQuest ? questCompletedColor : questInProgressColor;
            titleQuestLabel.color = questColorToApply;
            goalQuestLabel.color = questColorToApply;
            
            // The slider shows the done fraction; 2 of 4 gives 0.5.
            slider.Value = (float)currentGoalQuest / goalQuest;
        }
    }
}
