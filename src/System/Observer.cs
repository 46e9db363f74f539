/*
 * Observer and observable interfaces in namespace System; observers take T contravariantly, and
 * observables produce it covariantly.
 */
using System;

namespace System
{
    public interface IObserver<in T>
    {
        void OnCompleted();
        void OnError(Exception error);
        void OnNext(T value);
    }


    public interface IObservable<out T>
    {
        IDisposable Subscribe(IObserver<T> observer);
    }
}
