/*
 * A command that ends as soon as it runs, with no other effect in the code shown.
 */
using UnityEngine;
using GameplayCamera;


public class SetupDribblingQTEParams : BaseCommand
{
    public DribblingQTEParam dribblingParam;

    public static SetupDribblingQTEParams Create()
    {
        return ScriptableObject.CreateInstance<SetupDribblingQTEParams>();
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
