/*
 * Barrier that waits until each registered component id reports it is done. BeginWait marks every
 * registered id as waiting and fires OnWaitBegin, each EndWait clears one id, and when none is
 * left waiting OnWaitEnd fires. WaitGameComponents wraps one shared WaitComponents that clears its
 * handlers and registrations after every finished wait, so each cycle needs fresh registrations
 * and subscriptions. The shared instance is created lazily and can be dropped with Reset.
 */
using System;
using System.Collections.Generic;

public class WaitComponents
{
    private const int _STATUS_WAIT = 0;
    private const int _STATUS_NOWAIT = 1;
    public event Action OnWaitEnd;
    public event Action OnWaitBegin;
    private List<int> components;
    private Dictionary<int, int> componentsStatus;
    private bool waiting;
    /// <summary>
    /// When set, both event handlers are cleared after OnWaitEnd fires; resetComponents likewise
    /// clears the registered ids.
    /// </summary>
    private bool resetEvent;
    private bool resetComponents;

    public WaitComponents(bool resetEventOnEnd, bool resetComponentsOnEnd)
    {
        components = new List<int>();
        componentsStatus = new Dictionary<int, int>();
        resetEvent = resetEventOnEnd;
        resetComponents = resetComponentsOnEnd;
    }

    public void Register(int componentId)
    {
        // Registration and deregistration are ignored while a wait is running, and a duplicate id
        // is ignored.
        if (!waiting)
        {
            if (!components.Contains(componentId))
            {
                components.Add(componentId);
                componentsStatus.Add(componentId, _STATUS_NOWAIT);
            }
        }
    }

    public void Deregister(int componentId)
    {
        if (!waiting)
        {
            if (components.Contains(componentId))
            {
                components.Remove(componentId);
                componentsStatus.Remove(componentId);
            }
        }
    }

    public void EndWait(int componentId)
    {
        // Calls outside a running wait or for unregistered ids are ignored. With ids 3 and 7
        // registered, EndWait(3) leaves 7 waiting; EndWait(7) then ends the wait and fires
        // OnWaitEnd.
        if (waiting)
        {
            if (components.Contains(componentId))
            {
                componentsStatus[componentId] = _STATUS_NOWAIT;
                if (CheckAllStatusFinished())
                {
                    // waiting is cleared before the handlers run, so they see the wait as
                    // finished.
                    waiting = false;
                    NotifyOnWaitEnd();
                }
            }
        }
    }

    public void BeginWait()
    {
        if (!waiting)
        {
            if (components.Count > 0)
            {
                waiting = true;
                InvalidAllStatus();
                NotifyOnWaitBegin();
            }
            else
            {
                // With nothing registered, the wait begins and ends in the same call: OnWaitBegin
                // fires, then OnWaitEnd.
                waiting = true;
                NotifyOnWaitBegin();
                waiting = false;
                NotifyOnWaitEnd();
            }
        }
    }

    private void InvalidAllStatus()
    {
        for (int i = 0; i < components.Count; ++i)
        {
            int id = components[i];
            componentsStatus[id] = _STATUS_WAIT;
        }
    }

    private bool CheckAllStatusFinished()
    {
        for (int i = 0; i < components.Count; ++i)
        {
            int id = components[i];
            if (componentsStatus[id] == _STATUS_WAIT)
            {
                return false;
            }
        }

        return true;
    }

    private void NotifyOnWaitBegin()
    {
        if (OnWaitBegin != null)
        {
            OnWaitBegin();
        }
    }

    private void NotifyOnWaitEnd()
    {
        if (OnWaitEnd != null)
        {
            OnWaitEnd();
        }

        // Handlers run before the reset, so any handler added during OnWaitEnd is removed along
        // with the rest.
        if (resetEvent)
        {
            OnWaitBegin = null;
            OnWaitEnd = null;
        }

        if (resetComponents)
        {
            components.Clear();
            componentsStatus.Clear();
        }
    }

    ~WaitComponents()
    {
        components.Clear();
        componentsStatus.Clear();
        OnWaitBegin = null;
        OnWaitEnd = null;
    }
}

public static class WaitGameComponents
{
    /// <summary>
    /// Both resets are on, so the shared wait is one-shot for its handlers and registrations.
    /// </summary>
    private const bool _RESET_EVENT = true;
    private const bool _RESET_COMPONENTS = true;
    private static WaitComponents waitComponents;

    static WaitGameComponents()
    {
        CheckWaitComponents();
    }
    /// <summary>
    /// The accessors call CheckWaitComponents, so adding a handler after Reset recreates the
    /// instance.
    /// </summary>
    public static event Action OnWaitBegin
    {
        add { CheckWaitComponents(); waitComponents.OnWaitBegin += value; }
        remove { CheckWaitComponents(); waitComponents.OnWaitBegin -= value; }
    }

    public static event Action OnWaitEnd
    {
        add { CheckWaitComponents(); waitComponents.OnWaitEnd += value; }
        remove { CheckWaitComponents(); waitComponents.OnWaitEnd -= value; }
    }

    /// <summary>
    /// Creates the instance on first use and again after Reset.
    /// </summary>
    private static void CheckWaitComponents()
    {
        if (waitComponents == null)
        {
            waitComponents = new WaitComponents(_RESET_EVENT, _RESET_COMPONENTS);
        }
    }

    public static void Register(int componentId)
    {
        CheckWaitComponents();
        waitComponents.Register(componentId);
    }

    public static void Deregister(int componentId)
    {
        CheckWaitComponents();
        waitComponents.Deregister(componentId);
    }

    public static void BeginWait()
    {
        CheckWaitComponents();
        waitComponents.BeginWait();
    }

    public static void EndWait(int componentId)
    {
        CheckWaitComponents();
        waitComponents.EndWait(componentId);
    }

    public static void Reset()
    {
        // Dropping the instance discards registrations, handlers and any wait in progress; the
        // next call starts from an empty one.
        waitComponents = null;
    }
}
