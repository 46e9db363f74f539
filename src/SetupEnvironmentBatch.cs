/*
 * Batch subtype made through Create with ScriptableObject.CreateInstance. Its pre- and
 * post-command hooks only forward to the empty base hooks, so nothing is adjusted between its
 * commands and it differs from a plain batch only by type.
 */
using UnityEngine;

public class SetupEnvironmentBatch : BaseCommandsBatch {
 

  // CONSTRUCTOR
  public SetupEnvironmentBatch() : base() {
  }

  // CreatInstance
  public static SetupEnvironmentBatch Create() {
    return ScriptableObject.CreateInstance<SetupEnvironmentBatch>();
  }

  // Methods
 
  public override void PreUpdateParameters_pv(int nextCommandIndex, StaticConf.CommandsID nextCommandID)
  {
    base.PreUpdateParameters_pv(nextCommandIndex, nextCommandID);
   
  }

  public override void PostUpdateParameters_pv(int currentCommandIndex, StaticConf.CommandsID currentCommandID)
  {
    base.PostUpdateParameters_pv(currentCommandIndex, currentCommandID);

   
  }
}
