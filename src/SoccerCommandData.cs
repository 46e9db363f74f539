/*
 * Batches commands as three parallel lists of target, command ID and properties, where entries at
 * the same index belong together, plus a separate response list. Count follows the command list.
 * The index getters throw ArgumentOutOfRangeException outside 0 to Count - 1.
 */
using System.Collections.Generic;
using MatchSimulator;

public class SoccerCommandData
{
    private List<int> targets = new List<int>();
    private List<string> commands = new List<string>();
    private List<CmdProps> props = new List<CmdProps>();
    private List<object> responses = new List<object>();

    public SoccerCommandData()
    {
    }

	public void AddCommand (int target, string cmdId, CmdProps cmdProps)
	{
        targets.Add(target);
        commands.Add(cmdId);
        props.Add(cmdProps);
	}
		
	public int Count
    {
        get
        {
            return commands.Count;
        }
    }
		
	public int GetTargetByIndex (int index)
	{
        return targets [index];
	}

    public string GetCommandByIndex (int index)
	{
        return commands [index];
	}

	public CmdProps GetPropsByIndex (int index)
	{
        return props [index];
	}


	public void AddResponse(object response)
	{
		responses.Add (response);
	}

    /// <summary>
    /// Clears all four lists together, so the parallel lists stay aligned.
    /// </summary>
    public virtual void Reset()
    {
        targets.Clear();
        commands.Clear();
        props.Clear();
		responses.Clear ();
    }
}
