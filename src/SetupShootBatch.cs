/*
 * Batch subtype made through Create with ScriptableObject.CreateInstance. Both overridden hooks
 * just call the base versions, which do nothing, so its commands run with their parameters
 * unchanged.
 */
using UnityEngine;

public class SetupShootBatch : BaseCommandsBatch
{

  // CONSTRUCTOR
  public SetupShootBatch() : base()
  {
  }

  // CreatInstance
  public static SetupShootBatch Create()
  {
    return ScriptableObject.CreateInstance<SetupShootBatch>();
  }

  // Methods

  public override void PreUpdateParameters_pv(int nextCommandIndex, StaticConf.CommandsID nextCommandID)
  {
    base.PreUpdateParameters_pv(nextCommandIndex, nextCommandID);
   
  }

  public override void PostUpdateParameters_pv(int currentCommandIndex, StaticConf.CommandsID currentCommandID) {
    base.PostUpdateParameters_pv(currentCommandIndex, currentCommandID);

  }
}
