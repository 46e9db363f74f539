/*
 * Holds an ordered list of BaseCommand assets as one ScriptableObject batch, with a priority and
 * an index used to order batches. EventStart, EventEnd and EventInterrupt raise the matching event
 * with the batch ID and the name-based UID, and do nothing when no handler is attached.
 * PreUpdateParameters and PostUpdateParameters wrap empty virtual hooks that subclasses may
 * override to adjust parameters around each command.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/** \brief       Class to create specific commands batch as scriptable objects
 */
[Serializable]
public class BaseCommandsBatch : ScriptableObject
{

  public static BaseCommandsBatch Create()
  {
    return ScriptableObject.CreateInstance<BaseCommandsBatch>();
  }

  public int priority;

  public event    Action<StaticConf.BatchID, int> OnStart;
  public event    Action<StaticConf.BatchID, int> OnEnd;
  public event    Action<StaticConf.BatchID, int> OnInterrupt;

  [HideInInspector]
  public StaticConf.BatchID batchID;

  [SerializeField]
  public BaseCommandParam parameters;


  [HideInInspector]
  public int index;

  [SerializeField]
  public List<BaseCommand> commands = new List<BaseCommand>();

  // CONSTRUCTOR
  public BaseCommandsBatch()
  {
  }

  public StaticConf.BatchID ID {  get { return batchID; } }
  public int UID {  get { return name.GetHashCode(); } }

  public void EventStart()
  {

    if (OnStart != null) OnStart(ID, UID);
  }

  public void EventEnd()
  {
    if (OnEnd != null) OnEnd(ID, UID);
  }

  public void EventInterrupt()
  {

    if (OnInterrupt != null) OnInterrupt(ID, UID);
  }

  public void AddCommand(BaseCommand command)
  {
    commands.Add(command);
  }

  public void PreUpdateParameters(int nextCommandIndex, StaticConf.CommandsID nextCommandID ) {
    PreUpdateParameters_pv(nextCommandIndex, nextCommandID);
  }
  public virtual void PreUpdateParameters_pv (int nextCommandIndex, StaticConf.CommandsID nextCommandID) {

  }

  public void PostUpdateParameters(int currentCommandIndex, StaticConf.CommandsID currentCommandID) {
    PostUpdateParameters_pv(currentCommandIndex, currentCommandID);
  }

  public virtual void PostUpdateParameters_pv(int currentCommandIndex, StaticConf.CommandsID currentCommandID)
  {
    
  }

  /// <summary>
  /// Orders by ascending priority. On a tie the index comparison is negated, so the larger index
  /// sorts first. Example: equal priorities with index 2 against 5 gives a negative Compare(2, 5),
  /// and multiplying by -1 makes it positive, so the batch with index 5 comes first.
  /// </summary>
  public int CompareTo(BaseCommandsBatch other)
  {
    int returnCode;
    returnCode = this.priority.CompareTo(other.priority);

    if (returnCode == 0)
    {
      returnCode = -1 * Comparer<int>.Default.Compare(this.index, other.index);
    }

    return returnCode;
  }

  /// <summary>
  /// Clears and drops the list when the asset is destroyed, so commands is null afterwards.
  /// </summary>
  private void OnDestroy() {
    commands.Clear();
    commands = null;
  }
}
