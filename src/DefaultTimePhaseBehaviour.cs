/*
 * Runs a phase that always yields the no_effect outcome, with no random draw. It applies that
 * outcome to the simulation data and starts a CPU action carrying the phase id and that outcome
 * id. It keeps the callback and data so that ActionFinished can return the updated data when the
 * action controller reports completion.
 */
using UnityEngine;
using System;

public class DefaultTimePhaseBehaviour : MatchSimulator.IPhaseBehaviour
{
   private ActionCPUParam requestActionParam = new ActionCPUParam();
   private System.Action<MatchSimulator.SimulationData> _responseCallback;
   private MatchSimulator.SimulationData _simulationData;

   //-------------------------------------------------------------------
   public void Execute(MatchSimulator.Phase self, System.Action<MatchSimulator.SimulationData> responseCallback, MatchSimulator.SimulationData simulationData)
   {
      // Pick auto the outcomeNOEFFECT and update simulation
      int outcomeId = MatchSimulator.StaticConf.ID.Outcome.no_effect;

      // The phase's Outcomes and OutcomesBehaviour must both have an entry for no_effect, or this
      // lookup fails.
      MatchSimulator.Outcome matchOutcome = self.Outcomes[outcomeId ];
      MatchSimulator.IOutcomeBehaviour behaviour = self.OutcomesBehaviour[outcomeId];

      matchOutcome.UpdateSimulationData(behaviour, simulationData);

      // Launch the action, when the action is finished we'll give back the response with the callback
      _simulationData = simulationData;
      _responseCallback = responseCallback;

      // Only the phase and outcome ids are set. The reused request object keeps its other fields
      // as they were.
      requestActionParam.phaseId = _simulationData.RequestData.PhaseId;
      requestActionParam.outcomeId = outcomeId;
      ActionController actionCtrl = (ActionController)self.GetProp(PhaseCustomProp.ActionCtrl);
      actionCtrl.StartAction(StaticConf.ActionHandlers.ActionCPU, ActionFinished, requestActionParam);
   }

   //-------------------------------------------------------------------
   public void ActionFinished(BaseActionParam actionParam)
   {
      _responseCallback.Invoke(_simulationData);
   }

   //-------------------------------------------------------------------
   public static MatchSimulator.IPhaseBehaviour Create()
   {
      return new DefaultTimePhaseBehaviour();
   }
}
