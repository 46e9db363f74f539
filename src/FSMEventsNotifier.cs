/*
 * Turns the FSM's observer notifications into a C# event that carries the hash of each state
 * entered. Init subscribes at most once and needs FSM.Instance to be initialized; Dispose drops
 * all handlers and unsubscribes.
 */
using System;
using UnityEngine;

public class FSMEventsNotifier : IObserver<int>
{
    private IDisposable unsubscriber;

    public event Action<int> OnEnteringState;

    void IObserver<int>.OnNext(int state)
    {
        if (null != OnEnteringState)
        {
            OnEnteringState(state);
        }
    }

    void IObserver<int>.OnCompleted()
    {
    }

    void IObserver<int>.OnError(Exception e)
    {
    }

    public void Init()
    {
        if (null == unsubscriber)
        {
            unsubscriber = FSM.Instance.Subscribe(this);
        }
    }

    public void Dispose()
    {
        OnEnteringState = null;

        if (null != unsubscriber)
        {
            unsubscriber.Dispose();
            unsubscriber = null;
        }
    }
}
