/*
 * Fills one row of a ranking table with a team's standings. Awake puts the ten text labels into
 * the labels array that TableItem provides, and each set method writes one number or name into its
 * own label. setHighlight shows or hides a background tint. OnDestroy clears the serialized
 * references before the base teardown runs.
 */
using UnityEngine;

namespace UIRankingTable
{
    public class RankingChampsItem : TableItem
    {
        [SerializeField]
        private UILabel position;
        [SerializeField]
        private UILabel teamName;
        [SerializeField]
        private UILabel capsCount;
        [SerializeField]
        private UILabel matchesWonCount;
        [SerializeField]
        private UILabel matchesLostCount;
        [SerializeField]
        private UILabel matchesDrawCount;
        [SerializeField]
        private UILabel goalsScoredCount;
        [SerializeField]
        private UILabel goalsTakenCount;
        [SerializeField]
        private UILabel goalsDifferenceCount;
        [SerializeField]
        private UISprite highlightBG;
        [SerializeField]
        private UILabel score;

        private void Awake()
        {
            base.Awake();
            // The array order fixes each label's index, from position at 0 to score at 9.
            // highlightBG is a sprite, not a label, so it is left out.
            labels = new UILabel[10];
            labels[0] = position;
            labels[1] = teamName;
            labels[2] = capsCount;
            labels[3] = matchesWonCount;
            labels[4] = matchesLostCount;
            labels[5] = matchesDrawCount;
            labels[6] = goalsScoredCount;
            labels[7] = goalsTakenCount;
            labels[8] = goalsDifferenceCount;
            labels[9] = score;
        }

        private void OnDestroy()
        {
            position = null;
            teamName = null;
            capsCount = null;
            matchesWonCount = null;
            matchesLostCount = null;
            matchesDrawCount = null;
            goalsScoredCount = null;
            goalsTakenCount = null;
            goalsDifferenceCount = null;
            score = null;
            highlightBG = null;
            // Every reference is cleared before base.OnDestroy runs.
            base.OnDestroy();
        }

        public void setPosition(int nPos)
        {
            // Every set method assumes its label was wired in the Inspector; an unassigned one
            // throws here.
            position.text = nPos.ToString();
        }

        public void setTeamName(string nTeamName)
        {
            // Team names are shown upper-cased, so "Lions" appears as "LIONS".
            teamName.text = nTeamName.ToUpper();
        }

        public void setPlayedMatches(int nMatchesCount)
        {
            capsCount.text = nMatchesCount.ToString();
        }

        public void setMatchesWon(int nMatchesWon)
        {
            matchesWonCount.text = nMatchesWon.ToString();
        }

        public void setMatchesLost(int nMatchesLost)
        {
            matchesLostCount.text = nMatchesLost.ToString();
        }

        public void setMatchesDraw(int nMatchesDraw)
        {
            matchesDrawCount.text = nMatchesDraw.ToString();
        }

        public void setGoals(int nGoalsScoredCount)
        {
            goalsScoredCount.text = nGoalsScoredCount.ToString();
        }

        public void setGoalsTaken(int nGoalsTakenCount)
        {
            goalsTakenCount.text = nGoalsTakenCount.ToString();
        }

        public void setGoalsDifference(int nGoalsDifference)
        {
            // A negative difference keeps its minus sign, so -3 shows as "-3".
            goalsDifferenceCount.text = nGoalsDifference.ToString();
        }

        public void setScore(int nScore)
        {
            score.text = nScore.ToString();
        }

        public void setHighlight(Color? color)
        {
            // A null color hides the background by setting its alpha to 0 and leaves the last
            // color in place. Any other color sets alpha to 1 and then applies that color.
            if (color == null)
            {
                highlightBG.alpha = 0.0f;
                return;
            }

            highlightBG.alpha = 1.0f;
            highlightBG.color = (Color)color;
        }
    }
}
