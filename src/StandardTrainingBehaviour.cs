/*
 * Schema-executing phase for training. The base class plays the schema action, and the end event
 * it reports becomes a training outcome id through GameEventsConverter.
 */
using UnityEngine;

public class StandardTrainingBehaviour : ExecuteSchemaBehaviour
{
   //-------------------------------------------------------------------
   public StandardTrainingBehaviour() : base()
   {
      
   }

   //-------------------------------------------------------------------
   public static MatchSimulator.IPhaseBehaviour Create()
   {
      return new StandardTrainingBehaviour();
   }

   //-------------------------------------------------------------------
   public override int GetOutcomeFromEndCondition(GameEvent gameEvent)
   {
      return GameEventsConverter.GetTrainingOutcomeByGameEvent(gameEvent);
   }

}
