/*
 * Resets the scene between schemas. It gathers every object that MatchResourcesManager holds under
 * a fixed set of tags and clears the ShootParam's alwaysSkinned list. It then deactivates each
 * object through the pool and releases it. Subclasses such as the tackle QTE clean command call
 * base.Execute_pv after their own cleanup, so the final commandEndCallback here ends those
 * commands too. An object under a tag not listed here stays active.
 */
using UnityEngine;
using System.Collections.Generic;
using AI;

public class CleanSchemaCommand : BaseCommand
{
	public static new CleanSchemaCommand Create()
	{
		return ScriptableObject.CreateInstance<CleanSchemaCommand>();
	}
	
	protected override void Execute_pv()
	{		
		List<GameObject> allObjects = new List<GameObject>();
		// To clear a new kind of scene object, add its tag to this list; the order of tags only
		// sets the order of release.
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("Teammate"));		
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("Opponent"));
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("Player"));	
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("Ball"));
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("Goalkeeper"));
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("GoalkeeperTeammate"));
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("FreeKick"));
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("EnduranceGameBoard"));
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("Pole"));
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("Silhouette"));
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("BigCone"));		
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("SmallCone"));		
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("SilhouetteTarget"));
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("Ninepin"));
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("TrainingBox"));
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("TrainingMetalBox"));
		
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("TrainingColumn"));
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("TrainingMetalColumn"));
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("ConeArea"));
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("SuccessArea"));
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("BounceArea"));
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("TrainingCircle"));
		allObjects.AddRange(MatchResourcesManager.Instance.GetAllObjectsByTag("BallTackleQTE"));
		
		
		
		// A parameters object of another type throws InvalidCastException; null passes the cast
		// and skips the clear.
		ShootParam shootParam = (ShootParam)parameters;
		if (shootParam != null)
		{
			shootParam.alwaysSkinned.Clear();
		}
		
		
		foreach(GameObject obj in allObjects)
		{						
			// Deactivation goes through ObjectsPool.ManagedObject rather than
			// GameObject.SetActive, and the manager then releases the same object.
			ObjectsPool.ManagedObject.SetActive(obj, false);
			
			MatchResourcesManager.Instance.ReleaseObject(obj);
		}
		
		
		commandEndCallback();
	}
	
	
	protected override void Interrupt_pv () 
	{
		base.Interrupt_pv();
	}
	
	
}
