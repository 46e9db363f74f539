/*
 * Waits for the InterceptDirector to report the player's quick-time input. Execute_pv only
 * registers InputResult as the director's OnInput handler and does not end, so the sequence stays
 * here until the director calls it.
 */
using UnityEngine;
using AI;

public class InterceptQTEWaitInputCommand : BaseCommand {
	
	private InterceptQTEParam param;
	private InterceptDirector interceptDirector;
	private FootballGameEvents footballGameEvents;

	public InterceptQTEWaitInputCommand() : base() {
	}
	
	#region methods
	
	public static InterceptQTEWaitInputCommand Create() {
		return ScriptableObject.CreateInstance<InterceptQTEWaitInputCommand>();
	}
	
	#endregion
	
	#region BaseCommand
	override protected void Execute_pv() {
		this.param = this.parameters as InterceptQTEParam;


		this.interceptDirector = GameplayComponents.Instance.GetObjectComponent<InterceptDirector>(StaticConf.GameComponentsID.InterceptDirector);
		this.footballGameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
		this.interceptDirector.OnInput = InputResult;
	}

	/// <summary>
	/// The status is stored in the shared param. Intercepted raises Intercept as a human event, and
	/// any other status raises Dribbling as a CPU event, before the command ends.
	/// </summary>
	private void InputResult(InterceptQTEStatus status) {
		this.param.status = status;
		if (status == InterceptQTEStatus.Intercepted)
		{
			footballGameEvents.NotifyEventAsHuman(GameEvent.Intercept);
		}
		else
		{
			footballGameEvents.NotifyEventAsCPU(GameEvent.Dribbling);
		}

		commandEndCallback();
	}

	override protected void Interrupt_pv() {
		base.Interrupt_pv();
	}
	#endregion
	
}
