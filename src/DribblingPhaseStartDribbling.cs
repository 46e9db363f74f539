/*
 * Start phase with empty setup and per-frame steps; it calls neither callback.
 */
using UnityEngine;

public class DribblingPhaseStartDribbling : IDribblingPhase
{
	public DribblingPhaseStartDribbling()
	{
	}

	public override void SetupPhase()
	{
	}
	
	public override void ExecutePhase ()
	{
	}
}
