/// <summary>
/// Composite command that runs the init command and then the start command, always in that order,
/// on each Execute.
/// </summary>
public class BeginCommand : GameCommand
{
	GameCommand initCommand;
	GameCommand startCommand;
	
	public BeginCommand(GameCommand initCmd, GameCommand startCmd)
	{
		initCommand = initCmd;
		startCommand = startCmd;
	}

	public override void Execute ()
	{
		initCommand.Execute();
		startCommand.Execute();
	}
	~BeginCommand()
	{
		initCommand = null;
		startCommand = null;
	}
}
