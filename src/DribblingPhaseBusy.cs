/*
 * An IDribblingPhase whose setup and execute steps both do nothing.
 */
using UnityEngine;

public class DribblingPhaseBusy : IDribblingPhase {
	public override void SetupPhase(){
	}
	
	public override void ExecutePhase(){
	}
}
