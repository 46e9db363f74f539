/// <summary>
/// Outcome behaviour for a quiet result. It sets the response's outcome id to no_effect and the
/// advance time to 1. It raises no goal, card or injury flag. Create is the factory.
/// </summary>
public class NoEffectOutcomeBehaviour : MatchSimulator.IOutcomeBehaviour
{
   //-------------------------------------------------------------------
   public NoEffectOutcomeBehaviour()
   {

   }

   //-------------------------------------------------------------------
   public void UpdateSimulationData(MatchSimulator.SimulationData simulationData)
   {
      SoccerResponseData data = (SoccerResponseData)simulationData.ResponseData;
      data.OutcomeId = MatchSimulator.StaticConf.ID.Outcome.no_effect;
      data.AdvanceTime = 1.0f;
   }
   
   //-------------------------------------------------------------------
   public static MatchSimulator.IOutcomeBehaviour Create()
   {
      return new NoEffectOutcomeBehaviour();
   }
}
