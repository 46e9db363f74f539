using System;

/// <summary>
/// Base class for contact phases. It draws an outcome from the configured chances without stat
/// modifiers. Subclasses choose which action plays it out.
/// </summary>
public abstract class ContactPhaseBehaviour : MatchSimulator.IPhaseBehaviour
{
   private System.Action<MatchSimulator.SimulationData> _responseCallback;
   protected MatchSimulator.SimulationData _simulationData;
   public abstract void LaunchAction(ActionController actionCtrl);
   /// <summary>
   /// The seed is the clock tick count truncated to int. Each instance starts from the current
   /// time.
   /// </summary>
   private RandomDrawer<int> internalDrawer = new RandomDrawer<int>((int)DateTime.Now.Ticks, ChanceType.Fixed);

   //-------------------------------------------------------------------
   protected ContactPhaseBehaviour()
   {
      
   }

   //-------------------------------------------------------------------
   public void Execute(MatchSimulator.Phase self, Action<MatchSimulator.SimulationData> responseCallback, MatchSimulator.SimulationData simulationData)
   {
      // Reseeding on every Execute stops repeated phases from replaying the same draw sequence.
      internalDrawer.RandomRenewal((int)DateTime.Now.Ticks);
      internalDrawer.Clear();
      // Setup
      // Add to drawer all the outcomes with a positive chance
      foreach(var kv in self.OutcomesChance)
      {
         // Outcomes with zero or negative chance are never added, so they can never be drawn.
         if(kv.Value <= 0)
         {
            continue;
         }

         float chance = kv.Value;
         internalDrawer.Add(kv.Key, chance, 0.0f);
      }

      // Draw the contact outcome and grab the contact outcome and contact behaviour
      int outcomeId = internalDrawer.Extract();
      // The drawn key must exist in both Outcomes and OutcomesBehaviour, or the lookup throws.
      MatchSimulator.Outcome matchOutcome = self.Outcomes[outcomeId];
      MatchSimulator.IOutcomeBehaviour behaviour = self.OutcomesBehaviour[outcomeId];

      // Call update simulation data
      matchOutcome.UpdateSimulationData(behaviour, simulationData);

      // Launch the action, when the action is finished we'll give back the response with the callback
      _simulationData = simulationData;
      // The data and callback are stored before LaunchAction, because ActionFinished reads them
      // even if the action completes at once.
      _responseCallback = responseCallback;

      // Launch the action
      LaunchAction((ActionController)self.GetProp(PhaseCustomProp.ActionCtrl));
   }

   //-------------------------------------------------------------------
   public void ActionFinished(BaseActionParam actionParam)
   {
      _responseCallback.Invoke(_simulationData);
   }

}
