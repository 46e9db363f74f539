/*
 * Returns every active pole, small cone, training circle and EnduranceGameBoard-tagged object to
 * the resources manager and puts each back to its idle state: highlights off, circle components
 * disabled and boards reset. References are collected before release, so the loops still reach
 * each object after it is handed back, and an empty tag list simply skips its loop.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResetManagedObjectsCommand : BaseCommand {
	
	public ResetManagedObjectsCommand () : base () { 
	}
	
	#region methods

	public static ResetManagedObjectsCommand Create() {
		return ScriptableObject.CreateInstance<ResetManagedObjectsCommand>();
	}
	
	#endregion
	
	#region BaseCommand
	override protected void Execute_pv() {

		List<GameObject> poles = MatchResourcesManager.Instance.GetActiveObjectsByTag("Pole"); 
		List<GameObject> smallCones = MatchResourcesManager.Instance.GetActiveObjectsByTag("SmallCone");

		MatchResourcesManager.Instance.ReleaseObject(poles.ToArray());
		MatchResourcesManager.Instance.ReleaseObject(smallCones.ToArray());

		for (int i = 0; i < poles.Count; i++) {
			poles[i].GetComponent<InstantHighlight>().Highlight(false);
		}

		for (int i = 0; i < smallCones.Count; i++) {
			smallCones[i].GetComponent<InstantHighlight>().Highlight(false);
		}

		//CIRCLES

		List<GameObject> circles = MatchResourcesManager.Instance.GetActiveObjectsByTag("TrainingCircle");
		MatchResourcesManager.Instance.ReleaseObject(circles.ToArray());

		for (int i = 0; i < circles.Count; i++) {
			// Disabling the component stops Unity calling its Update and similar callbacks while
			// the object itself stays active.
			circles[i].GetComponent<TrainingManagedCircle>().enabled = false;
		}

		//PIANO PUNTEGGIO

		List<GameObject> pianiPunteggio = MatchResourcesManager.Instance.GetActiveObjectsByTag("EnduranceGameBoard");
		MatchResourcesManager.Instance.ReleaseObject(pianiPunteggio.ToArray());

		for (int i = 0; i < pianiPunteggio.Count; i++) {
			pianiPunteggio[i].GetComponent<TrainingManagedPianoPunteggio>().Reset();
		}

		commandEndCallback();
		
	}
	
	override protected void Interrupt_pv() {
		base.Interrupt_pv();
	}
	
	#endregion
	
}
