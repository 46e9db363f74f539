/*
 * Gives the main player extra attack, defence or overall opportunities. The count is the Amount of
 * the parameter passed to SetParam, and its Property picks the kind.
 */
using Utils;
using FootballManagement;

public class ItemOpportunitiesCommandParam : PrizeCommandParam
{
	private ItemTeamProperty property;

	#region Property Methods
	
    public ItemTeamProperty Property
    {
        get
        {
            return property;
        }
        set
        {
            property = value;
        }
    }

	#endregion
}

public class ItemOpportunitiesCommand : PrizeCommand
{
	public override void Execute()
	{
		// The cast throws InvalidCastException for any other param type, and a Property value
		// outside the three cases grants nothing.
		ItemOpportunitiesCommandParam paramReceived = (ItemOpportunitiesCommandParam) param;
		Player m_player = ManagementDataManager.GetInstance().MainPlayer;
		
		switch(paramReceived.Property)
		{
			case ItemTeamProperty.ATTACK:
				m_player.GrantOpportunitiesAttack(paramReceived.Amount);
				break;
			case ItemTeamProperty.DEFENSE:
				m_player.GrantOpportunitiesDefense(paramReceived.Amount);
				break;
			case ItemTeamProperty.OVERALL:
				m_player.GrantOpportunitiesOverall(paramReceived.Amount);
				break;
		}
	}

}
