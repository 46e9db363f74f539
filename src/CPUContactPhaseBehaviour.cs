/// <summary>
/// Contact phase for a CPU side. The base class draws and applies the outcome and stores
/// _simulationData, then calls LaunchAction. LaunchAction copies the phase id, the drawn outcome
/// id, the acting team and its attacking and defending flags into a reused parameter object. It
/// then starts the CPU action, and the inherited ActionFinished is the completion callback.
/// </summary>
public class CPUContactPhaseBehaviour : ContactPhaseBehaviour
{
   private ActionCPUParam requestActionParam = new ActionCPUParam();

   //-------------------------------------------------------------------
   public CPUContactPhaseBehaviour() : base()
   {
      
   }

   //-------------------------------------------------------------------
   public override void LaunchAction(ActionController actionCtrl)
   {
      SoccerRequestData data = (SoccerRequestData)_simulationData.RequestData;
      requestActionParam.phaseId = data.PhaseId;
      requestActionParam.outcomeId = _simulationData.ResponseData.OutcomeId;
      requestActionParam.teamId = data.ActorId;
      requestActionParam.teamIsAttacking = data.TeamIsAttacking;
      requestActionParam.teamIsDefending = data.TeamIsDefending;
      actionCtrl.StartAction(StaticConf.ActionHandlers.ActionCPU, ActionFinished, requestActionParam);
   }

   //-------------------------------------------------------------------
   public static MatchSimulator.IPhaseBehaviour Create()
   {
      return new CPUContactPhaseBehaviour();
   }
}
