/// <summary>
/// Outcome behaviour for an injury. It sets the response's outcome id to injury, raises the Injured
/// flag and sets the advance time to 1. It leaves the other response fields unchanged. Create
/// returns a new instance.
/// </summary>
public class InjuryOutcomeBehaviour : MatchSimulator.IOutcomeBehaviour
{
   //-------------------------------------------------------------------
   public InjuryOutcomeBehaviour()
   {

   }

   //-------------------------------------------------------------------
   public void UpdateSimulationData(MatchSimulator.SimulationData simulationData)
   {
      SoccerResponseData data = (SoccerResponseData)simulationData.ResponseData;
      data.OutcomeId = MatchSimulator.StaticConf.ID.Outcome.injury;
      data.Injured = true;
      data.AdvanceTime = 1.0f;
   }

   //-------------------------------------------------------------------
   public static MatchSimulator.IOutcomeBehaviour Create()
   {
      return new InjuryOutcomeBehaviour();
   }
}
