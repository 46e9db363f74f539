/*
 * Batch subtype made through Create with ScriptableObject.CreateInstance. Both parameter hooks
 * only call the empty base versions, so it behaves like a plain batch and is told apart only by
 * its type.
 */
using UnityEngine;

public class ReplayBatch : BaseCommandsBatch
{
  #region Constructors

  public ReplayBatch() : base() { }

  #endregion

  #region Methods

  public static ReplayBatch Create()
  {
    return ScriptableObject.CreateInstance<ReplayBatch>();
  }

  public override void PreUpdateParameters_pv(int nextCommandIndex, StaticConf.CommandsID nextCommandID)
  {
    base.PreUpdateParameters_pv(nextCommandIndex, nextCommandID);
  }

  public override void PostUpdateParameters_pv(int currentCommandIndex, StaticConf.CommandsID currentCommandID)
  {
    base.PostUpdateParameters_pv(currentCommandIndex, currentCommandID);
  }

  #endregion
}
