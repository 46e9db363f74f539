/*
 * Prepares a training retry. It resets the training points watcher, the training info menu content
 * and the enhanced-training iteration, then releases and hides every active MateSelector object.
 * It deinitialises the circle quad game when a TrainingCircle exists, forces a garbage collection
 * and ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UIMenu;
using Utils;

public class CleanStuffForRetryCommand : BaseCommand
{
	public static new CleanStuffForRetryCommand Create()
	{
		return ScriptableObject.CreateInstance<CleanStuffForRetryCommand>();
	}
	
	protected override void Execute_pv()
	{
				
		// Destroy all permanent stuff from Training 
		GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher).trainingWatcherComponents.trainingPointsWatcher.Reset();
		UIController.Menu.GetMenuContent<TrainingInfoMenuContent>("TrainingInfoMenuContent".GetHashCode()).StopAndReset();
		ScheduledEnhancedTraining.Instance.CleanIteration();
		
		// Destroy all buddies		
		List<GameObject> allBuddys = MatchResourcesManager.Instance.GetActiveObjectsByTag("MateSelector");
		MatchResourcesManager.Instance.ReleaseObject(allBuddys.ToArray());
		
		for(int i =0; i < allBuddys.Count; ++i)
		{
			allBuddys[i].SetActive(false);
		}	
		
		//destroys circles
		GameObject allCircles = MatchResourcesManager.Instance.GetObjectByID("TrainingCircle");
		MatchResourcesManager.Instance.ReleaseObject(allCircles);
		// The circle object may be absent, in which case the deinit is skipped.
		if(allCircles != null)
		{
			allCircles.GetComponent<TrainingManagedCircle>().trainingTechniqueGoalQuadGame.Deinit();
		}
			
		// A full, blocking collection that runs on every retry.
		System.GC.Collect();
		commandEndCallback();
	}
	
	protected override void Interrupt_pv () 
	{
		base.Interrupt_pv();
	}
}
