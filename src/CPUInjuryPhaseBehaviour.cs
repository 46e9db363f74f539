/// <summary>
/// Injury phase for a CPU side, built on the contact base. Its outcome weights are therefore the
/// plain base chances, with no player modifier. After the base draw, LaunchAction copies the phase
/// id, outcome id, acting team and attacking and defending flags into a reused parameter object and
/// starts the CPU action.
/// </summary>
public class CPUInjuryPhaseBehaviour : ContactPhaseBehaviour
{
   private ActionCPUParam requestActionParam = new ActionCPUParam();

   //-------------------------------------------------------------------
   public CPUInjuryPhaseBehaviour() : base()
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
      return new CPUInjuryPhaseBehaviour();
   }
}
