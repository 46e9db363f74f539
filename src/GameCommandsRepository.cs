/*
 * Holds commands keyed by CommandID, with at most one command per ID.
 */
using System.Collections.Generic;

public class GameCommandsRepository
{
	Dictionary< CommandID, GameCommand > commands;
	
	public GameCommandsRepository()
	{
		commands = new Dictionary<CommandID, GameCommand>();
	}
	
	public void AddCommand( CommandID commandId, GameCommand command )
	{
		// Adding an ID that is already present does nothing, so the first command registered
		// stays.
		if(commands.ContainsKey(commandId) == false)
		{
			commands.Add(commandId,command);
		}
	}
	
	public void RemoveCommand ( CommandID commandId )
	{
		if(commands.ContainsKey(commandId))
		{
			commands.Remove(commandId);
		}	
	}
	
	public GameCommand GetCommand ( CommandID commandId )
	{
		// An unknown ID makes the dictionary throw KeyNotFoundException, so callers check
		// HasCommand first.
		return commands[ commandId ];		
	}
	
	public bool HasCommand( CommandID commandId )
	{
		return commands.ContainsKey( commandId );
	}
	
	public void Reset()
	{
		commands.Clear();
	}
	
	public int CommandsCount
	{
		get
		{
			return commands.Count;
		}
	}
}
