/*
 * Rates how hard the match in play is for the main player and shows the rating as a localized word
 * and a row of coloured sprites. UpdateInfo evaluates the player's skill adequacy against the
 * active match and passes the worst skill's rating to UpdateUI, which sets the colours and the
 * label.
 */
using UnityEngine;
using FootballManagement;

public class MatchDifficulty : MonoBehaviour
{
    [SerializeField]
    private UISprite[] spritesDfficulty;

    [SerializeField]
    private UILabelLocalized labelDifficulty;

    private void Awake()
    {
        // The component only acts when UpdateInfo is called, so it is switched off at start.
        this.enabled = false;   
    }

    public void UpdateInfo()
    {
        // Requires an active match in play; the rating is always for that match.
        Match match = MatchPlayer.GetInstance().ActiveMatchInPlay.match;
        SkillsAdequacy skillsAdequacy = AdequacyEvaluator.Evaluate(ManagementDataManager.GetInstance().MainPlayer, match);

        PlayerData.PlayerFootballSkill? skillToConsider = skillsAdequacy.MostInadequateSkill;

        SkillAdequacy matchDifficulty = SkillAdequacy.Adequate;

        // If no skill is reported as most inadequate, the rating stays Adequate.
        if (skillToConsider.HasValue)
        {
            matchDifficulty = skillsAdequacy.GetSkillAdequacy(skillToConsider.Value).adequacy;
        }

        UpdateUI(matchDifficulty);
    }

    private void UpdateUI(SkillAdequacy matchDifficulty)
    {
        // With three sprites, Inadequate colours all three red, NotQuiteAdequate colours the first
        // two yellow and the third black, and Adequate colours all of them black and then the
        // first one green. The NotQuiteAdequate case indexes the sprites directly, so the array
        // needs at least three entries.
        switch (matchDifficulty)
        {
            case SkillAdequacy.Inadequate:

                for (int i = 0; i < spritesDfficulty.Length; ++i)
                {
                    spritesDfficulty[i].color = Color.red;
                }

                labelDifficulty.text = LanguageLabelManager.Instance().GetText("HardKey");

                break;

            case SkillAdequacy.NotQuiteAdequate:

                for (int i = 0; i < 2; ++i)
                {
                    spritesDfficulty[i].color = Color.yellow;
                }

                labelDifficulty.text = LanguageLabelManager.Instance().GetText("MediumKey");

                spritesDfficulty[2].color = Color.black;

                break;

            case SkillAdequacy.Adequate:

                for (int i = 0; i < spritesDfficulty.Length; ++i)
                {
                    spritesDfficulty[i].color = Color.black;
                }

                spritesDfficulty[0].color = Color.green;

                labelDifficulty.text = LanguageLabelManager.Instance().GetText("EasyKey");

                break;

        }
    }

}
