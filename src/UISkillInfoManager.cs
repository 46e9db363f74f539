using FootballManagement;
using UnityEngine;

/// <summary>
/// Shows the main player's skills against what the active match asks for, one row per skill in
/// SkillsAdequacyID order, each coloured by its adequacy.
/// </summary>
public class UISkillInfoManager : MonoBehaviour
{
	[SerializeField]
	private UILabel[] skillValues;

	[SerializeField]
	private UISprite[] skillIcons;

	public Color adequateColor = Color.green;
	public Color notQuiteAdequateColor = Color.yellow;
	public Color inadequateColor = Color.red;

	private SkillsAdequacy skillsAdequacy;

	public void Initialize()
	{
		skillsAdequacy = AdequacyEvaluator.Evaluate(ManagementDataManager.GetInstance().MainPlayer, MatchPlayer.GetInstance().ActiveMatchInPlay.match);

		for (int i = 0; i < skillValues.Length; i++)
		{
			SkillAdequacyData data = skillsAdequacy.GetSkillAdequacy((SkillsAdequacyID)i);
			skillValues[i].text = data.skill.ToString();
			if (i < skillIcons.Length)
				skillIcons[i].color = GetColor(data.adequacy);
		}
	}

	/// <summary>
	/// The colour of the overall adequacy; read after Initialize.
	/// </summary>
	public Color GetAdequasyColor()
	{
		return GetColor(skillsAdequacy.total.adequacy);
	}

	/// <summary>
	/// True when the player is short of the match, so the shop is offered before playing.
	/// </summary>
	public bool ShopPopup()
	{
		return skillsAdequacy != null && skillsAdequacy.total.adequacy != SkillAdequacy.Adequate;
	}

	private Color GetColor(SkillAdequacy adequacy)
	{
		switch (adequacy)
		{
			case SkillAdequacy.NotQuiteAdequate:
				return notQuiteAdequateColor;
			case SkillAdequacy.Inadequate:
				return inadequateColor;
			default:
				return adequateColor;
		}
	}
}
