using System;
using System.Collections.Generic;

/// <summary>
/// Returned by Subscribe: disposing it takes the observer out of the observable's list again.
/// </summary>
public class ObservableUnsubscriber<T> : IDisposable
{
	private List<IObserver<T>> _observers;
	private IObserver<T> _observer;

	public ObservableUnsubscriber(List<IObserver<T>> observers, IObserver<T> observer)
	{
		_observers = observers;
		_observer = observer;
	}

	public void Dispose()
	{
		if (_observer != null && _observers.Contains(_observer))
			_observers.Remove(_observer);
	}
}
