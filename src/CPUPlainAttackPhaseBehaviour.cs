/*
 * Picks the result of a computer-run attack without momentum, by weighted random draw, then starts
 * a CPU action and waits for it. Each outcome with a positive base chance is weighted by its base
 * chance plus (possessing team attack minus opponent defence), times its factor, and the weight is
 * clamped to 0 to 100. The drawn outcome's behaviour updates the response. The action request also
 * carries the phase, team and attacking and defending flags. The stored callback returns the data
 * when ActionFinished is called.
 */
using UnityEngine;
using System;

public class CpuPlainAttackPhaseBehaviour : MatchSimulator.IPhaseBehaviour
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
         
         float chance = kv.Value + ((data.BallPossessionTeam.Attack - data.NotBallPossessionTeam.Defence) * self.OutcomesFactor[ kv.Key ]);
         // Example: base 90, attack 70, defence 50, factor 1 gives 110, which is clamped to 100.
         // Base 5, gap -20, factor 0.5 gives -5, which is clamped to 0.
         chance = Mathf.Clamp(chance, 0.0f, 100.0f);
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
      // These values come from the request data, so the action sees the same phase and team that
      // the simulation asked about.
      requestActionParam.phaseId = data.PhaseId;
      requestActionParam.outcomeId = key;
      requestActionParam.teamId = data.ActorId;
      requestActionParam.teamIsAttacking = data.TeamIsAttacking;
      requestActionParam.teamIsDefending = data.TeamIsDefending;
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
      return new CpuPlainAttackPhaseBehaviour();
   }
}
