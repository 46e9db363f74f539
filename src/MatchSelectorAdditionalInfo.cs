/*
 * Base class for extra info panels on match selector entries. It is disabled on Awake; subclasses
 * must implement activate and deactivate, while lock tinting is optional.
 */
using UnityEngine;

public abstract class MatchSelectorAdditionalInfo : MonoBehaviour
{
    public delegate void UpdateUIFnc();
    public UpdateUIFnc updateUI;

    protected virtual void Awake()
    {
        this.enabled = false;
    }

    public abstract void OnActivate();
    public abstract void OnDeactivate();

    public virtual void Lock() { }
    public virtual void UnLock() { }
}
