/*
 * Batch subtype created through ScriptableObject.CreateInstance. Both overridden hooks only
 * forward to the empty base hooks, so it behaves like a plain BaseCommandsBatch and differs only
 * by its type.
 */
using UnityEngine;

public class CleanEnvironmentBatch : BaseCommandsBatch
{
  

  // CONSTRUCTOR
  public CleanEnvironmentBatch() : base()
  {  }

  // CreatInstance
  public static CleanEnvironmentBatch Create()
  {
    return ScriptableObject.CreateInstance<CleanEnvironmentBatch>();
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
