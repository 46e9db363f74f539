/// <summary>
/// Shows the match reward menu configuration and hides all other menu contents.
/// </summary>
public class MatchRewardCommand : GameCommand
{
	public MatchRewardCommand()
	{
	}

	public override void Execute()
	{
		MatchReward();
	}

	void MatchReward()
	{
		UIController.Menu.ShowContentsAndHideAll( StaticConf.Game.MenuConfiguratorId.ConfMatchReward );
	}

	~MatchRewardCommand()
	{
	}
}
