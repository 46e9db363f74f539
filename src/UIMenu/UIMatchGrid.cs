/*
 * Defines a table row that shows one fixture and the grid that holds such rows. SetInfo fills the
 * labels and treats −1 as blank for positions and goals. It bolds the home team, or else the away
 * team, when flagged, and can rename the row's GameObject from the home position. UIMatchGrid
 * clears rows by destroying their objects and emptying its element list.
 */
using UnityEngine;
namespace UIMenu
{
    public class UIMatchElem : TableItem
    {
        [SerializeField]
        UILabel homeTeam;

        [SerializeField]
        UILabel homePos;

        [SerializeField]
        UILabel awayTeam;

        [SerializeField]
        UILabel awayPos;

        [SerializeField]
        UILabel goalsAwayTeam;

        [SerializeField]
        UILabel goalsHomeTeam;

        [SerializeField]
        UILabel firstLegGoals_currAwayTeam;

        [SerializeField]
        UILabel firstLegGoals_currHomeTeam;

        [SerializeField]
        Font titilliumBold;

        // Use this for initialization
        void Awake()
        {
            // Fills the labels array in a fixed order of eight slots.
            base.Awake();
            enabled = false;
            labels = new UILabel[8];
            labels[0] = homeTeam;
            labels[1] = homePos;
            labels[2] = awayTeam;
            labels[3] = awayPos;
            labels[4] = goalsAwayTeam;
            labels[5] = goalsHomeTeam;
            labels[6] = firstLegGoals_currAwayTeam;
            labels[7] = firstLegGoals_currHomeTeam;
        }

        void OnDestroy()
        {
            homeTeam = null;
            homePos = null;
            awayTeam = null;
            awayPos = null;
            goalsAwayTeam = null;
            goalsHomeTeam = null;
            firstLegGoals_currAwayTeam = null;
            firstLegGoals_currHomeTeam = null;
            base.OnDestroy();
        }

        public void SetInfo(string iHomeTeam, int iHomePos, bool isHome, string iAwayTeam, int iAwayPos, bool isAway, int goalHome, int goalAway)
        {
            SetInfo(iHomeTeam, iHomePos, isHome, iAwayTeam, iAwayPos, isAway, goalHome, goalAway, true);
        }

        public void SetInfo(string iHomeTeam, int iHomePos, bool isHome, string iAwayTeam, int iAwayPos, bool isAway, int goalHome, int goalAway, bool iAllowRenaming)
        {
            if (iAllowRenaming)
            {
                // Position 5 becomes "005th" and 12 becomes "012th"; three-digit positions leave
                // the name unchanged.
                switch (iHomePos.ToString().Length)
                {
                    case 1:
                        gameObject.name = "00" + iHomePos.ToString() + "th";
                        break;
                    case 2:
                        gameObject.name = "0" + iHomePos.ToString() + "th";
                        break;
                }
            }
            homeTeam.text = iHomeTeam.ToUpper();
            homePos.text = iHomePos.ToString();
            awayTeam.text = iAwayTeam.ToUpper();
            awayPos.text = iAwayPos.ToString();
            // Only goalHome is checked against −1; both goal labels follow it.
            if (goalHome != -1)
            {
                goalsHomeTeam.text = goalHome.ToString();
                goalsAwayTeam.text = goalAway.ToString();
            }
            else
            {
                goalsHomeTeam.text = string.Empty;
                goalsAwayTeam.text = string.Empty;
            }
            // The home flag takes precedence, so the away team is bolded only when the home flag
            // is false.
            if (isHome)
            {
                homeTeam.trueTypeFont = titilliumBold;
            }
            else if (isAway)
            {
                awayTeam.trueTypeFont = titilliumBold;
            }
            // Runs after the text was set, so a −1 position ends up blank.
            if (iHomePos == -1)
            {
                homePos.text = string.Empty;
            }
            if (iAwayPos == -1)
            {
                awayPos.text = string.Empty;
            }
        }
        public void SetFirstLegResults(int nGoals_currAwayTeam, int nGoals_currHomeTeam)
        {
            // Only the away value is checked against −1; both labels follow it.
            if (nGoals_currAwayTeam != -1)
            {
                firstLegGoals_currAwayTeam.text = "(" + nGoals_currAwayTeam.ToString() + ")";
                firstLegGoals_currHomeTeam.text = "(" + nGoals_currHomeTeam.ToString() + ")";
            }
            else
            {
                firstLegGoals_currAwayTeam.text = string.Empty;
                firstLegGoals_currHomeTeam.text = string.Empty;
            }
        }
    }

    public class UIMatchGrid : UIGridFiller
    {
        // Use this for initialization
        void Start()
        {
            // Makes the parent widget's box collider resize with its content.
            transform.parent.GetComponent<UIWidget>().autoResizeBoxCollider = true;
        }

        public void CleanElems()
        {
            foreach (UIMatchElem elem in GetComponentsInChildren<UIMatchElem>())
            {
                // DestroyImmediate removes the rows at once, so a query right after this call no
                // longer finds them.
                DestroyImmediate(elem.gameObject);
            }
            elemsGameObject.Clear();
        }
    }
}
