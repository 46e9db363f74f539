/*
 * Base for injury phases whose outcome weights grow with the active player's injury bonus. Execute
 * reseeds and clears its drawer, then weights each outcome that has a positive base chance. It
 * draws and applies one outcome, saves the callback and data, and hands off to the subclass's
 * LaunchAction. The callback runs only through ActionFinished.
 */
using UnityEngine;
using System;

public abstract class InjuryPhaseBehaviour : MatchSimulator.IPhaseBehaviour
{
   private ActionCPUParam requestActionParam = new ActionCPUParam();
   private System.Action<MatchSimulator.SimulationData> _responseCallback;
   private MatchSimulator.SimulationData _simulationData;

   public abstract void LaunchAction(ActionController actionCtrl);

   private RandomDrawer<int> internalDrawer = new RandomDrawer<int>((int)DateTime.Now.Ticks, ChanceType.Fixed);
   //-------------------------------------------------------------------
   protected InjuryPhaseBehaviour()
   {
      
   }
   //-------------------------------------------------------------------
   public void Execute(MatchSimulator.Phase self, Action<MatchSimulator.SimulationData> responseCallback, MatchSimulator.SimulationData simulationData)
   {
      // Reseeding from the clock on every run gives a new seed for each draw.
      internalDrawer.RandomRenewal((int)DateTime.Now.Ticks);
      internalDrawer.Clear();

      // Calculating chances
      SoccerResponseData data = (SoccerResponseData)simulationData.ResponseData;
      foreach(var kv in self.OutcomesChance)
      {
         if(kv.Value <= 0)
         {
            continue;
         }
         
         // The player comes from the response data, not the request. Abs makes a negative bonus
         // raise the weight just as a positive one does. Example: bonus -4, factor 2, base 10
         // gives 18.
         float injuryBonus = Mathf.Abs((float)data.ActivePlayer.InjuryBonus);

         float chance = kv.Value + (injuryBonus * self.OutcomesFactor[ kv.Key ]);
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
      requestActionParam.outcomeId = key;
      // The subclass decides which action starts. The action's end must lead to ActionFinished for
      // the callback to fire.
      LaunchAction((ActionController)self.GetProp(PhaseCustomProp.ActionCtrl));
   }

   //-------------------------------------------------------------------
   public void ActionFinished(BaseActionParam actionParam)
   {
      _responseCallback.Invoke(_simulationData);
   }
}
