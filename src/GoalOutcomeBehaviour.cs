/// <summary>
/// Outcome behaviour for a goal. It sets the response's outcome id to goal, raises the Goal flag
/// and sets the advance time to 1. It leaves the other response fields as they were. Create is the
/// factory used to build it.
/// </summary>
public class GoalOutcomeBehaviour : MatchSimulator.IOutcomeBehaviour
{
   //-------------------------------------------------------------------
   public GoalOutcomeBehaviour()
   {

   }

   //-------------------------------------------------------------------
   public void UpdateSimulationData(MatchSimulator.SimulationData simulationData)
   {
      SoccerResponseData data = (SoccerResponseData)simulationData.ResponseData;
      data.OutcomeId = MatchSimulator.StaticConf.ID.Outcome.goal;
      data.Goal = true;
      data.AdvanceTime = 1.0f;
   }

   //-------------------------------------------------------------------
   public static MatchSimulator.IOutcomeBehaviour Create()
   {
      return new GoalOutcomeBehaviour();
   }
}
