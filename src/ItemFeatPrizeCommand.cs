/*
 * Grants the main player five single uses of a power shot, focus or curve shot, chosen by the
 * Skill of the parameter passed through SetParam.
 */
using Utils;
using FootballManagement;

public class ItemFeatPrizeCommandParam : PrizeCommandParam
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

public class ItemFeatPrizeCommand : PrizeCommand
{
	public override void Execute()
	{
		// Hard cast: a param of another type throws InvalidCastException, and a Skill outside the
		// three feat values falls through the switch and grants nothing.
		ItemFeatPrizeCommandParam paramReceived = (ItemFeatPrizeCommandParam) param;
		Player m_player = ManagementDataManager.GetInstance().MainPlayer;
		
		switch(paramReceived.Skill)
		{
			case SkillType.POWER_FEAT:
				m_player.GrantSingleUsePowerShot(5);
				break;
			case SkillType.CONTROL_FEAT:
				m_player.GrantSingleUseFocus(5);
				break;
			case SkillType.TECHNIQUE_FEAT:
				m_player.GrantSingleUseCurveShot(5);
				break;
		}
	}

}
