using System.Collections.Generic;

/// <summary>
/// Returned by Subscribe: disposing it takes the observer out of the observable's list.
/// </summary>
public class ObservableUnsubscriber<T> : System.IDisposable
{
	private IList<System.IObserver<T>> observers;
	private System.IObserver<T> observer;

	public ObservableUnsubscriber(IList<System.IObserver<T>> observers, System.IObserver<T> observer)
	{
		this.observers = observers;
		this.observer = observer;
	}

	/// <summary>
	/// A second call does nothing.
	/// </summary>
	public void Dispose()
	{
		if (observers != null && observer != null)
			observers.Remove(observer);
		observers = null;
		observer = null;
	}
}
