/// <summary>
/// Outcome behaviour for a booking that escalates. If the active player in the response already has
/// a yellow card count above zero, it records the red_card outcome and the RedCard flag. Otherwise
/// it records yellow_card and the YellowCard flag. In both cases the advance time becomes 1.
/// </summary>
public class YellowCardOutcomeBehaviour : MatchSimulator.IOutcomeBehaviour
{
   //-------------------------------------------------------------------
   public YellowCardOutcomeBehaviour()
   {

   }

   //-------------------------------------------------------------------
   public void UpdateSimulationData(MatchSimulator.SimulationData simulationData)
   {
      SoccerResponseData data = (SoccerResponseData)simulationData.ResponseData;
      SimulatorPlayerData pData = data.ActivePlayer;
      if(pData.YellowCard > 0)
      {
         data.OutcomeId = MatchSimulator.StaticConf.ID.Outcome.red_card;
         data.RedCard = true;
      }
      else
      {
         data.OutcomeId = MatchSimulator.StaticConf.ID.Outcome.yellow_card;
         data.YellowCard = true;
      }

      data.AdvanceTime = 1.0f;     
   }

   //-------------------------------------------------------------------
   public static MatchSimulator.IOutcomeBehaviour Create()
   {
      return new YellowCardOutcomeBehaviour();
   }
}
