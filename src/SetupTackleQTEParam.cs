/*
 * Sets the assigned TackleQTEParam status to Started and signals completion immediately.
 * tackleParam must be set before execution, because it is used unchecked.
 */
using UnityEngine;

public class SetupTackleQTEParam : BaseCommand 
{
	public TackleQTEParam tackleParam;
	
	public SetupTackleQTEParam() : base()
	{
	}
	
	public static SetupTackleQTEParam Create ()
	{
		return ScriptableObject.CreateInstance<SetupTackleQTEParam>();
	}

	protected override void Execute_pv()
	{
		tackleParam.status = TackleQTEStatus.Started;
		commandEndCallback();
	}

    protected override void Interrupt_pv()
    {
        base.Interrupt_pv();
    }
}
