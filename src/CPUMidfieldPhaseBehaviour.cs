/*
 * Picks the result of a computer-run midfield phase by weighted random draw, applies it to the
 * simulation data, then starts a CPU action. Each outcome with a positive base chance is weighted
 * by its base chance plus (possessing team midfield minus opponent midfield plus momentum), times
 * the outcome's factor. The drawn outcome's behaviour updates the response. The callback and data
 * kept from Execute are handed back when the action controller calls ActionFinished.
 */
using UnityEngine;
using System;

public class CpuMidfieldPhaseBehaviour : MatchSimulator.IPhaseBehaviour
{
   private ActionCPUParam requestActionParam = new ActionCPUParam();
   private System.Action<MatchSimulator.SimulationData> _responseCallback;
   private MatchSimulator.SimulationData _simulationData;

   private RandomDrawer<int> internalDrawer = new RandomDrawer<int>((int)DateTime.Now.Ticks, ChanceType.Fixed);
   //-------------------------------------------------------------------
   public void Execute(MatchSimulator.Phase self, Action<MatchSimulator.SimulationData> responseCallback, MatchSimulator.SimulationData simulationData)
   {
      // Setup
      internalDrawer.Clear();

      // Calculating chances
      SoccerRequestData data = (SoccerRequestData)simulationData.RequestData;
      foreach(var kv in self.OutcomesChance)
      {
         if(kv.Value <= 0)
         {
            continue;
         }

         float momentum = data.BallPossessionTeam.Momentum;
         // Example: base 30, midfield 45 against 40, momentum 1, factor 2 gives 30 + 6 * 2 = 42.
         // Nothing here clamps the weight.
         float chance = kv.Value + ((data.BallPossessionTeam.Midfield - data.NotBallPossessionTeam.Midfield + momentum) * self.OutcomesFactor[ kv.Key ]);
         internalDrawer.Add(kv.Key, chance, 0.0f);
      }

      // Extract outcome and obtain the behaviour
      int key = internalDrawer.Extract();
      MatchSimulator.Outcome matchOutcome = self.Outcomes[ key ];
      MatchSimulator.IOutcomeBehaviour behaviour = self.OutcomesBehaviour[key];

      // Update simulation
      matchOutcome.UpdateSimulationData(behaviour, simulationData);
      
      // Launch action
      _simulationData = simulationData;
      _responseCallback = responseCallback;
      // Only the outcome id is written into the reused request object.
      requestActionParam.outcomeId = key;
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
      return new CpuMidfieldPhaseBehaviour();
   }
}
