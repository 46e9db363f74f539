/// <summary>
/// Contact phase for a human-controlled side. After the base class draws and applies the outcome,
/// LaunchAction sends only the resulting outcome id to the human action handler. The handler's
/// completion calls the inherited ActionFinished to return the data.
/// </summary>
public class HumanContactPhaseBehaviour : ContactPhaseBehaviour
{
   private ActionHumanParam requestActionParam = new ActionHumanParam();

   //-------------------------------------------------------------------
   public HumanContactPhaseBehaviour() : base()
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
      return new HumanContactPhaseBehaviour();
   }
}
