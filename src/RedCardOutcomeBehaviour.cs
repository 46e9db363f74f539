/// <summary>
/// Outcome behaviour for a sending-off. It sets the response's outcome id to red_card, raises the
/// RedCard flag and sets the advance time to 1. It leaves the other fields as they were. Create
/// returns a new instance.
/// </summary>
public class RedCardOutcomeBehaviour : MatchSimulator.IOutcomeBehaviour
{
   //-------------------------------------------------------------------
   public RedCardOutcomeBehaviour()
   {

   }

   //-------------------------------------------------------------------
   public void UpdateSimulationData(MatchSimulator.SimulationData simulationData)
   {
      SoccerResponseData data = (SoccerResponseData)simulationData.ResponseData;
      data.OutcomeId = MatchSimulator.StaticConf.ID.Outcome.red_card;
      data.RedCard = true;
      data.AdvanceTime = 1.0f;      
   }

   //-------------------------------------------------------------------
   public static MatchSimulator.IOutcomeBehaviour Create()
   {
      return new RedCardOutcomeBehaviour();
   }
}
