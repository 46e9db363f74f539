/// <summary>
/// Back-button command for a multiplayer match in progress. Initialize supplies the callback that
/// every Execute calls first. After ActivateAlternateBackButton, the next Execute clears the flag
/// and registers this command again as the stat bar's exit command. Otherwise Execute clears undo
/// and shows the multiplayer menu page.
/// </summary>
public class MultiplayerMatchInProgressUndoCommand : GameCommand
{
	public delegate void OnBackPressed();

	private bool m_isViewingMatch;
	private bool m_isInitialized;
	private OnBackPressed m_OnBackPressed;
	
	public MultiplayerMatchInProgressUndoCommand()
	{
		m_isInitialized = false;
	}
	~MultiplayerMatchInProgressUndoCommand()
	{
		m_OnBackPressed = null;
	}

	public void Initialize( OnBackPressed i_OnBackPressed )
	{
		m_OnBackPressed = i_OnBackPressed;
		m_isViewingMatch = false;
		m_isInitialized = true;
	}

	public void ActivateAlternateBackButton()
	{
		m_isViewingMatch = true;
	}

	public override void Execute()
	{
		m_OnBackPressed();
		if(m_isViewingMatch)
		{
			m_isViewingMatch = false;
			SetAgainExitCommand();
		}
		else {
			UIController.Menu.ClearUndo();
			UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfPageMultiplayerMenu);
		}
	}

	void SetAgainExitCommand()
	{
		UIMenu.StatBarBackButtonMenuContent statBarBackButton = UIController.Menu.GetMenuContent<UIMenu.StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode());
		statBarBackButton.ExitCommand = this;
	}
}
