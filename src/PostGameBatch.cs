/*
 * Batch subtype made through Create with ScriptableObject.CreateInstance. Both parameter hooks are
 * overridden only to call the base versions, which are empty, so no parameters change around its
 * commands.
 */
using UnityEngine;

public class PostGameBatch : BaseCommandsBatch
{
  #region Constructors

  public PostGameBatch() : base() { }

  #endregion

  #region Methods

  public static PostGameBatch Create()
  {
    return ScriptableObject.CreateInstance<PostGameBatch>();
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
