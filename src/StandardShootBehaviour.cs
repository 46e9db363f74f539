/*
 * Schema-executing phase for match shots. The base class plays the schema action, and the end
 * event reported back is turned into a match outcome id through GameEventsConverter.
 */
using UnityEngine;

public class StandardShootBehaviour : ExecuteSchemaBehaviour
{
   //-------------------------------------------------------------------
   public StandardShootBehaviour() : base()
   {
      
   }

   //-------------------------------------------------------------------
   public static MatchSimulator.IPhaseBehaviour Create()
   {
      return new StandardShootBehaviour();
   }

   //-------------------------------------------------------------------
   public override int GetOutcomeFromEndCondition(GameEvent gameEvent)
   {
      return GameEventsConverter.GetMatchOutcomeByGameEvent(gameEvent);
   }
}
