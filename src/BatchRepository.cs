/*
 * Scene component that maps StaticConf.BatchID values to command batch instances in a serialized
 * list. Each lookup is a linear scan for the first entry with that ID. AddCommandsBatch skips IDs
 * already present, so entries added through it stay unique. Start disables the component, which
 * stops Unity's update callbacks but leaves its public methods usable. OnDestroy drops the list,
 * after which every method throws NullReferenceException.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BatchRepository : MonoBehaviour 
{

	/// <summary>Contains mapping between batch ID types (StaticConf.BatchID enumeration) and BaseCommandsBatch derived instances for the enumeration</summary>
	[HideInInspector]
	[SerializeField]
	public List<BatchBind> batchBind = new List<BatchBind>();
	
//-----------------------------------------------

	[Serializable]
	public class BatchBind
	{
		public StaticConf.BatchID batchID;
		public BaseCommandsBatch batchInstance;
		~BatchBind()
		{
			batchInstance = null;
		}
	}
	
//-----------------------------------------------

	void OnDestroy()
	{
		batchBind = null;
	}
	
	void Start()
	{
		this.enabled = false;
	}
	
#region Public functions

//-----------------------------------------------

	//Utility function for add entries
	public void AddCommandsBatch(StaticConf.BatchID batchID, BaseCommandsBatch batchInstance)
	{
		// A duplicate ID is ignored silently; the existing instance is kept, not replaced.
		if (!BatchEntryExists(batchID))
		{
			BatchBind newBind = new BatchBind();
			newBind.batchID = batchID;
			newBind.batchInstance = batchInstance;
			batchBind.Add(newBind);
		}
	}
	
//-----------------------------------------------
	
	//Utility function for remove entries
	public void RemoveCommandsBatch(StaticConf.BatchID batchID)
	{
		int indexToRemove = GetBindIndexByBatchID(batchID);
		// -1 is the not-found value from GetBindIndexByBatchID, so removing an absent ID does
		// nothing.
		if (indexToRemove != -1)
		{
			batchBind.RemoveAt(indexToRemove);
		}
	}
	
//-----------------------------------------------
	//Utility function for retrieving entries
	public BaseCommandsBatch GetCommandsBatch(StaticConf.BatchID batchID)
	{
		for(int i = 0; i < batchBind.Count; i++)
		{
			if (batchID == batchBind[i].batchID)
			{
				return batchBind[i].batchInstance;
			}
		}
		
		// A missing ID yields null rather than an exception.
		return null;
	}
	
//-----------------------------------------------
	//Utility function for checking existence
	public bool BatchEntryExists(StaticConf.BatchID batchID)
	{
		for(int i = 0; i < batchBind.Count; i++)
		{
			if (batchID == batchBind[i].batchID)
			{
				return true;
			}
		}
		
		return false;
	}
	
//-----------------------------------------------
	private int GetBindIndexByBatchID(StaticConf.BatchID batchID)
	{
		for(int i = 0; i < batchBind.Count; i++)
		{
			if (batchID == batchBind[i].batchID)
			{
				return i;
			}
		}
		
		return -1;
	}
//-----------------------------------------------

#endregion

}
