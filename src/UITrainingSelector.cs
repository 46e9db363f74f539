using System.Collections.Generic;
using UnityEngine;
using UIMenu;

/// <summary>
/// One skill row of the training and statistics pages: slider, value label and level grid.
/// Clicking the row tells the subscribed pages which skill was chosen.
/// </summary>
public class UITrainingSelector : MonoBehaviour, System.IObservable<UITrainingSelector>
{
	public Utils.SkillType skillType;

	/// <summary>
	/// The tab of the training page that shows this row.
	/// </summary>
	public TrainingPageType requiredPageType;

	public UISlider uiSlider;
	public UILabel uiValue;
	public UISprite[] uiTrainingLevelElem;

	/// <summary>
	/// When set the row stays visible whatever tab is chosen.
	/// </summary>
	public bool doNotChangePages;

	private List<System.IObserver<UITrainingSelector>> observers = new List<System.IObserver<UITrainingSelector>>();

	public System.IDisposable Subscribe(System.IObserver<UITrainingSelector> observer)
	{
		if (!observers.Contains(observer))
		{
			observers.Add(observer);
			return new ObservableUnsubscriber<UITrainingSelector>(observers, observer);
		}
		return null;
	}

	public void SetPageType(TrainingPageType pageType)
	{
		if (doNotChangePages)
			return;

		gameObject.SetActive(requiredPageType == pageType);
	}

	void OnClick()
	{
		for (int i = 0; i < observers.Count; i++)
		{
			observers[i].OnNext(this);
		}
	}
}
