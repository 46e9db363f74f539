/// <summary>
/// Injury phase for a human-controlled side, built on the contact base, so its weights are the
/// plain base chances. LaunchAction sends only the drawn outcome id to the human action handler.
/// The inherited ActionFinished returns the data when the handler completes.
/// </summary>
public class HumanInjuryPhaseBehaviour : ContactPhaseBehaviour
{
   private ActionHumanParam requestActionParam = new ActionHumanParam();

   //-------------------------------------------------------------------
   public HumanInjuryPhaseBehaviour() : base()
   {
      
   }

   //-------------------------------------------------------------------
   public override void LaunchAction(ActionController actionCtrl)
   {
      requestActionParam.outcomeId = _simulationData.ResponseData.OutcomeId;
      actionCtrl.StartAction(StaticConf.ActionHandlers.ActionHuman, ActionFinished, requestActionParam);
   }

   //-------------------------------------------------------------------
   public static MatchSimulator.IPhaseBehaviour Create()
   {
      return new HumanInjuryPhaseBehaviour();
   }
}
