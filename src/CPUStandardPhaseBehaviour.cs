/*
 * Picks the result of a general computer-run phase. The stat gap used for the weights depends on
 * where the acting team stands. SimulatorTools decides from the pitch position whether the team is
 * attacking or defending. That selects the attack gap, the defence gap, or the midfield gap when
 * neither holds. Momentum counts only if the phase's Momentum property is true. Each weight is
 * clamped to 0.5 to 100 before the draw. The outcome is applied, a CPU action starts, and
 * ActionFinished returns the stored data through the stored callback.
 */
using UnityEngine;
using System;

public class CpuStandardPhaseBehaviour : MatchSimulator.IPhaseBehaviour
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
      bool teamIsAttacking = MatchSimulator.SimulatorTools.TeamIsAttacking(data.ActorId, data.Team1, data.Team2, data.BallPossessionTeam.ID, data.PitchPosition);
      bool teamIsDefending = MatchSimulator.SimulatorTools.TeamIsDefending(data.ActorId, data.Team1, data.Team2, data.BallPossessionTeam.ID, data.PitchPosition);
      
      float modA = teamIsAttacking ? 1.0f : 0.0f;
      float modD = teamIsDefending ? 1.0f : 0.0f;
      // Midfield counts only when the team is neither attacking nor defending. If both flags are
      // true, the attack and defence gaps are both added.
      float modMid = (!teamIsAttacking && !teamIsDefending) ? 1.0f : 0.0f;

      // The Momentum property must hold a bool for this unboxing cast. When it is false, momentum
      // contributes 0.
      float momentum = data.BallPossessionTeam.Momentum * ((bool)self.GetProp(PhaseCustomProp.Momentum) ? 1.0f : 0.0f);
      float attackStats = (data.BallPossessionTeam.Attack - data.NotBallPossessionTeam.Defence) * modA;
      float defenceStats = (data.BallPossessionTeam.Defence - data.NotBallPossessionTeam.Attack) * modD;
      float midfieldStat = (data.BallPossessionTeam.Midfield - data.NotBallPossessionTeam.Midfield) * modMid;
      foreach(var kv in self.OutcomesChance)
      {
         if(kv.Value <= 0)
         {
            continue;
         }

         float factor = self.OutcomesFactor[ kv.Key ];
         // Example: attacking, attack 60, defence 45, momentum 5, factor 0.4, base 10 gives 10 +
         // 20 * 0.4 = 18.
         float chance = kv.Value + ((attackStats + defenceStats + midfieldStat + momentum) * factor);

         // The lower bound of 0.5 keeps every drawn entry weighted above zero. Example: base 2
         // with factor -1 and the sum above gives -18, which becomes 0.5.
         chance = Mathf.Clamp(chance, 0.5f, 100.0f);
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
      requestActionParam.phaseId = data.PhaseId;
      requestActionParam.outcomeId = key;
      requestActionParam.teamId = data.ActorId;
      // The action gets the flags stored on the request data. The locals computed above only shape
      // the weights.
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
      return new CpuStandardPhaseBehaviour();
   }
}
