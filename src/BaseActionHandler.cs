/*
 * Defines the handlers run by ActionController, which calls InitializeHandler on registration,
 * then InitAction and StartAction for each action. The callback it passes must eventually run to
 * end the action.
 */
using System;

public abstract class BaseActionHandler
{
	public readonly int ID;
	
	public BaseActionHandler(int id)
	{
		this.ID = id;
	}
	
	public abstract void InitializeHandler ();
	public abstract void TerminateHandler ();
	
	public abstract void InterruptAction (Action<BaseActionParam> actionCallback, BaseActionParam inOutParam);
	
	public abstract void InitAction (BaseActionParam inOutParam);
	public abstract void StartAction (Action<BaseActionParam> actionCallback, BaseActionParam inOutParam);
}
