/*
 * Batch subtype made with ScriptableObject.CreateInstance. Its one override forwards to the empty
 * base hook, so it adds no behaviour beyond its type.
 */
using UnityEngine;

public class InitGameBatch : BaseCommandsBatch
{
 
  // CONSTRUCTOR
  public InitGameBatch() : base() { }

  public static InitGameBatch Create()
  {
    return ScriptableObject.CreateInstance<InitGameBatch>();
  }

  public override void PreUpdateParameters_pv(int nextCommandIndex, StaticConf.CommandsID nextCommandID)
  {
    base.PreUpdateParameters_pv(nextCommandIndex, nextCommandID);
  }
}
