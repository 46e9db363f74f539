/*
 * Applies an attack, defence or combined bonus of the parameter's Amount to the main player's club
 * rather than to the player.
 */
using Utils;
using FootballManagement;

public class ItemStrongestTeamCommandParam : PrizeCommandParam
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

public class ItemStrongestTeamCommand : PrizeCommand
{
	public override void Execute()
	{
		// The cast throws InvalidCastException for other param types, and an unlisted Property
		// grants nothing.
		ItemStrongestTeamCommandParam paramReceived = (ItemStrongestTeamCommandParam) param;
		Player m_player = ManagementDataManager.GetInstance().MainPlayer;
		
		switch(paramReceived.Property)
		{
			case ItemTeamProperty.ATTACK:
				m_player.Club.GrantAttackBonus(paramReceived.Amount);
				break;
			case ItemTeamProperty.DEFENSE:
				m_player.Club.GrantDefenseBonus(paramReceived.Amount);
				break;
			case ItemTeamProperty.OVERALL:
				// OVERALL calls both grants with the same amount, so Amount 1 adds 1 attack and 1
				// defence.
				m_player.Club.GrantAttackBonus(paramReceived.Amount);
				m_player.Club.GrantDefenseBonus(paramReceived.Amount);
				break;
		}
	}

}
