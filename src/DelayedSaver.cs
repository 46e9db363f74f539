using System;
using UnityEngine;

/// <summary>
/// Runs the save routine given to Init. In Delayed mode a Save request is only marked and runs
/// once in the next Update, so several requests in one frame write once; in Immediate mode it
/// runs at once.
/// </summary>
public class DelayedSaver : MonoBehaviour
{
	public enum SaveMode
	{
		Delayed,
		Immediate
	}

	public enum SetModeResult
	{
		Set,
		TriggeredSave
	}

	Action doSave;
	SaveMode mode = SaveMode.Delayed;
	bool savePending;

	public SaveMode Mode
	{
		get { return mode; }
	}

	public void Init(Action doSave)
	{
		this.doSave = doSave;
	}

	public void Save()
	{
		if (mode == SaveMode.Immediate)
		{
			RunSave();
		}
		else
		{
			savePending = true;
		}
	}

	/// <summary>
	/// Switching to Immediate runs a pending save at once and reports it.
	/// </summary>
	public SetModeResult SetMode(SaveMode newMode)
	{
		mode = newMode;
		if (mode == SaveMode.Immediate && savePending)
		{
			RunSave();
			return SetModeResult.TriggeredSave;
		}
		return SetModeResult.Set;
	}

	void Update()
	{
		if (savePending)
		{
			RunSave();
		}
	}

	void RunSave()
	{
		savePending = false;
		if (doSave != null)
		{
			doSave();
		}
	}
}
