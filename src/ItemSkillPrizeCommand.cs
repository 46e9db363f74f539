/*
 * Raises one of the main player's five skill bonuses by the parameter's Amount, with the skill
 * chosen by its Skill field. Skill defaults to UNDEFINED, which matches no case, so a param whose
 * Skill was never set grants nothing.
 */
using Utils;
using FootballManagement;

public class ItemSkillPrizeCommandParam : PrizeCommandParam
{
	private SkillType skill = SkillType.UNDEFINED;

	#region Property Methods
	
    public SkillType Skill
    {
        get
        {
            return skill;
        }
        set
        {
            skill = value;
        }
    }

	#endregion
}

public class ItemSkillPrizeCommand : PrizeCommand
{
	public override void Execute()
	{
		// Any param that is not an ItemSkillPrizeCommandParam makes this cast throw
		// InvalidCastException.
		ItemSkillPrizeCommandParam paramReceived = (ItemSkillPrizeCommandParam) param;
		Player m_player = ManagementDataManager.GetInstance().MainPlayer;
		
		switch(paramReceived.Skill)
		{
			case SkillType.CONTROL:
				m_player.GrantControlBonus(paramReceived.Amount);
				break;
			case SkillType.ENDURANCE:
				m_player.GrantEnduranceBonus(paramReceived.Amount);
				break;
			case SkillType.POWER:
				m_player.GrantPowerBonus(paramReceived.Amount);
				break;
			case SkillType.TECHNIQUE:
				m_player.GrantTechniqueBonus(paramReceived.Amount);
				break;
			case SkillType.VISION:
				m_player.GrantVisionBonus(paramReceived.Amount);
				break;
		}
	}

}
