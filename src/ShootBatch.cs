/*
 * Batch subtype made with ScriptableObject.CreateInstance. Its single pre-command override only
 * calls the empty base hook, so it adds no behaviour beyond its type.
 */
using UnityEngine;

public class ShootBatch : BaseCommandsBatch
{
  #region constructors
  // CONSTRUCTOR
  public ShootBatch() : base()
  { }

  public static ShootBatch Create()
  {
    return ScriptableObject.CreateInstance<ShootBatch>();
  }

  #endregion

  #region methods

  public override void PreUpdateParameters_pv(int nextCommandIndex, StaticConf.CommandsID nextCommandID)
  {
    base.PreUpdateParameters_pv(nextCommandIndex, nextCommandID);
  }
  #endregion
}
