/*
 * Base for phases that play a schema-driven action and derive the outcome from how that action
 * ended. Execute stores the phase, callback and data, then finds the bind info for the phase id.
 * It narrows the schema group to an optional sub-path and then to a difficulty sub-group when one
 * exists. It extracts a schema within an index range and starts the action named by the bind info.
 * ActionFinished maps the reported end event to an outcome id through the subclass, applies that
 * outcome and invokes the callback. It depends on the state that Execute saved.
 */
using UnityEngine;
using System;

public abstract class ExecuteSchemaBehaviour : MatchSimulator.IPhaseBehaviour
{
   /// <summary>
   /// Reused across runs. Each Execute overwrites its bind info, load info and wait frame.
   /// </summary>
   private ActionShootParam actionParam = new ActionShootParam();
   private MatchSimulator.Phase _self;
   private System.Action<MatchSimulator.SimulationData> _responseCallback;
   private MatchSimulator.SimulationData _simulationData;

   //-------------------------------------------------------------------
   protected ExecuteSchemaBehaviour()
   {
      
   }
   //-------------------------------------------------------------------
   ~ExecuteSchemaBehaviour()
   {
      _self = null;
      _simulationData = null;
      actionParam = null;
   }
   
   //-------------------------------------------------------------------
   public void Execute(MatchSimulator.Phase self, System.Action<MatchSimulator.SimulationData> responseCallback, MatchSimulator.SimulationData simulationData)
   {
      _self = self;
      _responseCallback = responseCallback;
      _simulationData = simulationData;

      // Launch the action, the behaviour's method ActionFinished will be called
      actionParam.schemaBindInfo = SchemaBindManager.GetSchemaBindInfo(_self.ID);

      // Pick the schema file
      int minSchemaRange = (int)self.GetProp(PhaseCustomProp.SchemaExtractMinIndexRange);
      int maxSchemaRange = (int)self.GetProp(PhaseCustomProp.SchemaExtractMaxIndexRange);
      string extractSubSchema = (string)self.GetProp(PhaseCustomProp.SchemaExtractSubSchema);
      SchemaBind.SchemaGroupInfo groupInfo = SchemaBindManager.GetSchemaGroupInfo(actionParam.schemaBindInfo.schemaType);
      SchemaBind.SchemaGroupInfo subGroupInfo = groupInfo;
      // If the configured sub-path is not found, the whole schema group is used.
      if(groupInfo.HasGroup(extractSubSchema, '/'))
      {
          subGroupInfo = groupInfo.GetGroup(extractSubSchema, '/');
      }


      // Correct sub group with difficulty
      string difficultySubSchemaPath = StaticConf.Difficulty.GetDifficultySubSchemaPathByLevel(StaticConf.Difficulty.CurrentLevel);
      // GetGroup results are checked against null below, so a missing difficulty sub-group is
      // tolerated.
      SchemaBind.SchemaGroupInfo easySubGroupInfo = subGroupInfo.GetGroup("/easy", '/');
      SchemaBind.SchemaGroupInfo normalSubGroupInfo = subGroupInfo.GetGroup("/normal", '/');
      SchemaBind.SchemaGroupInfo hardSubGroupInfo = subGroupInfo.GetGroup("/hard", '/');

      // At most one of these three lines can match the current difficulty path. Example: with
      // "/hard" and no hard sub-group, all three keep the previous choice.
      subGroupInfo = difficultySubSchemaPath == "/easy" && easySubGroupInfo != null ? easySubGroupInfo : subGroupInfo;
      subGroupInfo = difficultySubSchemaPath == "/normal" && normalSubGroupInfo != null ? normalSubGroupInfo : subGroupInfo;
      subGroupInfo = difficultySubSchemaPath == "/hard" && hardSubGroupInfo != null ? hardSubGroupInfo : subGroupInfo;


      // Extract the schema
      SchemaBind.SchemaLoadInfo schemaLoadInfo;
      schemaLoadInfo = new SchemaBind.SchemaLoadInfo();
      // Fills schemaLoadInfo through ref. The search is limited to the root group and to the min
      // and max index range read from the phase properties.
      SchemaBind.SelectionError error = SchemaBindManager.ExtractSchema(subGroupInfo, ref schemaLoadInfo, SchemaBind.SelectionOption.RootGroupOnly, minSchemaRange, maxSchemaRange);
      actionParam.schemaLoadInfo = schemaLoadInfo;
      // FrameBeforeAction must be a boxed int for this cast.
      actionParam.WaitFrame = (int)_self.GetProp(PhaseCustomProp.FrameBeforeAction);
      ActionController actionCtrl = (ActionController)self.GetProp(PhaseCustomProp.ActionCtrl);
      // The handler comes from the bind info, not from a fixed CPU or human handler.
      actionCtrl.StartAction(actionParam.schemaBindInfo.action, ActionFinished, actionParam);   
   }

   //-------------------------------------------------------------------
   public abstract int GetOutcomeFromEndCondition(GameEvent gameEvent);

   //-------------------------------------------------------------------
   public void ActionFinished(BaseActionParam actionParam)
   {
      // The controller must return an ActionShootParam. The end condition it carries decides the
      // outcome.
      ActionShootParam param = (ActionShootParam)actionParam;

      // Update Simulation data
      int outcomeId = GetOutcomeFromEndCondition(param.endCondition);
      // The subclass's outcome id must be a key in both of the phase's outcome maps.
      MatchSimulator.Outcome matchOutcome = _self.Outcomes[outcomeId];
      MatchSimulator.IOutcomeBehaviour behaviour = _self.OutcomesBehaviour[outcomeId];
      matchOutcome.UpdateSimulationData(behaviour, _simulationData);

      // Return the callback with changed data
      _responseCallback.Invoke(_simulationData);
   }

}
