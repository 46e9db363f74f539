using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Info box of the training pages; clicking it notifies the subscribed pages.
/// </summary>
public class UITrainingInfoBox : MonoBehaviour, System.IObservable<UITrainingInfoBox>
{
	private List<System.IObserver<UITrainingInfoBox>> observers = new List<System.IObserver<UITrainingInfoBox>>();

	public System.IDisposable Subscribe(System.IObserver<UITrainingInfoBox> observer)
	{
		if (!observers.Contains(observer))
		{
			observers.Add(observer);
			return new ObservableUnsubscriber<UITrainingInfoBox>(observers, observer);
		}
		return null;
	}

	void OnClick()
	{
		for (int i = 0; i < observers.Count; i++)
		{
			observers[i].OnNext(this);
		}
	}
}
