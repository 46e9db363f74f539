/// <summary>
/// Switches the global FSM to the state name given at construction.
/// </summary>
public class ChangeStateCommand : GameCommand
{
	private string state;
	
	public ChangeStateCommand(string state)
	{
		this.state = state;
	}

	public override void Execute ()
	{
		FSM.Instance.ChangeState( state );
	}
	~ChangeStateCommand()
	{
	}
}
