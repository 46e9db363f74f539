/// <summary>
/// Outcome behaviour whose update makes no change. The response keeps whatever outcome id, flags
/// and advance time it already held. Create returns a new instance.
/// </summary>
public class SuccessOutcomeBehaviour : MatchSimulator.IOutcomeBehaviour
{
   //-------------------------------------------------------------------
   public SuccessOutcomeBehaviour()
   {

   }

   //-------------------------------------------------------------------
   public void UpdateSimulationData(MatchSimulator.SimulationData simulationData)
   {
      
   }
   
   //-------------------------------------------------------------------
   public static MatchSimulator.IOutcomeBehaviour Create()
   {
      return new SuccessOutcomeBehaviour();
   }
}
