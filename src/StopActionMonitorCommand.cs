/*
 * Looks up the shared ActionMonitor component, calls StopMonitoring on it and then calls
 * commandEndCallback, so the command finishes in the same call that starts it.
 */
using UnityEngine;

public class StopActionMonitorCommand : BaseCommand
{
	private SetupEnvironmentParam param;

	public static StopActionMonitorCommand Create()
	{
		return ScriptableObject.CreateInstance<StopActionMonitorCommand>();
	}

	protected override void Execute_pv()
	{
		ActionMonitor actionMonitor = GameplayComponents.Instance.GetObjectComponent<ActionMonitor>(StaticConf.GameComponentsID.ActionMonitor);
		actionMonitor.StopMonitoring();
		commandEndCallback();
	}

	protected override void Interrupt_pv()
	{
		base.Interrupt_pv();
	}
}
