/*
 * Scores how favourable a kick is for a player as a weighted sum of factors. Each KickComponent
 * subclass turns pitch geometry into a score and stores it in lastResult. With default settings
 * each score lies between 0 and 1. KickComponetCalculator builds its component list in its
 * constructor, then multiplies each score by that component's weight and adds the products. The
 * serialized fields expose the weights and last results to Unity's inspector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace AI
{ 
   [Serializable]
   public class KickComponent

   {    
        public string name;
        [SerializeField] public float weight;
        [SerializeField] public float lastResult;
        /// <summary>
        /// The base score is 0, so a plain KickComponent adds nothing to the sum.
        /// </summary>
        public virtual float GetKickInfluence(Player player)
        {
            return 0;
        }             
   }

   [Serializable]
   public class OpponentsDistance : KickComponent
   {     
        public float numOfOppentInRange = 2;
        public float distanceInflunce = 3;

        public  static KickComponent Create()
        {
            var oOpponentsDistance = new OpponentsDistance();
            oOpponentsDistance.name = "OpponentsDistance";

            return oOpponentsDistance;
        }

        public override float GetKickInfluence(Player player)
        {
            var oPlayerArray = player.MyTeam.Opponent.Players;
            float numOfEnemyPlayerInvicinity = 0;

            // Counts active opponents closer to this player than distanceInflunce. Inactive game
            // objects are skipped even when they are near.
            for ( int i = 0; i < oPlayerArray.Length; ++i )
                numOfEnemyPlayerInvicinity += 
                    oPlayerArray[i].gameObject.activeSelf && ( player.transform.position - oPlayerArray[i].transform.position ).magnitude < distanceInflunce ? 1 : 0 ;
            
            // The count is capped at numOfOppentInRange and scaled to 0..1. With the defaults, 1
            // nearby opponent gives 0.5 and 3 give 2 / 2 = 1. Create leaves weight at zero, so
            // this score adds nothing to KickInfluence unless a weight is set afterwards.
            lastResult = Mathf.Clamp( numOfEnemyPlayerInvicinity, 0, numOfOppentInRange ) / numOfOppentInRange;
            return lastResult;
        }
        
   }

   [Serializable]
   public class GoalDistance : KickComponent
   {
       /// <summary>
       /// Multiples of the goal area's x size that bound the distance band. With GoalArea.x = 10
       /// the band runs from 23 to 35.
       /// </summary>
       private float maxAreaFactor = 3.5f;
       private float minAreaFactor = 2.3f;

       public static KickComponent Create()
       {
           var oGoalDistance = new GoalDistance();
           oGoalDistance.weight = 0.7f;
           oGoalDistance.name = "GoalDistance";

           return oGoalDistance;
       }

       public override float GetKickInfluence(Player player)
       {
           float minDistacetToGoal = minAreaFactor * player.MyTeam.Opponent.StadiumInfo.GoalArea.x;
           float maxDistacetToGoal = maxAreaFactor * player.MyTeam.Opponent.StadiumInfo.GoalArea.x;

           float iR = (player.transform.position - player.MyTeam.Opponent.StadiumInfo.goalCenter.position).magnitude;

           iR = Mathf.Clamp( iR, minDistacetToGoal, maxDistacetToGoal );

           // Gives the position in the band as 0..1. With that band, a player 29 from the goal
           // centre scores (29 - 23) / 12 = 0.5. Anything nearer than 23 scores 0, and anything
           // farther than 35 scores 1.
           lastResult = ( iR - minDistacetToGoal ) / ( maxDistacetToGoal - minDistacetToGoal );

           return  lastResult ;
       }

   }

   [Serializable]
   public class KickDirection : KickComponent
   {
        public float midAngle = 180;

        public static KickComponent Create()
        {
            var oKickDirection = new KickDirection();

            oKickDirection.weight = 0.3f;
            oKickDirection.name = "KickDirection";

            return oKickDirection;
        }

        public override float GetKickInfluence(Player player)
        {

            Vector3 goalDirection = ( player.MyTeam.Opponent.StadiumInfo.goalCenter.position - player.transform.position ).normalized;
            Vector3 ballDirection = ( player.Ball.transform.position - player.transform.position ).normalized;

            // Vector3.Angle returns 0 to 180 degrees. Dividing by midAngle 180 gives 0 when the
            // ball lies straight toward the goal from the player, 1 when it lies directly away,
            // and 0.5 at 90 degrees.
            float alpha = Vector3.Angle(ballDirection,goalDirection);

            lastResult = ( alpha / midAngle );

            return lastResult;
        }
   }

   [Serializable]
   public class KickComponetCalculator
   {
       [SerializeField] protected List<KickComponent> kickComponents;
        [SerializeField]  float lastInfluenceValue;

       public KickComponetCalculator()
       {
           List<KickComponent> oKickList = new List<KickComponent>();

           oKickList.Add( OpponentsDistance.Create() );
           oKickList.Add( GoalDistance.Create() );
           oKickList.Add( KickDirection.Create() );

           kickComponents = oKickList;
       }

       /// <summary>
       /// Adds the weighted scores in list order. With a goal score of 0.5 and a direction score of
       /// 0.5, the defaults give 0 + 0.7 × 0.5 + 0.3 × 0.5 = 0.5. Each call also refreshes every
       /// component's lastResult.
       /// </summary>
       public float KickInfluence(Player player)
       {
            float result = 0;

            for (int i = 0; i < kickComponents.Count; ++i)
                result += kickComponents[i].weight * kickComponents[i].GetKickInfluence( player );

           lastInfluenceValue = result;
           return lastInfluenceValue;
       }
    }
   
           
}
