/*
 * Does no stadium work in this form: execution signals completion at once, and interruption only
 * defers to the base command.
 */
using UnityEngine;

public class SetupStadiumCommand : BaseCommand
{
    public SetupStadiumCommand() : base()
    {
    }

    public static SetupStadiumCommand Create()
	{
		return ScriptableObject.CreateInstance<SetupStadiumCommand>();
	}

    protected override void Execute_pv()
    {
        commandEndCallback();
    }


    protected override void Interrupt_pv()
    {
        base.Interrupt_pv();
    }
}
