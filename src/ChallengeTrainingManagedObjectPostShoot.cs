/*
 * After a shot in a basket challenge, arms the hit-area watcher by setting Hit to 1 and enabling
 * it, and turns on collision for the pooled Basket object. For other challenge types it only ends
 * the command.
 */
using UnityEngine;

public class ChallengeTrainingManagedObjectPostShoot : BaseCommand
{
	
	public static new ChallengeTrainingManagedObjectPostShoot Create()
	{
		return ScriptableObject.CreateInstance<ChallengeTrainingManagedObjectPostShoot>();
	}
	
	protected override void Execute_pv()
	{
		
		bool basketScene = ScheduledChallengeTraining.Instance.CurrentChallengeData.challengeType == Utils.ChallengeType.BASKETCHALLENGE;
		if(basketScene)
		{
			HitAreaWatcher hitAreaWatcher = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher).trainingWatcherComponents.hitAreaWatcher;
			hitAreaWatcher.Hit = 1;
			hitAreaWatcher.enabled = true;
						
			// GetObjectByID must return an object carrying a Basket component here, or this line
			// throws.
			Basket basket = MatchResourcesManager.Instance.GetObjectByID("Basket").GetComponent<Basket>();
			MatchResourcesManager.Instance.ReleaseObject(basket.gameObject);
			basket.EnableCollision = true;
		}
		
		commandEndCallback();
	}

	protected override void Interrupt_pv () 
	{
		base.Interrupt_pv();
	}
}
