/*
 * Places the endurance gameboard at the player-side goal, facing into the pitch, and hands its
 * TrainingManagedPianoPunteggio component the moving-object setup for the current level band. The
 * Area overload takes the stadium from MatchResourcesManager and releases it after use, while the
 * other overload finds it in the scene by the serialized name.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;


namespace Schema
{
	public class GameboardBehaviour : SchemaBehaviour
	{
        #region fields
		[SerializeField]
		private List<GameboardBehaviourInfoComposite> gameboardComponent = null;
        [SerializeField]
        private string stadiumId_editorTime = "Stadio_indoor";
        #endregion

        #region methods
        private void GameboardBehaviourAction(Dictionary<int, List<GameObject>> dictObjects, GameObject stadiumGO)
        {
			string gameboardKey = configuration["EnduranceGameBoard"];
            GameObject gameBoard = dictObjects[gameboardKey.GetHashCode()][0];
            gameBoard.transform.position = Vector3.zero;
            
            Stadium stadiumComp = stadiumGO.GetComponent<Stadium>();
            Transform goalCenter = null;
            if (stadiumComp.side == Stadium.PlayerSide.North)
            {
                goalCenter = stadiumComp.StadiumNorth.goalCenter;
            }
            else
            {
                goalCenter = stadiumComp.StadiumSouth.goalCenter;
            }
            // Points from the goal centre toward the stadium centre, so the board's forward faces
            // into the pitch.
            Vector3 directionStadiumCenterToGoalCenter = (stadiumComp.transform.position - goalCenter.position).normalized;
            
            gameBoard.transform.position = goalCenter.transform.position;
            gameBoard.transform.forward = directionStadiumCenterToGoalCenter;
            
            TrainingManagedPianoPunteggio trainingPlatformContainer = gameBoard.GetComponent<TrainingManagedPianoPunteggio>();
			trainingPlatformContainer.Init();

			int levelToPlay = 0;
			if(ScheduledChallengeTraining.Instance.IsScheduled)
			{
				levelToPlay = ScheduledChallengeTraining.Instance.CurrentData.level;
			}
			else if(ScheduledEnhancedTraining.Instance.IsScheduled)
			{
				levelToPlay = ScheduledEnhancedTraining.Instance.CurrentData.level;
			}

			// No +1 is added here, unlike FixedDistanceTargetBehaviour; levels 0 to 9 use entry 0
			// and level 23 uses entry 2, so gameboardComponent needs an entry for every band that
			// can be scheduled.
			int index = levelToPlay / 10;
			trainingPlatformContainer.SetEnduranceGameMovingObjectInfo(gameboardComponent[index]);
			trainingPlatformContainer.EnableMovingObjects(true);

        }

        public override void Execute(Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            GameObject stadiumGameObject = MatchResourcesManager.Instance.GetObjectByID("Stadium");
            GameboardBehaviourAction(args, stadiumGameObject);
            MatchResourcesManager.Instance.ReleaseObject(stadiumGameObject);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            // Editor path: the stadium is found by its scene name and nothing is released
            // afterwards.
            GameObject stadiumGameObject = GameObject.Find(this.stadiumId_editorTime);
            GameboardBehaviourAction(args, stadiumGameObject);
            
        }
        #endregion
    }
}
