/*
 * Tells the ActionMonitor component to start monitoring the schema type given in the command's
 * parameters, then ends at once. The parameters must be a SetupEnvironmentParam, since the cast
 * result is used directly.
 */
using UnityEngine;

public class StartActionMonitorCommand: BaseCommand
{
    private SetupEnvironmentParam param;

    //Senza CreateAssetMenu
    public static StartActionMonitorCommand Create()
    {
        return ScriptableObject.CreateInstance<StartActionMonitorCommand>();
    }

    protected override void Execute_pv()
    {
        param = parameters as SetupEnvironmentParam;
        ActionMonitor actionMonitor = GameplayComponents.Instance.GetObjectComponent<ActionMonitor>(StaticConf.GameComponentsID.ActionMonitor);

        actionMonitor.StartMonitoring(param.schemaType);
        commandEndCallback();
    }

    protected override void Interrupt_pv()
    {
        base.Interrupt_pv();
    }
}
