/*
 * Defines a command as a ScriptableObject asset that callers run with Execute or stop with
 * Interrupt. Both public methods first store the given callback in commandEndCallback and then
 * call a virtual hook. The base hooks are empty and the base class never calls the stored
 * callback, so a subclass that overrides the hooks is what invokes it.
 */
using UnityEngine;
using System;

using UIMenu;

/** \brief       Class to create specific commands as scriptable objects
 */
[Serializable]
public class BaseCommand : ScriptableObject {

  // CONSTRUCTOR
  public BaseCommand () : base()    {}
  // FUNCTIONS

  public static BaseCommand Create () {
    return ScriptableObject.CreateInstance<BaseCommand> ();
  }

  public bool Enabled { get { return enabled; } }

  protected Action commandEndCallback;

  public void Execute(Action commandEndCallback) {
    this.commandEndCallback = commandEndCallback;
    Execute_pv();
  }

  /// <summary>
  /// Interrupt overwrites any callback stored by Execute, so after an interrupt only the stop
  /// callback remains to be called.
  /// </summary>
  public void Interrupt(Action commandStopCallback)
  {
    this.commandEndCallback = commandStopCallback;
    Interrupt_pv();
  }

  protected virtual void Execute_pv () {}
  protected virtual void Interrupt_pv() {}

  public StaticConf.CommandsID ID { get { return commandID; }  }
  /// <summary>
  /// Derived from the asset name, so two commands with the same name share a UID, and renaming a
  /// command changes it.
  /// </summary>
  public int UID { get { return name.GetHashCode(); } }

  public CommandScheduler.ExecuteOptions execOption = CommandScheduler.ExecuteOptions.Update;

  public int frameToWait;

  [HideInInspector]
  public StaticConf.CommandsID commandID;

  [SerializeField]
  public BaseCommandParam parameters;  

  [NonSerialized] // each instance must has its own boolean value
  protected bool enabled = true;

  public virtual void Reset() {


  }
  private void OnDestroy() {
    Reset();
  }
}
