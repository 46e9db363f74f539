/*
 * Picks the result of a computer-run attacking phase by weighted random draw, applies it to the
 * simulation data, then starts a CPU action and waits for it to end. Each outcome with a positive
 * base chance gets a weight: its base chance plus (possessing team attack minus opponent defence
 * plus momentum), times that outcome's factor. The drawn outcome's behaviour writes the response.
 * The stored data goes back through the stored callback only when the action controller calls
 * ActionFinished, so Execute must run first.
 */
using UnityEngine;
using System;

public class CpuAttackPhaseBehaviour : MatchSimulator.IPhaseBehaviour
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
         // Not clamped. Example: base 10, attack 60, defence 50, momentum 2, factor 0.5 gives 10 +
         // 12 * 0.5 = 16.
         float chance = kv.Value + ((data.BallPossessionTeam.Attack - data.NotBallPossessionTeam.Defence + momentum) * self.OutcomesFactor[ kv.Key ]);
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
      // Only the outcome id is written into the reused request object before the CPU action
      // starts.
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
      return new CpuAttackPhaseBehaviour();
   }
}
