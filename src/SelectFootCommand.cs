/*
 * A command that finishes as soon as it runs; its handlers store the chosen foot in the ShootParam
 * held in parameters.
 */
using UnityEngine;

public class SelectFootCommand : BaseCommand
{
    public bool selectFootEnabled;


    public static SelectFootCommand Create()
    {
        return ScriptableObject.CreateInstance<SelectFootCommand>();
    }

    protected override void Execute_pv()
    {

        commandEndCallback();
    }

    void FootSelectedFroomContent( FeetShoot foot )
    {
        FootSelected(foot);
    }


    void FootSelected(FeetShoot foot)
    {
        // parameters must hold a ShootParam; otherwise the as cast gives null and the assignment
        // below throws.
        ShootParam param = (this.parameters as ShootParam);

        param.footSelected = foot;
    }
    
    void HideSelectFoot()
    {
    }

    protected override void Interrupt_pv()
    {
        base.Interrupt_pv();
    }
}
